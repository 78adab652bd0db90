using System;
using MyData.Data;
using Revolt3;
using Revolt3.Mode;
using UISystem;
using UnityEngine;
using Xunit;
using static Revolt3.NetworkManager;

namespace Game.Tests
{
	/// <summary>
	/// What the jobs rest on in the host's part: the device's date, the server's saved players and
	/// seeded chances, and the engine's timing of messages and answered requests.
	/// </summary>
	public class HostTests
	{
		// The BP shop's lists and a free standard draw, as the screen shows them.
		static string DrawAndShop()
		{
			Scene.Tap("Btn_BpAmShop", 1f);
			var shop = UIHost.Describe(go => go.name == "SU_POPUP_SHOP_BPAM(Clone)");
			Scene.Tap("SU_POPUP_SHOP_BPAM(Clone)/Btn_Close");
			Scene.Tap("Btn_Gacha", 1f);
			Scene.Tap("Standard/Btn_Buy1", 3f);
			Assert.Equal(eSubUI.SU_POPUP_EXCLUSIVE_ITEMS_RESULT, Scene.Sub);
			return shop + UIHost.Describe(go => go.name == "SU_POPUP_EXCLUSIVE_ITEMS_RESULT(Clone)");
		}

		[Fact]
		public void ServerChances_RepeatForTheSameCommands()
		{
			string first;
			using (var scene = new Scene()) {
				scene.ToLobby();
				first = DrawAndShop();
			}
			using (var scene = new Scene()) {
				scene.ToLobby();
				Assert.Equal(first, DrawAndShop());
			}
		}

		[Fact]
		public void Battery_RechargesOnTheGameAndTheServerAsTheDeviceDatePasses()
		{
			using (var scene = new Scene()) {
				scene.ToLobby();
				var data = GameManager.Instance.UserData;
				var counts = new System.Collections.Generic.List<int>();
				NetworkManager.onCallBack start = (err, json) => {
					Assert.Equal(HttpResult.Success, err);
					data.FromJsonObjectBattery(json);
					counts.Add(data.MyInfo.battery[eTicketType.Battery].Count);
				};
				CampaignMgr.Instance.SendCampaignRaceStart(1001, start);
				UIHost.Run(0.1f);
				var charge = data.MyInfo.battery[eTicketType.Battery].ChargeTime;
				EngineHost.Run(charge - 10, 1f);
				Assert.Equal(4, data.MyInfo.battery[eTicketType.Battery].Count);
				EngineHost.Run(11, 1f);
				Assert.Equal(5, data.MyInfo.battery[eTicketType.Battery].Count);
				Assert.Equal("5/5", Scene.Find("Small_Battery/Count").GetComponent<UILabel>().text);

				CampaignMgr.Instance.SendCampaignRaceStart(1001, start); // the server charged it too
				UIHost.Run(0.1f);
				Assert.Equal(new[] { 4, 4 }, counts);
			}
		}

		[Fact]
		public void Restart_FindsTheSavedPlayerOnTheSameDevice()
		{
			using (var scene = new Scene()) {
				scene.ToLobby();
				Scene.Tap("Btn_OK"); // the attendance reward
				var coins = GameManager.Instance.UserData.Coin;

				FirstScene.Build(scene.Dir, skipTutorial: true);
				UIHost.Run(0.1f);
				var result = HttpResult.ERR_INVALID_REQUEST;
				NetworkManager.Instance.Login("guest", SystemInfo.deviceUniqueIdentifier, "", err => result = err);
				Assert.Equal(HttpResult.ERR_INVALID_REQUEST, result); // the answer waits for the next frame
				UIHost.Run(0.1f);
				Assert.Equal(HttpResult.Success, result);
				Assert.Equal("Racer", GameManager.Instance.UserData.Nickname);
				Assert.Equal(coins, GameManager.Instance.UserData.Coin);
			}
		}

		[Fact]
		public void PickerTap_OpensTheListWithoutChoosing()
		{
			using (var scene = new Scene()) {
				scene.ToLobby(at => {
					if (at != "registration") {
						return;
					}
					var chosen = Scene.Find("List_Nation/labSelect_").GetComponent<UILabel>().text;
					Scene.Tap("List_Nation");
					Assert.True(Scene.Find("List_Nation/List").activeInHierarchy);
					Assert.Equal(chosen, Scene.Find("List_Nation/labSelect_").GetComponent<UILabel>().text);
					Scene.Tap("List_Nation/List/Scroll/ListItem 3");
					Assert.Equal("Japan", Scene.Find("List_Nation/labSelect_").GetComponent<UILabel>().text);
				});
			}
		}
	}
}
