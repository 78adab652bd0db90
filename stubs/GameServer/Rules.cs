// Stands in for the game's server: the rules shared by its handlers (tickets that recharge,
// paying and granting, exp and VIP level-ups, the daily reset, a new player, a car's RC score).
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class Server
	{
		const int StartCoin = 10000;				// coins of a new player (the gem bonus is a table value)
		const int StarterCar = 1101;
		const int ShopSlots = 4;					// slots of a BP/aftermarket list

		#region Tickets
		/// <summary>The ticket as it stands now: charged one per charge time below its max.</summary>
		Ticket CurrentTicket(Player _p, int _type)
		{
			Ticket t = _p.Tickets[_type];
			int max = tables_.GlobalInt(101 + _type * 2);
			int charge = tables_.GlobalInt(102 + _type * 2);
			if (t.Count < max && charge > 0)
			{
				long n = (Now - t.Time) / charge;
				if (t.Count + n >= max) { t.Count = max; t.Time = Now; }
				else if (n > 0) { t.Count += (int)n; t.Time += n * charge; }
			}
			return t;
		}

		void SpendTicket(Player _p, int _type, int _count)
		{
			Ticket t = CurrentTicket(_p, _type);
			if (t.Count < _count) throw new Refusal(_type == Names.Battery ? Result.ERR_NOT_ENOUGH_BATTERY : Result.ERR_NOT_ENOUGH_TICKET);
			if (t.Count >= tables_.GlobalInt(101 + _type * 2)) t.Time = Now;
			t.Count -= _count;
		}
		#endregion

		#region Money and rewards
		/// <summary>Takes _amount of the eCostType; refuses first when it is short.</summary>
		static void Pay(Player _p, int _costType, int _amount)
		{
			switch (_costType)
			{
				case 1:
					if (_p.Coin < _amount) throw new Refusal(Result.ERR_NOT_ENOUGH_GOLD);
					_p.Coin -= _amount;
					break;
				case 2:
					if (_p.Gem < _amount) throw new Refusal(Result.ERR_NOT_ENOUGH_GEM);
					_p.Gem -= _amount;
					break;
				case 3:
					if (_p.Bp < _amount) throw new Refusal(Result.ERR_NOT_ENOUGH_BP);
					_p.Bp -= _amount;
					break;
				default:
					throw new Refusal(Result.ERR_INVALID_REQUEST);
			}
		}

		/// <summary>Grants a reward of eRewardType _type (_id: the item of an Item reward).</summary>
		void Grant(Player _p, int _type, int _id, int _value)
		{
			switch (_type)
			{
				case Names.Coin: _p.Coin += _value; break;
				case Names.Gem: _p.Gem += _value; break;
				case Names.BP: _p.Bp += _value; break;
				case Names.LP: _p.Lp += _value; break;
				case Names.XP: AddExp(_p, _value); break;
				case Names.Item: _p.AddItem(_id, _value); break;
			}
		}

		/// <summary>Grants the items and coins of an RV3_ItemSET row.</summary>
		void GrantSet(Player _p, int _setId)
		{
			Row set = tables_.ById("RV3_ItemSET", _setId);
			if (set == null) return;
			for (int i = 1; i <= 8; i++)
			{
				if (set.I("ItemID" + i) > 0) _p.AddItem(set.I("ItemID" + i), set.I("ItemCount" + i));
			}
			_p.Coin += set.I("Coin");
		}

		/// <summary>Exp within the level; each level reached grants its RV3_UserLevelUpTable reward.</summary>
		void AddExp(Player _p, int _exp)
		{
			_p.Exp += _exp;
			while (true)
			{
				int next = tables_.ById("RV3_UserLevelUpTable", _p.Level).I("NextEXP");
				if (next <= 0) { _p.Exp = 0; return; }
				if (_p.Exp < next) return;
				Row reached = tables_.ById("RV3_UserLevelUpTable", _p.Level + 1);
				if (reached == null) { _p.Exp = 0; return; }
				_p.Exp -= next;
				_p.Level++;
				if (reached.I("RewardType") != Names.XP) Grant(_p, reached.I("RewardType"), 0, reached.I("RewardValue"));
			}
		}

		void AddVipExp(Player _p, int _exp)
		{
			_p.VipExp += _exp;
			while (true)
			{
				int next = tables_.ById("RV3_VIPTable", _p.VipLevel).I("VIPNextExp");
				if (next <= 0 || _p.VipExp < next || tables_.ById("RV3_VIPTable", _p.VipLevel + 1) == null) return;
				_p.VipExp -= next;
				_p.VipLevel++;
			}
		}

		int LimitPlays(Player _p)
		{
			return tables_.ById("RV3_VIPTable", _p.VipLevel).I("VIPLimitRetryCount");
		}
		#endregion

		#region Daily reset and new player
		/// <summary>At the first request of a UTC day: limit plays, shop refreshes, free draws
		/// and daily missions start again.</summary>
		void DailyReset(Player _p)
		{
			if (_p.Day == Today) return;
			_p.Day = Today;

			foreach (KeyValuePair<int, Stage> stage in _p.Stages)
			{
				if (stage.Key >= 10000 && stage.Value.State >= 0) stage.Value.Count = LimitPlays(_p);
			}
			for (int i = 0; i < 2; i++)
			{
				_p.Shops[i].RefreshCount = tables_.One("SELECT * FROM RV3_ShopTable WHERE ShopType = $0", 3 + i).I("ShopRefreshCount");
				_p.FreeCount[i] = tables_.One("SELECT * FROM RV3_DrawingTable WHERE DrawingType = $0", i).I("FreeDrawingDailyCount");
			}
			_p.MissionCount.Clear();
			_p.MissionDone.Clear();
		}

		Player NewPlayer(string _pid, string _id, string _password, string _nickname, string _nation, string _email)
		{
			Player p = new Player
			{
				Uuid = nextUuid_++, Pid = _pid, Id = _id, Password = _password, Nickname = _nickname, Nation = _nation, Email = _email,
				Coin = StartCoin, Gem = tables_.GlobalInt(5), SelectedCar = StarterCar, UnreadMail = 1,
			};
			for (int type = 0; type < 3; type++)
			{
				p.Tickets[type].Count = tables_.GlobalInt(101 + type * 2);
				p.Tickets[type].Time = Now;
			}
			p.Cars.Add(StarterCar, NewCar(StarterCar));

			// The tutorial, the first campaign stage and the first stage of each limit group are open.
			p.GetStage(1).State = 0;
			p.GetStage(tables_.One("SELECT * FROM RV3_CampaignModeTable WHERE CampaignModeType = 0 AND ChapterNum = 1 ORDER BY ID").I("ID")).State = 0;
			foreach (Row group in tables_.Query("SELECT * FROM RV3_LimitGroupTable"))
			{
				p.GetStage(group.I("StartID")).State = 0;
			}
			DailyReset(p);
			players_.Add(p.Uuid, p);
			return p;
		}

		Car NewCar(int _jointId)
		{
			Row joint = tables_.ById("RV3_CarJointTable", _jointId);
			Car car = new Car { JointId = _jointId, UpgradeLv = joint.I("UpgradeLV") };
			car.Lv[0] = joint.I("OperationLV");
			car.Lv[1] = joint.I("ControlLV");
			car.Lv[2] = joint.I("TireLV");
			return car;
		}
		#endregion

		#region RC score
		static readonly string[] Stats = { "TopSpeed", "Acceleration", "Handling", "Nitro" };

		double RcScore(Car _car)
		{
			int body = tables_.ById("RV3_CarJointTable", _car.JointId).I("BodyID");
			Row baseRow = tables_.One("SELECT * FROM RV3_CarBodyStatTable WHERE BodyID = $0 AND UpgradeLV = $1", body, _car.UpgradeLv);
			double score = 0;
			for (int s = 0; s < 4; s++)
			{
				double value = baseRow.D(Stats[s]);
				for (int part = 0; part < 3; part++)
				{
					Row step = tables_.ById("RV3_CarPartsStepTable", _car.Lv[part]);
					value += step.D(Stats[s]);
					Row next = step.I("NextID") != 0 ? tables_.ById("RV3_CarPartsStepTable", step.I("NextID")) : null;
					if (next != null)
					{
						int filled = 0;
						foreach (int slot in _car.Step[part]) filled += slot;
						value += filled / 4.0 * (next.D(Stats[s]) - step.D(Stats[s]));
					}
				}
				double min = tables_.GlobalReal(8 + s * 2), max = tables_.GlobalReal(9 + s * 2);
				double n = Math.Clamp((value - min) / (max - min), 0, 1);
				score += s == 1 ? 1 - n : n;
			}
			return 25 * score;
		}
		#endregion
	}
}
