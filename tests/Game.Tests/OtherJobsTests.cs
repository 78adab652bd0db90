/*
 * Runs the lobby's side features from a free lobby: missions, coupons, the nickname, account
 * binding, the free-watch menu, achievements, pause notifications and the car capture editor tool.
 * Helpers build a coupon code with a valid check part, enter a code through the option popup, and
 * take one free standard gacha draw, which several tests use to move mission counts and the
 * free-draw timer. Results are read from labels, from user data and from the records kept by the
 * FB, Advertisement, PlayGamesPlatform and GCM classes.
 */
using System;
using System.Linq;
using System.Text;
using Facebook;
using GooglePlayGames;
using Revolt3;
using UISystem;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The lobby's other jobs: daily and event missions, the option popup's coupon, name and
	/// account bind, the free-watch menu, achievements, notifications on pause and the editor tool.
	/// </summary>
	public class OtherJobsTests
	{
		// A coupon code as the client checks it: the name, '-', the CRC-32 of the name in hex.
		static string Coupon(string name)
		{
			// The hash's four bytes become eight lowercase hex digits, so a code is the name plus
			// nine characters.
			return name + "-" + string.Concat(new Crc32().ComputeHash(Encoding.UTF8.GetBytes(name)).Select(b => b.ToString("x2")));
		}

		static void UseCoupon(string code)
		{
			Scene.Tap("Btn_Coupon");
			UIHost.Type(Scene.Find("Input_Coupon"), code);
			Scene.Tap("Btn_Save", 1f);
		}

		static void FreeDraw()
		{
			// Takes one free standard draw, closes its result and leaves the gacha, so the lobby
			// is on top again.
			Scene.Tap("Btn_Gacha");
			Scene.Tap("Standard/Btn_Buy1");
			Scene.Tap("SU_POPUP_EXCLUSIVE_ITEMS_RESULT(Clone)/Btn_OK");
			Scene.Tap("Btn_Back");
		}

		[Fact]
		public void Missions_EventTabListsTheEventMissionsWithTheirProgress()
		{
			using (var scene = new Scene()) {
				scene.ToFreeLobby();
				FreeDraw();
				Scene.Tap("Btn_Mission");
				Scene.Tap("Tab_Event");
				// The event missions sit at grid indices 0 and 2, and after one FreeDraw the draw
				// mission stands at 1 of its 2.
				Assert.Equal("Event: finish 5 races", Scene.Text("Page_Event/Grid/Item(Clone)[0]/labDesc_"));
				Assert.Equal("Event: draw 2 exclusive items", Scene.Text("Page_Event/Grid/Item(Clone)[2]/labDesc_"));
				Assert.Equal("1/2", Scene.Text("Page_Event/Grid/Item(Clone)[2]/labCount_"));
				// Items on the daily page are not active while the event tab is shown.
				Assert.Null(UIHost.FindActive("Page_Daily/Grid/Item(Clone)[0]"));
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void Missions_EventCountOutlivesTheDailyResetAndGrantsOnce()
		{
			using (var scene = new Scene()) {
				scene.ToFreeLobby();
				var data = GameManager.Instance.UserData;
				var coins = new System.Collections.Generic.List<int>();
				// Starting from 11,000 coins, day 1 adds 5,000 (16,000), day 2 adds 5,000 and
				// 10,000 (31,000), and day 3 adds 5,000 (36,000).
				for (var day = 0; day < 3; day++) {
					// The first pass keeps the current date; each later pass moves the device
					// clock on by one day, past the daily reset.
					EngineHost.DeviceStart = EngineHost.DeviceStart.AddDays(day == 0 ? 0 : 1);
					FreeDraw(); // each day's free draw
					coins.Add(data.Coin);
				}
				// The daily draw mission's 5,000 each day, the event one's 10,000 on its second draw only.
				Assert.Equal(new[] { 16000, 31000, 36000 }, coins);
				Scene.Tap("Btn_Mission");
				var daily = UISystem.DailyMission.MissionInfo.List.Single(m => m.desc == "Draw an exclusive item");
				var ev = UISystem.DailyMission.MissionInfo.List.Single(m => m.desc == "Event: draw 2 exclusive items");
				// The daily mission starts over at one draw of one, while the event mission kept
				// its count across both resets and reached 2 of 2.
				Assert.Equal((1, 1, true), (daily.count, daily.goal, daily.clear));
				Assert.Equal((2, 2, true), (ev.count, ev.goal, ev.clear));
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void Coupon_GrantsAGoodCodeAndShowsItsSuccessBox()
		{
			using (var scene = new Scene()) {
				scene.ToFreeLobby();
				Scene.Tap("Btn_Option");
				// WELCOME with its check part grants 100 gems (100 to 200) and 10,000 coins
				// (11,000 to 21,000), and closes the coupon popup.
				UseCoupon(Coupon("WELCOME"));
				Assert.Equal(eSubUI.SU_MSGBOX_OK, Scene.Sub);
				Assert.Equal("coupon input success", Scene.Text("SU_MSGBOX_OK(Clone)/labMsg_"));
				Assert.Null(UIManager.Instance.FindSubUI(eSubUI.SU_POPUP_COUPON));
				Assert.Equal(200, GameManager.Instance.UserData.Gem);
				Assert.Equal("21,000", Scene.Text("TopBar/labCoin_"));
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void Coupon_RefusesABadCheckPartAtOnceAndAGoodCodeUsedTwiceOnTheServer()
		{
			using (var scene = new Scene()) {
				scene.ToFreeLobby();
				Scene.Tap("Btn_Option");
				var data = GameManager.Instance.UserData;

				// A wrong check part, a missing check part and one extra character are all refused
				// by the client, so gems stay at 100.
				foreach (var bad in new[] { "WELCOME-12345678", "WELCOME", Coupon("WELCOME") + "0" }) {
					UseCoupon(bad);
					Assert.Equal("invalid coupon code", Scene.Text("SU_MSGBOX_OK(Clone)/labMsg_"));
					Scene.Tap("SU_MSGBOX_OK(Clone)/Btn_Ok");
					Scene.Tap("SU_POPUP_COUPON(Clone)/Btn_Close");
				}
				Assert.Equal(100, data.Gem);

				UseCoupon(Coupon("NOSUCH")); // the check part matches: the server refuses it
				Assert.Equal("ERR_INVALID_COUPON", Scene.Text("SU_MSGBOX_OK(Clone)/labTitle_"));
				Scene.Tap("SU_MSGBOX_OK(Clone)/Btn_Ok");
				Scene.Tap("SU_POPUP_COUPON(Clone)/Btn_Close");

				var code = Coupon("WELCOME");
				UseCoupon(code.ToUpperInvariant()); // the check part's case does not matter
				Assert.Equal("coupon input success", Scene.Text("SU_MSGBOX_OK(Clone)/labMsg_"));
				Scene.Tap("SU_MSGBOX_OK(Clone)/Btn_Ok");
				// The same code a second time passes the client's check, but the server reports it
				// as used, and gems stay at 200.
				UseCoupon(code);
				Assert.Equal("ERR_USED_COUPON", Scene.Text("SU_MSGBOX_OK(Clone)/labTitle_"));
				Assert.Equal(200, data.Gem);
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void NameSetting_SavesTheNameOnTheServerAndTheLobbyShareUsesIt()
		{
			using (var scene = new Scene()) {
				scene.ToFreeLobby();
				Scene.Tap("Btn_Option");
				Scene.Tap("Btn_NameSetting");
				Assert.Null(UIHost.FindActive("Btn_Save")); // an empty name cannot be saved
				UIHost.Type(Scene.Find("Input_Name"), "Speedy");
				Scene.Tap("Btn_Save", 1f);
				Assert.Equal(eSubUI.SU_POPUP_OPTION, Scene.Sub);
				Assert.Equal("Speedy", GameManager.Instance.UserData.Nickname);

				// The server's saved file holds the new nickname.
				Assert.Contains("\"Nickname\":\"Speedy\"", System.IO.File.ReadAllText(System.IO.Path.Combine(scene.Dir, "GameServer.json")));
				Scene.Tap("SU_POPUP_OPTION(Clone)/Btn_Close");
				Scene.Tap("Btn_Share");
				// The lobby share posts through FB, and its body carries the name.
				Assert.Contains("Speedy", FB.Uploads.Last().Body);
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void AccountBind_BindsTheGuestAndOpensMyInfo()
		{
			using (var scene = new Scene()) {
				scene.ToFreeLobby();
				Scene.Tap("Btn_Option");
				Scene.Tap("Btn_Bind");
				Assert.Equal("Racer", Scene.Text("Input_Name/label"));
				UIHost.Type(Scene.Find("Input_Email"), "speedy@example.com");
				UIHost.Type(Scene.Find("Input_Password"), "secret2");
				Scene.Tap("Btn_Yes", 1f);
				// A good bind goes straight to My Info with the option popup closed, and the
				// network pid becomes Constants.wegoi.
				Assert.Equal(eSubUI.SU_POPUP_MYINFO, Scene.Sub);
				Assert.Null(UIManager.Instance.FindSubUI(eSubUI.SU_POPUP_OPTION));
				Assert.Equal(Constants.wegoi, NetworkManager.Instance.pid);

				Scene.Tap("SU_POPUP_MYINFO(Clone)/Btn_Close");
				Scene.Tap("Btn_Option");
				Scene.Tap("Btn_Bind");
				UIHost.Type(Scene.Find("Input_Email"), "other@example.com");
				UIHost.Type(Scene.Find("Input_Password"), "secret3");
				// A second bind on an account that is already bound is refused with a message.
				Scene.Tap("Btn_Yes", 1f);
				Assert.Equal("This account is already linked.", Scene.Text("SU_MSGBOX_OK(Clone)/labMsg_"));
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void FreeWatch_MenuOpensClosesAndEachButtonShowsAnAd()
		{
			using (var scene = new Scene()) {
				scene.ToFreeLobby();
				// The menu's buttons are hidden until the menu is opened.
				Assert.Null(UIHost.FindActive("Btn_FreeVideo"));
				Scene.Tap("Btn_FreeWatchMenu", 1f);
				var shown = Advertisement.Shown.Count;
				Scene.Tap("FreeWatch/Menu/Btn_FreeVideo");
				Scene.Tap("FreeWatch/Menu/Btn_SpecialOffer");
				// Each of the two buttons adds one shown ad.
				Assert.Equal(shown + 2, Advertisement.Shown.Count);
				// A second tap on the menu button closes the menu again.
				Scene.Tap("Btn_FreeWatchMenu", 1f);
				Assert.Null(UIHost.FindActive("Btn_FreeVideo"));
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void Achievements_ANewCarReportsTheCarCountReached()
		{
			using (var scene = new Scene()) {
				scene.ToFreeLobby();
				var progress = PlayGamesPlatform.Instance.Record.Progress;
				NetworkManager.Instance.SendEventCoupon(Coupon("GARAGE"), (r, j) => { }); // kits for two cars
				UIHost.Run(0.5f);
				// With the starter and car 102 the player owns two cars, and no car-count
				// achievement has been reported yet.
				NetworkManager.Instance.GetNewCar(102, null);
				UIHost.Run(0.5f);
				Assert.Empty(progress);

				Assert.True(LobbyManager.Instance.GetNewCar()); // the lobby's gift car: the third
				UIHost.Run(0.5f);
				Assert.Equal(eSubUI.SU_SCENARIO_NEWCAR, Scene.Sub);
				// Only the three-car achievement is reported, and it is reported as complete at
				// 100.
				Assert.Equal(new[] { "achievement_car_3" }, progress.Keys);
				Assert.Equal(100.0, progress["achievement_car_3"]);
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void Achievements_ALevelUpInTheRaceResultsReportsTheLevelReached()
		{
			using (var scene = new Scene()) {
				scene.ToFreeLobby();
				Scene.SetOnServer(Scene.ServerPlayer(), "Level", 4);
				Scene.SetOnServer(Scene.ServerPlayer(), "Exp", 249); // 1 short of level 5
				GameManager.Instance.IsAutoRace = true;
				Scene.StartCampaignRace(1, 1);
				// The lottery's free pick, then on to the level rewards.
				Assert.True(Scene.RunUntil(() => UIHost.FindActive("Card_2/Btn_Card2")?.GetComponent<MyUIButton>().enabled == true, 90f));
				Scene.Tap("Card_2/Btn_Card2");
				Assert.True(Scene.RunUntil(() => UIHost.FindActive("SU_RACE_RESULT_POTENTIAL_REWARDS2(Clone)/Btn_Continue") != null, 3f));
				Scene.Tap("SU_RACE_RESULT_POTENTIAL_REWARDS2(Clone)/Btn_Continue");
				// Any exp from the race covers the one that is missing, so the result reaches
				// level 5 and reports only achievement_level_5.
				Assert.True(Scene.RunUntil(() => Scene.Sub == eSubUI.SU_EFFECT_LEVELUP, 5f));
				Assert.Equal(5, GameManager.Instance.UserData.Level);
				Assert.Equal(new[] { "achievement_level_5" }, PlayGamesPlatform.Instance.Record.Progress.Keys);
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void Pause_SchedulesTheFreeGachaAndBatteryNotificationsAndResumeCancelsThem()
		{
			using (var scene = new Scene()) {
				scene.ToFreeLobby();
				FreeDraw();
				// Pausing after a free draw schedules only notification 2, the free draw's.
				EngineHost.SendApplicationPause(true);
				Assert.Equal(new[] { 2 }, GCM.Scheduled.Select(n => n.Id));
				Assert.Equal("Free Draw Ready", GCM.Scheduled[0].Title);
				EngineHost.SendApplicationPause(false);
				Assert.Empty(GCM.Scheduled);

				Scene.StartCampaignRace(1, 1); // a battery spent
				EngineHost.SendApplicationPause(true);
				Assert.Equal(new[] { 1, 2 }, GCM.Scheduled.Select(n => n.Id).OrderBy(i => i));
				// The battery notification, id 1, comes with a delay between 60 and 660.
				Assert.InRange(GCM.Scheduled.Single(n => n.Id == 1).Delay, 60, 660);
				// Resuming cancels every scheduled notification.
				EngineHost.SendApplicationPause(false);
				Assert.Empty(GCM.Scheduled);
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void Pause_SchedulesNothingWithNotificationsOffInTheOptions()
		{
			using (var scene = new Scene()) {
				scene.ToFreeLobby();
				FreeDraw();
				Scene.Tap("Btn_Option");
				// With Notify off, pausing schedules nothing; turning it back on enables
				// notifications again.
				Scene.Tap("Page_Option/Toggle_Notify");
				EngineHost.SendApplicationPause(true);
				Assert.Empty(GCM.Scheduled);
				EngineHost.SendApplicationPause(false);
				Scene.Tap("Page_Option/Toggle_Notify");
				Assert.True(GCM.GetNotificationsEnabled());
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void EditorTool_LoadsAllCarsCyclesThemAndChangesTheLabelFonts()
		{
			using (var scene = new Scene()) {
				scene.ToFreeLobby();
				var data = GameManager.Instance.UserData;
				// The tool is added to a new GameObject and driven by calling its methods
				// directly.
				var tool = new GameObject("CarCaptureTool").AddComponent<CarCaptureTool>();

				tool.SetAllCar();
				// SetAllCar fills the car list with one entry per car body table row.
				Assert.Equal(MyData.Data.DataManager.GetRV3_CarBodyTables().Length, data.CarTableDataList.Count);

				tool.CaptureAll(); // each car in turn on the lobby's car, then the first one selected and shown again
				var cars = data.CarTableDataList;
				var shown = new System.Collections.Generic.List<string> { Revolt3.UI.UIMainCar.Ins.MyCar.name };
				// The main car is sampled every 0.1 s for 10 s, and a name is recorded only when
				// it changes, so each car appears once, in order.
				for (var t = 0f; t < 10f; t += 0.1f) {
					UIHost.Run(0.1f);
					if (Revolt3.UI.UIMainCar.Ins.MyCar.name != shown.Last()) {
						shown.Add(Revolt3.UI.UIMainCar.Ins.MyCar.name);
					}
				}
				// Expected is every car's prefab in list order, then the first one again, which
				// stays selected.
				Assert.Equal(cars.Select(c => c.DecalGroupTable.Prefab).Append(cars[0].DecalGroupTable.Prefab), shown);
				Assert.Equal(cars[0].CarJointID, data.SelectedMyCarJoint);

				var label = Scene.Find("CarInfo/labName_").GetComponent<UILabel>();
				var other = Scene.Find("TopBar/labCoin_").GetComponent<UILabel>();
				// Another label is given a different font first, to show that ChangeFont changes
				// only the label it lists.
				other.trueTypeFont = Resources.Load<Font>("Italic");
				Assert.Contains("label UI/CarInfo/labName_: \"" + label.text + "\" (font Bold)", Program.Execute("tool ChangeFont Bold"));
				Assert.Same(tool.changeFont_, label.trueTypeFont);
				Assert.Equal("Italic", other.trueTypeFont.name);

				// The searches, including an empty one, only have to run without raising
				// exceptions.
				foreach (var search in new[] { "", "bar_menu_lighton", "10045" }) {
					tool.search = search;
					tool.SearchSprite();
					tool.SearchAtlas();
					tool.SearchLabel();
				}
				Assert.Empty(EngineHost.Exceptions);
			}
		}
	}
}
