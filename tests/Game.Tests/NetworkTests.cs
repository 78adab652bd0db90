using System.Collections.Generic;
using MyData.Data;
using Revolt3;
using Revolt3.Mode;
using UISystem;
using UISystem.Shop;
using UnityEngine;
using Xunit;
using static Revolt3.NetworkManager;

namespace Game.Tests
{
	/// <summary>
	/// Requests through the game's own callers to the server stand-in, and its refusals.
	/// </summary>
	public class NetworkTests
	{
		[Fact]
		public void CampaignRaceStart_SpendsTheBatteryUntilTheServerRefuses()
		{
			using (var scene = new Scene()) {
				scene.ToLobby();
				var data = GameManager.Instance.UserData;
				var results = new List<HttpResult>();
				var counts = new List<int>();
				for (var i = 0; i < 6; ++i) {
					CampaignMgr.Instance.SendCampaignRaceStart(1001, (err, json) => {
						results.Add(err);
						data.FromJsonObjectBattery(json); // as the stage popup takes the reply
						counts.Add(data.MyInfo.battery[eTicketType.Battery].Count);
					});
					UIHost.Run(0.1f);
				}
				Assert.Equal(new[] { HttpResult.Success, HttpResult.Success, HttpResult.Success, HttpResult.Success, HttpResult.Success,
					HttpResult.ERR_NOT_ENOUGH_BATTERY }, results);
				Assert.Equal(new[] { 4, 3, 2, 1, 0, 0 }, counts);

				// The stage popup checks the battery itself: the charge box, and no race.
				UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_MODE_CAMPAIGN, new uPopupMode_Campaign.CampaignModeValue(1, 1));
				UIHost.Run(0.5f);
				Scene.Tap("SU_POPUP_MODE_CAMPAIGN(Clone)/Btn_RaceStart");
				Assert.Equal(eSubUI.SU_MSGBOX_TICKETS_REFRESH, Scene.Sub);
				Assert.Equal(eMainUI.MU_LOBBY, Scene.Main);
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void CoinShop_BuysCoinsWithGemsAndIsRefusedWithoutThem()
		{
			using (var scene = new Scene()) {
				scene.ToLobby();
				var data = GameManager.Instance.UserData;
				UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_SHOP_MAIN, new uPopupShop_Main.Value(eShopType.CoinShop));
				UIHost.Run(1f);
				var list = Scene.Find("Page_Coin/List").GetComponent<uShopCoinList>();
				var grid = list.transform.Find("Scroll/Grid");

				// The 100-gem pack: all the player's gems for 120,000 coins.
				UIHost.Tap(grid.GetChild(2).gameObject);
				UIHost.Run(0.5f);
				Assert.Equal(eSubUI.SU_MSGBOX_BUYIT, Scene.Sub);
				Scene.Tap("SU_MSGBOX_BUYIT(Clone)/Btn_Yes");
				Assert.Equal(0, data.Gem);
				Assert.Equal(131000, data.Coin);
				Assert.Equal(eSubUI.SU_POPUP_SIGNATURE, Scene.Sub);
				UIHost.Type(Scene.Find("SU_POPUP_SIGNATURE(Clone)/Input_Name"), "Racer");
				Scene.Tap("SU_POPUP_SIGNATURE(Clone)/Btn_OK");

				// No gems left: the list offers the gem shop and sends nothing...
				UIHost.Tap(grid.GetChild(0).gameObject);
				UIHost.Run(0.5f);
				Assert.Equal(eSubUI.SU_MSGBOX_YESNO, Scene.Sub);
				Scene.Tap("SU_MSGBOX_YESNO(Clone)/Btn_No");
				Assert.Equal(eSubUI.SU_POPUP_SHOP_MAIN, Scene.Sub);

				// ...and a request sent anyway is refused by the server, with the same offer.
				list.Buy();
				UIHost.Run(0.5f);
				Assert.Equal(eSubUI.SU_MSGBOX_YESNO, Scene.Sub);
				Assert.Equal(0, data.Gem);
				Assert.Equal(131000, data.Coin);
				Assert.Empty(EngineHost.Exceptions);
			}
		}
	}
}
