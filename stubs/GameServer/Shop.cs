// Stands in for the game's server: shop lists, purchases with coins/gems/BP, BP and aftermarket
// refreshes, in-app purchases checked against the billing plug-in's purchase JSON, and the
// exclusive-item draws of RV3_DrawingTable.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Server
	{
		void AddShopRoutes()
		{
			routes_["/shop/list"] = ShopList;
			routes_["/shop/buy"] = ShopBuy;
			routes_["/shop/refresh"] = ShopRefresh;
			routes_["/shop/payload"] = Payload;
			routes_["/shop/buy_inapp"] = ShopBuyInApp;
			routes_["/gacha/draw"] = Draw;
			// The client sends an unconfirmed purchase again at its next billing init, before its login.
			open_.Add("/shop/buy_inapp");
		}

		JsonObject ShopList(Player _p, Req _req)
		{
			string kind = _req.Str("kind");
			if (kind != "all" && kind != "goods" && kind != "bpam") throw new Refusal(Result.ERR_INVALID_REQUEST);
			JsonObject reply = new JsonObject();
			ShopBlocks(_p, kind, reply);
			return reply;
		}

		Row Goods(int _shopType, int _id)
		{
			Row goods = tables_.One("SELECT * FROM RV3_ShopGoodsTable WHERE ID = $0 AND ShopType = $1", _id, _shopType);
			if (goods == null) throw new Refusal(Result.ERR_INVALID_REQUEST);
			return goods;
		}

		JsonObject ShopBuy(Player _p, Req _req)
		{
			int shopType = Names.Of(Names.ShopType, _req.Str("shoptype"));
			int id = _req.Int("id"), count = _req.Int("count");
			if (count < 1) throw new Refusal(Result.ERR_INVALID_REQUEST);
			JsonObject reply = new JsonObject();

			switch (shopType)
			{
				case 1:	// CoinShop: coins for gems
				{
					Row goods = Goods(shopType, id);
					Pay(_p, goods.I("GoodsPriceType"), goods.I("GoodsPrice") * count);
					_p.Coin += goods.I("GoodsCount") * count;
					break;
				}
				case 5:	// PackageShop, the goods not sold for cash
				{
					Row goods = Goods(shopType, id);
					if (goods.I("GoodsPriceType") == Names.CostCash) throw new Refusal(Result.ERR_INVALID_REQUEST);
					Pay(_p, goods.I("GoodsPriceType"), goods.I("GoodsPrice") * count);
					for (int i = 0; i < count; i++) GrantSet(_p, goods.I("GoodsCount"));
					AddVipExp(_p, goods.I("VIPPoint") * count);
					break;
				}
				case 3:	// BPShop and AfterMarket: one slot of the current list
				case 4:
				{
					RandomShop shop = CurrentShop(_p, shopType - 3);
					if (shop.Goods.Contains(id) == false) throw new Refusal(Result.ERR_INVALID_REQUEST);
					if (shop.Sold.Contains(id)) throw new Refusal(Result.ERR_SOLD_OUT);
					Row goods = Goods(shopType, id);
					Pay(_p, goods.I("GoodsPriceType"), goods.I("GoodsPrice"));
					GrantSet(_p, goods.I("GoodsCount"));
					shop.Sold.Add(id);
					RandomShopBlocks(_p, shopType - 3, reply);
					break;
				}
				default:
					throw new Refusal(Result.ERR_INVALID_REQUEST);
			}

			reply["user"] = UserBlock(_p);
			reply["money"] = MoneyBlock(_p);
			reply["inven"] = InvenBlock(_p, false);
			return reply;
		}

		JsonObject ShopRefresh(Player _p, Req _req)
		{
			int shopType = Names.Of(Names.ShopType, _req.Str("shoptype"));
			if (shopType != 3 && shopType != 4) throw new Refusal(Result.ERR_INVALID_REQUEST);
			RandomShop shop = CurrentShop(_p, shopType - 3);
			if (shop.RefreshCount < 1) throw new Refusal(Result.ERR_NOT_ENOUGH_REFRESH);
			Pay(_p, Names.Gem, tables_.GlobalInt(107));

			shop.RefreshCount--;
			Restock(shop, shopType - 3);
			JsonObject reply = new JsonObject { ["user"] = UserBlock(_p), ["money"] = MoneyBlock(_p) };
			RandomShopBlocks(_p, shopType - 3, reply);
			return reply;
		}

		JsonObject Payload(Player _p, Req _req)
		{
			string payload = Guid.NewGuid().ToString("N");
			_p.Payloads.Add(payload);
			return new JsonObject { ["payload"] = payload };
		}

		/// <summary>The token is the billing plug-in's purchase JSON: its product must be
		/// the goods' store id, its payload one this server gave the player, its order new.
		/// Before a login the payload names the player.</summary>
		JsonObject ShopBuyInApp(Player _p, Req _req)
		{
			int shopType = Names.Of(Names.ShopType, _req.Str("shoptype"));
			if (shopType != 2 && shopType != 5 && shopType != 6) throw new Refusal(Result.ERR_INVALID_REQUEST);
			Row goods = Goods(shopType, _req.Int("id"));
			if (goods.I("GoodsPriceType") != Names.CostCash) throw new Refusal(Result.ERR_INVALID_REQUEST);

			string orderId, productId, payload;
			try
			{
				JsonObject token = JsonNode.Parse(_req.Str("token")).AsObject();
				orderId = (string)token["orderId"];
				productId = (string)token["productId"];
				payload = (string)token["developerPayload"];
				if (string.IsNullOrEmpty(orderId) || string.IsNullOrEmpty((string)token["purchaseToken"])) throw new Refusal(Result.ERR_INVALID_TOKEN);
			}
			catch (Exception e) when (e is JsonException || e is InvalidOperationException || e is ArgumentException || e is NullReferenceException)
			{
				throw new Refusal(Result.ERR_INVALID_TOKEN);
			}
			if (orders_.Contains(orderId)) throw new Refusal(Result.HTTP_RESULT_DUPLICATED_ORDER_ID);
			if (_p == null) _p = players_.Values.FirstOrDefault(_x => _x.Payloads.Contains(payload));
			if (_p == null || productId != goods.S("GoodsAndroidID") || _p.Payloads.Contains(payload) == false) throw new Refusal(Result.ERR_INVALID_TOKEN);

			orders_.Add(orderId);
			_p.Payloads.Remove(payload);
			if (shopType == 2)
			{
				_p.Gem += goods.I("GoodsCount");
			}
			else
			{
				GrantSet(_p, goods.I("GoodsCount"));
				if (shopType == 6) _p.MonthlyDate = Math.Max(_p.MonthlyDate, Now) + 30 * 86400;
			}
			AddVipExp(_p, goods.I("VIPPoint"));
			return new JsonObject
			{
				["user"] = UserBlock(_p), ["money"] = MoneyBlock(_p), ["inven"] = InvenBlock(_p, false), ["shop_monthly"] = GoodsList(6, false),
			};
		}

		/// <summary>A draw gives RV3_ItemTable items up to grade DrawingType + 1: kits 5 each, other
		/// materials 2 each, times (DrawingType + 1). Free single draws (standard and premium) have a
		/// daily count and a cooldown of FreeDrawingTime minutes.</summary>
		JsonObject Draw(Player _p, Req _req)
		{
			Row table = tables_.ById("RV3_DrawingTable", _req.Int("drawing_id"));
			if (table == null) throw new Refusal(Result.ERR_INVALID_REQUEST);
			bool free = _req.Bool("free"), bundle = _req.Bool("bundle");
			int type = table.I("DrawingType");

			if (free)
			{
				if (bundle || type > 1 || _p.FreeCount[type] < 1 || Now < _p.FreeTime[type] + table.I("FreeDrawingTime") * 60L)
					throw new Refusal(Result.ERR_FREE_DRAW_NOT_READY);
				_p.FreeCount[type]--;
				_p.FreeTime[type] = Now;
			}
			else if (bundle)
			{
				Pay(_p, table.I("BundleDrawingPriceType"), table.I("BundleDrawingPrice"));
			}
			else
			{
				Pay(_p, table.I("BasicDrawingPriceType"), table.I("BaiscDrawingPrice"));
			}

			List<Row> pool = tables_.Query("SELECT * FROM RV3_ItemTable WHERE MaterialGrade <= $0", type + 1);
			JsonArray items = new JsonArray();
			for (int i = bundle ? table.I("BundleDrawingCount") : 1; i > 0; i--)
			{
				Row item = pool[random_.Next(pool.Count)];
				int value = (item.I("MaterialType") == 0 ? 5 : 2) * (type + 1);
				_p.AddItem(item.I("ID"), value);
				items.Add(new JsonObject { ["RewardType"] = Names.RewardType[Names.Item], ["RewardID"] = item.I("ID"), ["RewardValue"] = value });
			}
			MissionEvent(_p, "draw");

			return new JsonObject
			{
				["user"] = UserBlock(_p), ["money"] = MoneyBlock(_p), ["inven"] = InvenBlock(_p, false),
				["exclusive"] = ExclusiveBlock(_p), ["items"] = items,
			};
		}
	}
}
