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
	/// What the jobs rest on in the host's part: the device's date, kept with the device's data, and
	/// the server's seeded chances (the saved players, the message and the answer timing are in LoginTests).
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
				Assert.Equal("5/5", Scene.Text("Small_Battery/Count"));

				CampaignMgr.Instance.SendCampaignRaceStart(1001, start); // the server charged it too
				UIHost.Run(0.1f);
				Assert.Equal(new[] { 4, 4 }, counts);

				var date = DateClass.Now; // the same device started again goes on from its date
				FirstScene.Build(scene.Dir, skipTutorial: true);
				Assert.InRange(DateClass.Now, date, date.AddSeconds(1));
			}
		}
	}
}
