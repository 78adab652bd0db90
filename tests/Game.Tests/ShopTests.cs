/*
 * Walks the shop, the BP and aftermarket shop, the gacha and VIP popups from a free lobby,
 * checking prices, balances and the popup each tap leads to. Purchases go through
 * AosBillingPlugin, whose PayPurchases flag decides whether the store pays. A test sets the flag
 * where a purchase must succeed, and Dispose clears it after every test. Balances are traced from
 * the free lobby's 11,000 coins and 100 gems.
 */
using System;
using MyData.Data;
using Revolt3;
using UISystem;
using UnityEngine;
using Xunit;
using static Revolt3.NetworkManager;

namespace Game.Tests
{
	/// <summary>
	/// The shop, BP/aftermarket and gacha popups, the VIP boxes and billing, as a player in the
	/// lobby reaches them; billing pays only where a test says so.
	/// </summary>
	public class ShopTests : IDisposable
	{
		/// <summary>
		/// xUnit calls Dispose after each test, so a test that turns payment on cannot leave it on
		/// for the next one.
		/// </summary>
		public void Dispose()
		{
			AosBillingPlugin.PayPurchases = false;
		}

		/// <summary>The lobby with the attendance reward and the guest-link guide closed.</summary>
		static string Sprite(string path)
		{
			// Returns the sprite name on a UI path, which is how the page dots are told apart.
			return Scene.Find(path).GetComponent<UISprite>().spriteName;
		}

