// Stands in for the game's server: the user-data blocks of its replies, in the shapes that
// User.Data's JSON intake reads.
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Server
	{
		JsonObject UserBlock(Player _p)
		{
			JsonObject user = new JsonObject
			{
				["uuid"] = _p.Uuid, ["nickname"] = _p.Nickname, ["level"] = _p.Level, ["exp"] = _p.Exp,
				["vip_level"] = _p.VipLevel, ["vip_exp"] = _p.VipExp, ["coin"] = _p.Coin, ["gem"] = _p.Gem, ["bp"] = _p.Bp,
				["progress_chapter"] = _p.ProgressChapter, ["progress_stage"] = _p.ProgressStage,
				["monthly_date"] = _p.MonthlyDate, ["selected_car"] = _p.SelectedCar,
			};
			for (int i = 0; i < 3; i++) user["race_item_group" + (i + 1)] = _p.RaceItemGroup[i];
			return user;
		}

		static JsonObject MoneyBlock(Player _p)
		{
			return new JsonObject { ["coin"] = _p.Coin, ["gem"] = _p.Gem, ["bp"] = _p.Bp };
		}

		JsonArray BatteryBlock(Player _p)
		{
			JsonArray list = new JsonArray();
			for (int type = 0; type < 3; type++)
			{
				Ticket t = CurrentTicket(_p, type);
				list.Add(new JsonObject { ["type"] = Names.TicketType[type], ["count"] = t.Count, ["time"] = t.Time });
			}
			return list;
		}

		/// <summary>The whole inventory, or only the items this request changed.</summary>
		static JsonArray InvenBlock(Player _p, bool _all)
		{
			JsonArray list = new JsonArray();
			foreach (int id in _all ? new List<int>(_p.Inven.Keys) : new List<int>(_p.ChangedItems))
				list.Add(new JsonObject { ["id"] = id, ["count"] = _p.Item(id) });
			return list;
		}

		static JsonArray CarBlock(IEnumerable<Car> _cars)
		{
			JsonArray list = new JsonArray();
			foreach (Car car in _cars)
			{
				list.Add(new JsonObject
				{
					["jointid"] = car.JointId,
					["operation_lv"] = car.Lv[0], ["operation_step"] = Ints(car.Step[0]),
					["control_lv"] = car.Lv[1], ["control_step"] = Ints(car.Step[1]),
					["tire_lv"] = car.Lv[2], ["tire_step"] = Ints(car.Step[2]),
					["upgrade_lv"] = car.UpgradeLv, ["decal_slot"] = car.DecalSlot, ["decal_buy"] = Ints(car.DecalBuy),
				});
			}
			return list;
		}

		static JsonArray Ints(int[] _values)
		{
			JsonArray list = new JsonArray();
			foreach (int value in _values) list.Add(value);
			return list;
		}

		static JsonArray StageBlock(Player _p)
		{
			JsonArray list = new JsonArray();
			foreach (KeyValuePair<int, Stage> stage in _p.Stages)
				list.Add(new JsonObject { ["id"] = stage.Key, ["state"] = stage.Value.State, ["count"] = stage.Value.Count });
			return list;
		}

		static JsonObject ExclusiveBlock(Player _p)
		{
			return new JsonObject
			{
				["standard_count"] = _p.FreeCount[0], ["standard_time"] = _p.FreeTime[0],
				["premium_count"] = _p.FreeCount[1], ["premium_time"] = _p.FreeTime[1],
			};
		}

		/// <summary>Adds the shop lists of _kind ("all", "goods" or "bpam") to _reply.</summary>
		void ShopBlocks(Player _p, string _kind, JsonObject _reply)
		{
			if (_kind == "all" || _kind == "goods")
			{
				_reply["shop_coin"] = GoodsList(1, true);
				_reply["shop_gem"] = GoodsList(2, false);
				_reply["shop_monthly"] = GoodsList(6, false);
			}
			if (_kind == "all" || _kind == "bpam")
			{
				for (int i = 0; i < 2; i++) RandomShopBlocks(_p, i, _reply);
			}
		}

		/// <summary>Goods of one shop; the best rate (count per price) is marked best, and
		/// more_rate is the percentage over the first slot's rate.</summary>
		JsonArray GoodsList(int _shopType, bool _coinShop)
		{
			List<Row> goods = tables_.Query("SELECT * FROM RV3_ShopGoodsTable WHERE ShopType = $0 ORDER BY GoodsSlot", _shopType);
			double baseRate = goods.Count > 0 ? Rate(goods[0]) : 1, bestRate = 0;
			foreach (Row row in goods) if (Rate(row) > bestRate) bestRate = Rate(row);

			JsonArray list = new JsonArray();
			foreach (Row row in goods)
			{
				JsonObject item = new JsonObject { ["id"] = row.I("ID"), ["qty"] = row.I("GoodsCount") };
				if (_coinShop)
				{
					item["icon"] = Names.GoodsIcon[row.I("GoodsIcon")];
					item["sub_icon"] = Names.GoodsSubIcon[row.I("GoodsSubIcon")];
				}
				else
				{
					item["icon"] = Names.GoodsSubIcon[row.I("GoodsSubIcon")];
				}
				item["price_type"] = Names.CostType[row.I("GoodsPriceType")];
				item["price"] = row.I("GoodsPrice");
				item["discount_rate"] = 0;
				item["more_rate"] = (int)System.Math.Round((Rate(row) / baseRate - 1) * 100);
				item["is_new"] = false;
				item["is_best"] = goods.Count > 1 && Rate(row) == bestRate;
				list.Add(item);
			}
			return list;
		}

		static double Rate(Row _goods)
		{
			return _goods.I("GoodsPrice") > 0 ? (double)_goods.I("GoodsCount") / _goods.I("GoodsPrice") : 0;
		}

		/// <summary>The BP (0) or aftermarket (1) shop, restocked when its time has come.</summary>
		RandomShop CurrentShop(Player _p, int _index)
		{
			RandomShop shop = _p.Shops[_index];
			if (Now >= shop.RestockTime)
			{
				Restock(shop, _index);
				shop.RestockTime = Now + tables_.GlobalInt(108);
			}
			return shop;
		}

		/// <summary>A new random list drawn from the shop's goods.</summary>
		void Restock(RandomShop _shop, int _index)
		{
			List<Row> pool = tables_.Query("SELECT * FROM RV3_ShopGoodsTable WHERE ShopType = $0", 3 + _index);
			_shop.Goods.Clear();
			_shop.Sold.Clear();
			while (_shop.Goods.Count < ShopSlots && pool.Count > 0)
			{
				int pick = random_.Next(pool.Count);
				_shop.Goods.Add(pool[pick].I("ID"));
				pool.RemoveAt(pick);
			}
		}

		void RandomShopBlocks(Player _p, int _index, JsonObject _reply)
		{
			RandomShop shop = CurrentShop(_p, _index);
			JsonArray list = new JsonArray();
			foreach (int id in shop.Goods)
			{
				Row goods = tables_.ById("RV3_ShopGoodsTable", id);
				Row set = tables_.ById("RV3_ItemSET", goods.I("GoodsCount"));
				list.Add(new JsonObject
				{
					["id"] = id, ["item_id"] = set.I("ItemID1"), ["count"] = set.I("ItemCount1"),
					["price_type"] = Names.CostType[goods.I("GoodsPriceType")], ["price"] = goods.I("GoodsPrice"),
					["sold"] = shop.Sold.Contains(id),
				});
			}
			string key = _index == 0 ? "shop_bp" : "shop_after";
			_reply[key] = list;
			_reply[key + "_set"] = new JsonObject
			{
				["refresh_time"] = shop.RestockTime, ["refresh_count"] = shop.RefreshCount,
				["price_type"] = Names.CostType[Names.Gem], ["price"] = tables_.GlobalInt(107),
			};
		}

		/// <summary>Today's daily missions.</summary>
		JsonArray MissionBlock(Player _p)
		{
			JsonArray list = new JsonArray();
			foreach (Row row in tables_.Query("SELECT * FROM RV3_DailyChallangeTable ORDER BY ID"))
			{
				Mission mission = Missions[(row.I("ID") - 1) % Missions.Length];
				int count;
				_p.MissionCount.TryGetValue(mission.Kind, out count);
				list.Add(new JsonObject
				{
					["id"] = row.I("ID"), ["type"] = "Daily", ["desc"] = mission.Desc, ["goal"] = mission.Goal,
					["count"] = System.Math.Min(count, mission.Goal), ["clear"] = _p.MissionDone.Contains(row.I("ID")),
					["reward_type"] = Names.RewardType[row.I("RewardType1")], ["reward_value"] = row.I("RewardCount1"),
				});
			}
			EventMissions(_p, list);
			return list;
		}

		static JsonObject MailBlock(Player _p)
		{
			return new JsonObject { ["count"] = _p.UnreadMail };
		}

		/// <summary>Everything a login or account creation answers.</summary>
		JsonObject LoginReply(Player _p)
		{
			JsonObject reply = new JsonObject
			{
				["uuid"] = _p.Uuid, ["user"] = UserBlock(_p), ["money"] = MoneyBlock(_p), ["battery"] = BatteryBlock(_p),
				["inven"] = InvenBlock(_p, true), ["car"] = CarBlock(_p.Cars.Values), ["singlestage"] = StageBlock(_p),
				["exclusive"] = ExclusiveBlock(_p), ["attendance"] = new JsonObject { ["key"] = _p.AttendanceKey },
				["mission"] = MissionBlock(_p), ["mail"] = MailBlock(_p),
			};
			ShopBlocks(_p, "all", reply);
			return reply;
		}
	}
}
