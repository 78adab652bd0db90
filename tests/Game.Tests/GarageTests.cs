using System.IO;
using Boomlagoon.JSON;
using MyData.Data;
using Revolt3;
using Revolt3.User;
using UISystem;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The garage from the lobby: the car list and a car change, the car info's build and class up
	/// with the new-car scenario and the showroom, the upgrade screen's part step-up and the
	/// material inventory; and the kit rules under them.
	/// </summary>
	public class GarageTests
	{
		/// <summary>
		/// Packages of the shop's package page (1: the starter's 20 Flash kits, materials and coins;
		/// 3: the champion's 60 Zenith and 60 Scorpion kits), paid by the test; closing the VIP level-up
		/// box if their VIP exp raised the level, and the shop, brings the lobby back.
		/// </summary>
		static void BuyPackages(int package, int count)
		{
			Scene.Tap("Btn_Shop", 1f);
			Scene.Tap("Tab_Package", 1f);
			AosBillingPlugin.PayPurchases = true;
			try {
				for (var i = 0; i < count; ++i) {
					Scene.Tap("Package_" + package + "/Btn_Buy", 1f);
				}
			}
			finally {
				AosBillingPlugin.PayPurchases = false;
			}
			if (Scene.Sub == eSubUI.SU_MSGBOX_VIP_LEVELUP) { // the packages' VIP exp raised the level
				Scene.Tap("SU_MSGBOX_VIP_LEVELUP(Clone)/Btn_Close");
			}
			Scene.Tap("SU_POPUP_SHOP_MAIN(Clone)/Btn_Close", 1f);
		}

		/// <summary>The new-car scenario on screen: its Yes, the effect, the showroom, back to the lobby.</summary>
		static void ThroughScenario(string carName)
		{
			Assert.Equal(eSubUI.SU_SCENARIO_NEWCAR, Scene.Sub);
			Assert.Contains(carName, Scene.Text("SU_SCENARIO_NEWCAR(Clone)/talk_"));
			Scene.Tap("SU_SCENARIO_NEWCAR(Clone)/Btn_Yes");
			Assert.Equal(eSubUI.SU_EFFECT_NEWCAR, Scene.Sub);
			Assert.Equal(carName, Scene.Text("SU_EFFECT_NEWCAR(Clone)/labName_"));
			Assert.True(Scene.RunUntil(() => Scene.Main == eMainUI.MU_SHOWROOM, 10f));
			UIHost.Run(2f); // the car on the stage
			Assert.Equal(carName, Scene.Text("MU_SHOWROOM(Clone)/labCarName_"));
			Scene.Tap("MU_SHOWROOM(Clone)/Btn_Close");
			Assert.True(Scene.RunUntil(() => Scene.Main == eMainUI.MU_LOBBY, 5f));
		}

		[Fact]
		public void NewCar_KitsForACarBuildItInTheLobbyWithTheScenarioEffectAndShowroom()
		{
			using (var scene = new Scene()) {
				scene.ToFreeLobby();
				var data = GameManager.Instance.UserData;
				BuyPackages(1, 1);
				Assert.True(data.CheckHaveCar(1102));
				Assert.Equal(0, data.GetInvenCount(5102));
				ThroughScenario("Flash");
				Assert.Equal("02", Scene.Text("MU_LOBBY(Clone)/UI/BottomBar/labCargoCount_"));
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void CarChange_SwapsTheLobbyCarForAnOwnedCarOnly()
		{
			using (var scene = new Scene()) {
				scene.ToFreeLobby();
				var data = GameManager.Instance.UserData;
				BuyPackages(1, 1);
				ThroughScenario("Flash");
				Scene.Tap("Btn_Garage", 1f);

				// The selected car and a car not owned open nothing.
				Scene.Tap("CargoList/Scroll/Wrap/Car_1");
				Scene.Tap("CargoList/Scroll/Wrap/Car_3");
				Assert.Equal(eSubUI.SU_POPUP_CARGO, Scene.Sub);

				Scene.Tap("CargoList/Scroll/Wrap/Car_2");
				Assert.Equal(eSubUI.SU_POPUP_CARGO_CHANGE, Scene.Sub);
				Assert.Equal("Volt", Scene.Text("OldCar/labName_"));
				Assert.Equal("Flash", Scene.Text("NewCar/labName_"));
				Assert.Equal("38.0", Scene.Text("NewCar/Stat_TopSpeed/labValue_"));
				Assert.Equal("2.0)", Scene.Text("NewCar/Stat_TopSpeed/labCompareValue_"));
				Scene.Tap("SU_POPUP_CARGO_CHANGE(Clone)/Btn_Confirm", 2f);
				Assert.Equal(1102, data.SelectedMyCarJoint);
				Assert.Equal(eSubUI.SU_NONE, Scene.Sub);
				Assert.Equal("Flash", Scene.Text("MU_LOBBY(Clone)/UI/CarInfo/labName_"));

				// Now the Flash is the selected one; a Monster-only list shows no RC on the
				// unowned car in the slot that held an owned one.
				Scene.Tap("Btn_Garage", 1f);
				Scene.Tap("CargoList/Scroll/Wrap/Car_2");
				Assert.Equal(eSubUI.SU_POPUP_CARGO, Scene.Sub);
				Scene.Tap("SortType/Btn_Sort");
				Scene.Tap("SortType/Types/Btn_Monster", 1f);
				Assert.Equal("Crusher", Scene.Text("Car_1/myCar_/labCarName_"));
				Assert.DoesNotMatch("Car_1/myCar_/.*labRcValue_", UIHost.Describe(FirstScene.IsScreen));
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void Inventory_ListsATabsMaterialsOnlyAndOpensTheirInfo()
		{
			using (var scene = new Scene()) {
				scene.ToFreeLobby();
				Scene.Tap("Btn_Garage", 1f);
				Scene.Tap("SU_POPUP_CARGO(Clone)/Btn_Material");
				Assert.Equal(eSubUI.SU_POPUP_INVENTORY, Scene.Sub);
				Assert.Equal("mat_iron_1", Scene.Find("Grid/Item_1/iconMaterial_").GetComponent<UISprite>().spriteName);
				Assert.NotNull(UIHost.FindActive("Grid/Item_3"));
				Assert.Null(UIHost.FindActive("Grid/Item_4"));

				Scene.Tap("Tab_Titanium");
				Scene.Tap("Grid/Item_2");
				Assert.Equal(eSubUI.SU_POPUP_INVENTORY_INFO, Scene.Sub);
				Assert.Equal("mat_titanium_2", Scene.Find("materialInfo_/iconMaterial_").GetComponent<UISprite>().spriteName);
				Scene.Tap("SU_POPUP_INVENTORY_INFO(Clone)/Btn_Back");
				Assert.Equal(eSubUI.SU_POPUP_INVENTORY, Scene.Sub);
				Scene.Tap("SU_POPUP_INVENTORY(Clone)/Btn_Back");
				Assert.Equal(eSubUI.SU_POPUP_CARGO, Scene.Sub);
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void CarInfo_BuildsAndClassesUpWithEnoughKitsOnly()
		{
			using (var scene = new Scene()) {
				scene.ToFreeLobby();
				var data = GameManager.Instance.UserData;

				// No kits: the Volt's class up is not offered...
				Scene.Tap("Btn_Garage", 1f);
				Scene.Tap("Car_1/Btn_CarInfo");
				Assert.Equal(eSubUI.SU_POPUP_CARGO_INFO, Scene.Sub);
				Assert.Equal("0/30", Scene.Text("PieceInfo/wwlPiecesCount_/labLabel_"));
				Assert.Null(UIHost.FindActive("SU_POPUP_CARGO_INFO(Clone)/Btn_ClassUp"));
				Assert.Null(UIHost.FindActive("SU_POPUP_CARGO_INFO(Clone)/Btn_NewCar"));

				// ...and one asked for anyway is refused by the server: the error box, the car unchanged.
				NetworkManager.Instance.CarUpgrade(1101, 0, 0, ePartsType.ClassUp, null);
				UIHost.Run(0.5f);
				Assert.Equal(eSubUI.SU_MSGBOX_OK, Scene.Sub);
				Assert.Equal(0, data.GetHaveCarTable(1101).UpgradeLV);
				Scene.Tap("SU_MSGBOX_OK(Clone)/Btn_Ok");
				Scene.Tap("SU_POPUP_CARGO_INFO(Clone)/Btn_Close");
				Scene.Tap("SU_POPUP_CARGO(Clone)/Btn_Close");

				// Three starter packages: the lobby builds the Flash from 20 kits, 40 are left.
				BuyPackages(1, 3);
				ThroughScenario("Flash");
				Scene.Tap("Btn_Garage", 1f);
				Scene.Tap("Car_2/Btn_CarInfo");
				Assert.Equal("40/30", Scene.Text("PieceInfo/wwlPiecesCount_/labLabel_"));
				Assert.Equal("38.0", Scene.Text("PieceInfo/Stat_TopSpeed/labValue_"));
				Scene.Tap("SU_POPUP_CARGO_INFO(Clone)/Btn_ClassUp");
				Assert.Equal(eSubUI.SU_EFFECT_CLASSUP, Scene.Sub);
				Assert.Equal(1, data.GetHaveCarTable(1102).UpgradeLV);
				Assert.Equal(10, data.GetInvenCount(5102));
				Assert.True(Scene.RunUntil(() => Scene.Sub == eSubUI.SU_POPUP_CARGO_INFO, 5f));
				Assert.Equal("icon_c-class", Scene.Find("PieceInfo/SetClass/iconClass_").GetComponent<UISprite>().spriteName);
				Assert.Equal("42.0", Scene.Text("PieceInfo/Stat_TopSpeed/labValue_"));
				Assert.Equal("10/60", Scene.Text("PieceInfo/wwlPiecesCount_/labLabel_"));
				Assert.Null(UIHost.FindActive("SU_POPUP_CARGO_INFO(Clone)/Btn_ClassUp"));
				Scene.Tap("SU_POPUP_CARGO_INFO(Clone)/Btn_Close");
				Scene.Tap("SU_POPUP_CARGO(Clone)/Btn_Close");

				// After the first scenario the lobby builds nothing by itself: the Zenith's kits
				// from the champion package wait for its Build.
				BuyPackages(3, 1);
				Assert.Equal(eSubUI.SU_NONE, Scene.Sub);
				Scene.Tap("Btn_Garage", 1f);
				Assert.Equal("Zenith", Scene.Text("Car_4/myCar_/labCarName_"));
				Scene.Tap("Car_4/Btn_CarInfo");
				Assert.Equal("60/60", Scene.Text("PieceInfo/wwlPiecesCount_/labLabel_"));
				Scene.Tap("SU_POPUP_CARGO_INFO(Clone)/Btn_NewCar");
				Assert.True(data.CheckHaveCar(1104));
				ThroughScenario("Zenith");
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void StepUp_AfterEveryMaterialSlotThePartRisesAndTheScreenShowsIt()
		{
			using (var scene = new Scene()) {
				scene.ToFreeLobby();
				var data = GameManager.Instance.UserData;

				// Gems for coins, coins for the first two coin packs (iron, rubber; carbon, plastic).
				Scene.Tap("Btn_Shop", 1f);
				Scene.Tap("Tab_Coin", 1f);
				Scene.Tap("Page_Coin/List/Scroll/Grid/ShopItem(Clone)[2]");
				Scene.Tap("SU_MSGBOX_BUYIT(Clone)/Btn_Yes");
				UIHost.Type(Scene.Find("SU_POPUP_SIGNATURE(Clone)/Input_Name"), "Racer");
				Scene.Tap("SU_POPUP_SIGNATURE(Clone)/Btn_OK");
				Scene.Tap("Tab_CoinPack", 1f);
				for (var i = 0; i < 2; ++i) {
					Scene.Tap("CoinPackItem(Clone)[" + i + "]/Btn_Buy");
					Scene.Tap("SU_POPUP_SHOP_COINPACK(Clone)/Btn_Buy");
				}
				Scene.Tap("SU_POPUP_SHOP_MAIN(Clone)/Btn_Close", 1f);

				Scene.Tap("Btn_Upgrade");
				Assert.True(Scene.RunUntil(() => Scene.Main == eMainUI.MU_UPGRADE, 5f));
				UIHost.Run(1f);
				Scene.Tap("UI/Item_Operation");
				Assert.Equal(eSubUI.SU_POPUP_UPGRADE_PARTS, Scene.Sub);
				Assert.Null(UIHost.FindActive("SU_POPUP_UPGRADE_PARTS(Clone)/Btn_StepUp"));
				for (var slot = 1; slot <= 3; ++slot) {
					Scene.Tap("Materials/Material_" + slot);
					Assert.Equal(eSubUI.SU_POPUP_UPGRADE_PARTS_INFO, Scene.Sub);
					if (slot == 1) {
						// A slot brings a quarter of the next step's 2.0 top speed.
						Assert.Equal("0.5)", Scene.Text("UpgradeState/Stat_TopSpeed/labCompareValue_"));
					}
					Scene.Tap("SU_POPUP_UPGRADE_PARTS_INFO(Clone)/Btn_Install");
					Assert.Equal(eSubUI.SU_POPUP_UPGRADE_PARTS, Scene.Sub);
				}
				Assert.Equal(new[] { 1, 1, 1, 0 }, data.SelectedCarTableData.operationStep);

				Scene.Tap("SU_POPUP_UPGRADE_PARTS(Clone)/Btn_StepUp");
				// The popup and the screen hide while the car shows its new part, then come back.
				Assert.True(Scene.RunUntil(() => UIHost.FindActive("SU_POPUP_UPGRADE_PARTS(Clone)/Btn_Close") != null, 5f));
				Assert.Equal("2", Scene.Text("PartsInfo/labStep_Start_"));
				Assert.Equal(2, data.SelectedCarTableData.operationLevel);
				Assert.Equal(new[] { 0, 0, 0, 0 }, data.SelectedCarTableData.operationStep);
				Assert.Equal("2", Scene.Text("MU_UPGRADE(Clone)/UI/Item_Operation/labStep_"));
				Assert.Equal("42.0", Scene.Text("MU_UPGRADE(Clone)/UI/UpgradeState/Stat_TopSpeed/labValue_"));
				Assert.Equal("42.0", Scene.Text("MU_UPGRADE(Clone)/UI/CarInfo/Stat_TopSpeed/labValue_"));
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void KitsNeeded_TheBodysValueToBuildTheNextClassUpsToRaiseNoneAtTheEnd()
		{
			DataTests.LoadData();
			FirstScene.Clear(Path.Combine(Path.GetTempPath(), "game-tests"));
			var data = new GameObject("UserData").AddComponent<Data>();
			data.FromJsonObject(JSONObject.Parse(@"{
				""inven"": [ { ""id"": 5102, ""count"": 20 }, { ""id"": 5103, ""count"": 39 }, { ""id"": 5105, ""count"": 99 } ],
				""car"": [ " + Car(1101, 0) + ", " + Car(1105, 1) + ", " + Car(1107, 2) + @" ]
			}"));

			bool max;
			Assert.Equal(20, data.GetNextPieceCount(data.GetCarTable(1102), out max)); // a new car: its body's kits
			Assert.False(max);
			Assert.Equal(30, data.GetNextPieceCount(data.GetCarTable(1101), out max)); // an owned one: its next class up
			Assert.Equal(60, data.GetNextPieceCount(data.GetCarTable(1105), out max));
			Assert.Equal(0, data.GetNextPieceCount(data.GetCarTable(1107), out max)); // at its end grade
			Assert.True(max);

			// The lobby builds the cars whose kits are all there: not one a kit short, nor an owned one.
			data.InitCargoList();
			Assert.Equal(new[] { 1102 }, data.fullKitList_.ConvertAll(c => c.CarJointID).ToArray());
		}

		static string Car(int joint, int upgradeLv)
		{
			return "{ \"jointid\": " + joint + ", \"operation_lv\": 101, \"operation_step\": [0,0,0,0], \"control_lv\": 201, \"control_step\": [0,0,0,0], "
				+ "\"tire_lv\": 301, \"tire_step\": [0,0,0,0], \"upgrade_lv\": " + upgradeLv + ", \"decal_slot\": 0, \"decal_buy\": [1,0,0,0,0] }";
		}
	}
}