		[Fact]
		public void MainShop_ShowsEachCashGoodsAtItsStorePrice()
		{
			using (var scene = new Scene()) {
				scene.ToFreeLobby();
				Scene.Tap("Btn_Shop", 1f);
				Assert.Equal(eSubUI.SU_POPUP_SHOP_MAIN, Scene.Sub);
				Assert.Equal("$5.00", Scene.Text("Page_Special/Monthly/labPrice_"));

				Scene.Tap("Tab_Gem");
				var prices = new string[6];
				// The six gem goods are read in grid order.
				for (var i = 0; i < prices.Length; ++i) {
					prices[i] = Scene.Text("Page_Gem/List/Scroll/Grid/ShopItem(Clone)[" + i + "]/labPriceCash_");
				}
				Assert.Equal(new[] { "$1.00", "$5.00", "$10.00", "$20.00", "$50.00", "$100.00" }, prices);
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void MonthlyCard_IsRefusedUnpaidAndCannotBeBoughtTwice()
		{
			using (var scene = new Scene()) {
				scene.ToFreeLobby();
				var data = GameManager.Instance.UserData;
				Scene.Tap("Btn_Shop", 1f);
				// Unpaid, the store refuses with an OK box, and the monthly date stays in the
				// past.
				Scene.Tap("Btn_BuyMonthly", 1f);
				Assert.Equal(eSubUI.SU_MSGBOX_OK, Scene.Sub);
				Assert.Equal("Unable to Purchase", Scene.Text("SU_MSGBOX_OK(Clone)/labTitle_"));
				Assert.True(data.MyInfo.monthlyDate < DateClass.Now);
				Scene.Tap("Btn_Ok");

				AosBillingPlugin.PayPurchases = true;
				// Paid, the date moves more than 29 days ahead and the buy button no longer takes
				// taps.
				Scene.Tap("Btn_BuyMonthly", 1f);
				Assert.Equal(eSubUI.SU_POPUP_SHOP_MAIN, Scene.Sub);
				Assert.True(data.MyInfo.monthlyDate > DateClass.Now.AddDays(29));
				Assert.False(UIHost.Tap(Scene.Find("Btn_BuyMonthly"))); // its collider is off
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void PackageCarousel_DotsFollowTheDraggedPage()
		{
			using (var scene = new Scene()) {
				scene.ToFreeLobby();
				Scene.Tap("Btn_Shop", 1f);
				Scene.Tap("Tab_Package");
				const string dot = "Page_Package/PageIndicator/Dot(Clone)";
				Assert.Equal("page_on", Sprite(dot + "[0]"));
				Assert.Equal("$10.00", Scene.Text("Package_2/labCash_"));

				// A drag of 500 to the left moves one page and the dots follow; a drag of 300 is
				// under half a page and snaps back; a drag of 500 to the right returns to the
				// first page.
				UIHost.Drag(Scene.Find("Package_1/Btn_View"), new Vector2(-500f, 0f));
				Assert.Equal(new[] { "page_off", "page_on", "page_off" }, new[] { Sprite(dot + "[0]"), Sprite(dot + "[1]"), Sprite(dot + "[2]") });
				UIHost.Drag(Scene.Find("Package_2/Btn_View"), new Vector2(-300f, 0f)); // less than half a page
				Assert.Equal("page_on", Sprite(dot + "[1]"));
				UIHost.Drag(Scene.Find("Package_2/Btn_View"), new Vector2(500f, 0f));
				Assert.Equal("page_on", Sprite(dot + "[0]"));

				Scene.Tap("Package_2/Btn_View");
				Assert.Equal(eSubUI.SU_POPUP_SHOP_PACKAGE, Scene.Sub);
				Assert.Equal("Racer Package", Scene.Text("SU_POPUP_SHOP_PACKAGE(Clone)/labTitle_"));
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void CoinPack_IsRefusedWithoutTheCoinsThenBought()
		{
			using (var scene = new Scene()) {
				scene.ToFreeLobby();
				var data = GameManager.Instance.UserData;
				Scene.Tap("Btn_Shop", 1f);
				Scene.Tap("Tab_CoinPack");
				Scene.Tap("CoinPackItem(Clone)[0]/Btn_Buy");
				Scene.Tap("SU_POPUP_SHOP_COINPACK(Clone)/Btn_Buy");
				Assert.Equal(eSubUI.SU_MSGBOX_YESNO, Scene.Sub); // 20,000 coins: the server refuses, the coin shop is offered
				Assert.Equal(11000, data.Coin);
				Scene.Tap("Btn_No");

				NetworkManager.Instance.ShopBuy(eShopType.CoinShop, 203, 1, null); // 100 gems for 120,000 coins
				UIHost.Run(0.5f);
				Scene.Tap("CoinPackItem(Clone)[0]/Btn_Buy");
				Scene.Tap("SU_POPUP_SHOP_COINPACK(Clone)/Btn_Buy");
				Assert.Equal(eSubUI.SU_POPUP_SHOP_MAIN, Scene.Sub);
				// 11,000 + 120,000 - 20,000 = 111,000 coins, and the pack leaves 5 of item 5001.
				Assert.Equal(111000, data.Coin);
				Assert.Equal(5, data.GetInvenCount(5001));
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void GemPurchase_PaidRaisesTheVipLevel_TheBoxOpensTheVipPopup()
		{
			using (var scene = new Scene()) {
				scene.ToFreeLobby();
				var data = GameManager.Instance.UserData;
				Scene.Tap("Btn_Shop", 1f);
				Scene.Tap("Tab_Gem");
				// No VIP exp yet, against the 100 needed for VIP 1.
				Assert.Equal("0 / 100", Scene.Text("Page_Gem/labVipExp_"));

				// Unpaid: the store refuses and nothing is granted.
				Scene.Tap("ShopItem(Clone)[2]");
				Scene.Tap("SU_MSGBOX_BUYIT(Clone)/Btn_Yes", 1f);
				Assert.Equal("Unable to Purchase", Scene.Text("SU_MSGBOX_OK(Clone)/labTitle_"));
				Scene.Tap("Btn_Ok");
				Assert.Equal(0, data.Vip_level);

				// Paid: 700 gems and 100 VIP exp, the level-up box from VIP 0 to VIP 1.
				AosBillingPlugin.PayPurchases = true;
				Scene.Tap("ShopItem(Clone)[2]");
				Scene.Tap("SU_MSGBOX_BUYIT(Clone)/Btn_Yes", 1f);
				// 100 gems + 700 = 800.
				Assert.Equal(800, data.Gem);
				Assert.Equal(1, data.Vip_level);
				Assert.Equal(eSubUI.SU_MSGBOX_VIP_LEVELUP, Scene.Sub);
				Assert.Equal("VIP 0", Scene.Text("SU_MSGBOX_VIP_LEVELUP(Clone)/labOldLv_"));
				Assert.Equal("VIP 1", Scene.Text("SU_MSGBOX_VIP_LEVELUP(Clone)/labNewLv_"));

				Scene.Tap("Btn_OpenVip", 1f);
				Assert.Equal(eSubUI.SU_POPUP_VIP, Scene.Sub);
				// VIP 1's bar starts at 0 of 500.
				Assert.Equal("0 / 500", Scene.Text("SU_POPUP_VIP(Clone)/SelectVip/vipExp_/labVipExp_"));
				// The guide text is split on a literal backslash followed by n, and each part must
				// appear as one popup item in order.
				var rows = GameManager.GetString(DataManager.GetRV3_VIPTable(1).VIPGuideDesc).Split("\\n");
				Assert.Equal(2, rows.Length);
				Assert.Equal(rows[0], Scene.Text("SU_POPUP_VIP(Clone)/VipValue/Scroll/Item(Clone)[0]/labMsg_"));
				Assert.Equal(rows[1], Scene.Text("SU_POPUP_VIP(Clone)/VipValue/Scroll/Item(Clone)[1]/labMsg_"));
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void BpAftermarket_SoldCellShowsAtOnce_RefreshCountsDown_RestockComesWithTheDate()
		{
			using (var scene = new Scene()) {
				scene.ToFreeLobby();
				var data = GameManager.Instance.UserData;
				Scene.Tap("Btn_BpAmShop", 1f);
				// Right after opening, the BP refresh timer reads 02 hours and 59 minutes.
				Assert.Equal("02", Scene.Text("Page_BP/RefreshTimer/time_[0]/labBig_"));
				Assert.Equal("59", Scene.Text("Page_BP/RefreshTimer/time_[1]/labBig_"));
				Scene.Tap("Page_BP/Scroll/Grid/BpShopItem(Clone)[0]");
				Assert.Equal(eSubUI.SU_MSGBOX_OK, Scene.Sub); // no BP: refused before any request
				Scene.Tap("Btn_Ok");

				// The aftermarket's first cell costs 30 gems: bought, it shows sold at once.
				Scene.Tap("Tab_AfterMarket");
				const string cell = "Page_AfterMarket/Scroll/Grid/BpShopItem(Clone)[0]";
				Scene.Tap(cell);
				Scene.Tap("SU_MSGBOX_BUYIT(Clone)/Btn_Yes");
				// 100 - 30 = 70 gems.
				Assert.Equal(70, data.Gem);
				Assert.Equal("SOLD", Scene.Text(cell + "/Sold/labSold_"));
				Assert.True(data.shopAfterList_[0].sold_);

				Scene.Tap("Page_AfterMarket/Btn_Refresh");
				// The first of five refreshes costs 20 gems (70 to 50) and leaves 4 refreshes.
				Assert.Equal("Refresh the list? Refreshes left today: 5/5", Scene.Text("SU_MSGBOX_SHOP_REFRESH(Clone)/labMsg_"));
				Scene.Tap("Btn_Confirm");
				Assert.Equal(50, data.Gem);
				Assert.Equal(4, data.shopAfterSet_.refreshCount_);
				// The refreshed list has no sold cell.
				Assert.Null(UIHost.FindActive(cell + "/Sold"));

				// Three hours on the device's date: the lists are restocked and the countdown starts again.
				var bp = data.shopBpList_[0].id_;
				var after = data.shopAfterList_[0].id_;
				EngineHost.DeviceStart = EngineHost.DeviceStart.AddHours(3);
				UIHost.Run(1f);
				// At least one of the two lists shows a new first item.
				Assert.True(data.shopBpList_[0].id_ != bp || data.shopAfterList_[0].id_ != after);
				Assert.Equal("02", Scene.Text("Page_AfterMarket/NewItemTimer/time_[0]/labBig_"));
				Assert.Equal("59", Scene.Text("Page_AfterMarket/NewItemTimer/time_[1]/labBig_"));
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void Gacha_FreeDrawCountsDownThenComesBack_PaidDrawNeedsTheGems()
		{
			using (var scene = new Scene()) {
				scene.ToFreeLobby();
				var data = GameManager.Instance.UserData;
				Scene.Tap("Btn_Gacha", 1f);
				// Five free standard draws are on offer at the start.
				Assert.Equal("5/5", Scene.Text("Standard/FreeCount/Count/labLabel_"));
				Scene.Tap("Standard/Btn_Buy1");
				Assert.Equal(eSubUI.SU_POPUP_EXCLUSIVE_ITEMS_RESULT, Scene.Sub);
				Assert.Equal(4, data.exclusiveItemInfo_.standardCount_);
				Scene.Tap("Btn_OK");
				// Right after the draw the timer's second cell reads 09; after 600 seconds a free
				// draw is offered again with one fewer left.
				Assert.Equal("09", Scene.Text("Standard/FreeTimer/Timer/time_[1]/labBig_"));

				// Before its cooldown the server refuses a free draw.
				NetworkManager.Instance.GetExclusiveItem(Constants.GetMyGachaTable(eDrawingType.Normal), true, false, _json => { });
				UIHost.Run(0.5f);
				Assert.Equal(eSubUI.SU_MSGBOX_OK, Scene.Sub);
				Scene.Tap("Btn_Ok");

				UIHost.Run(600f);
				Assert.Equal("4/5", Scene.Text("Standard/FreeCount/Count/labLabel_"));
				Scene.Tap("Standard/Btn_Buy1");
				Assert.Equal(eSubUI.SU_POPUP_EXCLUSIVE_ITEMS_RESULT, Scene.Sub);
				Assert.Equal(3, data.exclusiveItemInfo_.standardCount_);
				Scene.Tap("Btn_OK");

				// Premium: the free draw, a paid one for all 100 gems, then too few gems.
				Scene.Tap("Premium/Btn_Buy1");
				Scene.Tap("Btn_OK");
				Scene.Tap("Premium/Btn_Buy1");
				Scene.Tap("Btn_OK");
				Assert.Equal(0, data.Gem);
				Scene.Tap("Premium/Btn_Buy1");
				// With 0 gems, the paid draw opens a yes/no box instead of drawing.
				Assert.Equal(eSubUI.SU_MSGBOX_YESNO, Scene.Sub);
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void UnconfirmedPurchase_IsSentAgainAtTheNextBillingInit()
		{
			using (var scene = new Scene()) {
				scene.ToFreeLobby();
				AosBillingPlugin.PayPurchases = true;
				Scene.Tap("Btn_Shop", 1f);
				Scene.Tap("Tab_Gem");
				Scene.Tap("ShopItem(Clone)[0]");
				// The tap is made without running the scene on; the loop below runs it in 1/30 s
				// steps until the store records the payment.
				UIHost.Tap(Scene.Find("SU_MSGBOX_BUYIT(Clone)/Btn_Yes"));

				// The store has taken the money; the confirmation finds no server.
				var paid = AosBillingPlugin.Purchases.Count;
				while (AosBillingPlugin.Purchases.Count == paid) {
					UIHost.Run(1f / 30f);
				}
				// The server is stopped before the confirmation is answered, so gems stay at 100
				// and one purchase record is kept on the device.
				FirstScene.Server.Stop();
				UIHost.Run(1f);
				Assert.Equal(100, GameManager.Instance.UserData.Gem);
				Assert.Equal(1, EncryptedPlayerPrefs.Instance.LoadBuyRecord().Length);

				// The next start: billing init sends it again, and the server grants it.
				FirstScene.Build(scene.Dir, skipTutorial: true);
				Assert.True(Scene.RunUntil(() => EncryptedPlayerPrefs.Instance.LoadBuyRecord().Length == 0, 15f));
				// The resent record grants 60 gems (100 to 160) and the record list empties, while
				// the store's count stays at paid + 1, with no second payment.
				Assert.Equal(160, GameManager.Instance.UserData.Gem);
				Assert.Equal(paid + 1, AosBillingPlugin.Purchases.Count);
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void ConnectionBox_ClosesThePopupWhoseRequestFoundNoServer()
		{
			using (var scene = new Scene()) {
				scene.ToFreeLobby();
				FirstScene.Server.Stop();
				Scene.Tap("Btn_BpAmShop", 1f);
				// With no server, the BP shop's request ends in the connection box, and OK closes
				// both the box and the shop, leaving the plain lobby.
				Assert.Equal(eSubUI.SU_MSGBOX_CONNECTION_ERROR, Scene.Sub);
				Scene.Tap("Btn_Ok", 1f);
				Assert.Equal(eSubUI.SU_NONE, Scene.Sub);
				Assert.Equal(eMainUI.MU_LOBBY, Scene.Main);
				Assert.Empty(EngineHost.Exceptions);
			}
		}
	}
}
