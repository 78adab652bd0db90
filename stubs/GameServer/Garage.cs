// Stands in for the game's server: car select, new cars from kits, class-ups and part steps
// (tables RV3_CarPartsStepTable and RV3_CarUpgradeTable).
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Server
	{
		void AddGarageRoutes()
		{
			routes_["/car/select"] = CarSelect;
			routes_["/car/upgrade"] = CarUpgrade;
			routes_["/car/new"] = NewCarFromKits;
		}

		static Car OwnedCar(Player _p, int _jointId)
		{
			Car car;
			if (_p.Cars.TryGetValue(_jointId, out car) == false) throw new Refusal(Result.ERR_NOT_HAVE_CAR);
			return car;
		}

		JsonObject CarSelect(Player _p, Req _req)
		{
			_p.SelectedCar = OwnedCar(_p, _req.Int("car_joint_id")).JointId;
			return new JsonObject { ["user"] = UserBlock(_p) };
		}

		JsonObject CarUpgrade(Player _p, Req _req)
		{
			Car car = OwnedCar(_p, _req.Int("car_joint_id"));
			int part = Names.Of(Names.PartsType, _req.Str("parts_type"));
			int slot = _req.Int("slot");

			if (part == 3)
			{
				Row body = tables_.ById("RV3_CarBodyTable", tables_.ById("RV3_CarJointTable", car.JointId).I("BodyID"));
				if (car.UpgradeLv >= body.I("BodyEndGrade")) throw new Refusal(Result.ERR_MAX_LEVEL);
				Row upgrade = tables_.ById("RV3_CarUpgradeTable", car.UpgradeLv);
				int kit = body.I("CarKitID"), kits = upgrade.I("CarUpgradeValue");
				if (_p.Item(kit) < kits) throw new Refusal(Result.ERR_NOT_ENOUGH_MATERIAL);
				Pay(_p, Names.Coin, upgrade.I("CarUpgradeCostValue"));
				_p.AddItem(kit, -kits);
				car.UpgradeLv++;
			}
			else
			{
				if (_req.Int("serial") != car.Lv[part]) throw new Refusal(Result.ERR_INVALID_REQUEST);
				Row step = tables_.ById("RV3_CarPartsStepTable", car.Lv[part]);
				int[] slots = car.Step[part];
				if (slot >= 0)
				{
					if (slot > 3 || slots[slot] == 1 || step.I("Material" + (slot + 1)) == 0) throw new Refusal(Result.ERR_INVALID_REQUEST);
					int material = step.I("Material" + (slot + 1)), cost = step.I("MaterialCost" + (slot + 1));
					if (_p.Item(material) < cost) throw new Refusal(Result.ERR_NOT_ENOUGH_MATERIAL);
					Pay(_p, Names.Coin, step.I("CoinCost" + (slot + 1)));
					_p.AddItem(material, -cost);
					slots[slot] = 1;
				}
				else
				{
					if (step.I("NextID") == 0) throw new Refusal(Result.ERR_MAX_LEVEL);
					if (slots[0] + slots[1] + slots[2] < step.I("MaxStepCount")) throw new Refusal(Result.ERR_INVALID_REQUEST);
					Pay(_p, Names.Coin, step.I("StepUpCost"));
					int next = step.I("NextID");
					int after = tables_.ById("RV3_CarPartsStepTable", next).I("NextID");
					car.Lv[part] = slots[3] == 1 && after != 0 ? after : next;
					car.Step[part] = new int[4];
				}
			}

			return new JsonObject
			{
				["user"] = UserBlock(_p), ["money"] = MoneyBlock(_p), ["inven"] = InvenBlock(_p, false), ["car"] = CarBlock(new[] { car }),
			};
		}

		/// <summary>The body's first joint, built from CarKitValue of its kits.</summary>
		JsonObject NewCarFromKits(Player _p, Req _req)
		{
			int bodyId = _req.Int("body_id");
			Row body = tables_.ById("RV3_CarBodyTable", bodyId);
			Row joint = tables_.One("SELECT * FROM RV3_CarJointTable WHERE BodyID = $0 ORDER BY ID", bodyId);
			if (body == null || joint == null) throw new Refusal(Result.ERR_INVALID_REQUEST);
			if (_p.Cars.Values.Any(_car => tables_.ById("RV3_CarJointTable", _car.JointId).I("BodyID") == bodyId))
				throw new Refusal(Result.ERR_ALREADY_HAVE_CAR);
			if (_p.Item(body.I("CarKitID")) < body.I("CarKitValue")) throw new Refusal(Result.ERR_NOT_ENOUGH_MATERIAL);

			_p.AddItem(body.I("CarKitID"), -body.I("CarKitValue"));
			Car car = NewCar(joint.I("ID"));
			_p.Cars.Add(car.JointId, car);
			return new JsonObject { ["inven"] = InvenBlock(_p, false), ["car"] = CarBlock(new[] { car }) };
		}
	}
}
