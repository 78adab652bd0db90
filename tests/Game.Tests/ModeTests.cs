/*
 * Drives the lobby's mode select through a Scene, tapping named UI paths and reading labels,
 * sub-UI ids and the client's user data to check each mode's screens and the rules behind them.
 * Each test builds its own Scene in a using block and reaches the lobby first. Most tests then
 * raise the level with RaiseLevel before tapping Btn_ModeSelect, since a mode stays locked below
 * its open level. Timer labels are read back as seconds by Seconds and compared with the device
 * clock through DateClass.Now. Most tests end by asserting that EngineHost collected no exceptions
 * during the run.
 */
using System;
using MyData.Data;
using Revolt3;
using Revolt3.Car;
using Revolt3.Mode;
using UISystem;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The modes from the lobby's mode select: its cards, the campaign's chapter pages, limit, WGP,
	/// IGP and the ranking; and the rules they rest on (the exp that opens them, timers' ends, the
	/// limit group lock, the place of no rank, one info request at a time).
	/// </summary>
	public class ModeTests
	{
		/// <summary>
		/// Reads a timer's three labels as whole numbers and sums them as hours, minutes and
		/// seconds, so labels 01, 02 and 03 give 3600 + 120 + 3 = 3723. A label that is not a plain
		/// number makes int.Parse throw and the test fail.
		/// </summary>
		static int Seconds(string timer)
		{
			return int.Parse(Scene.Text(timer + "/Label_H")) * 3600 + int.Parse(Scene.Text(timer + "/Label_M")) * 60 + int.Parse(Scene.Text(timer + "/Label_S"));
		}

		/// <summary>The level a mode opens at, on the server and in the client's copy.</summary>
		static void RaiseLevel(int level)
		{
			// Writes the same value to the server player's Level and to the client's MyInfo.level,
			// so a test that goes straight on to the mode select, with no fresh login, finds both
			// at the new level.
			Scene.SetOnServer(Scene.ServerPlayer(), "Level", level);
			GameManager.Instance.UserData.MyInfo.level = level;
		}

		[Fact]
		public void ModeSelect_LocksModesBelowTheirLevelAndShowsTheMultiplayerTimer()
		{
			using (var scene = new Scene()) {
				// A fresh lobby player is below the open levels of Limit and WGP, so their cards
				// show an open condition instead of opening.
				scene.ToLobby();
				Scene.Tap("Btn_ModeSelect");
				Assert.Equal(eSubUI.SU_POPUP_SELECT_MODE, Scene.Sub);
				Assert.Equal("Chapter 1 - Stage 0", Scene.Text("Card_Campaign/labChapterStage_"));
				Assert.Equal("Opens at level 3", Scene.Text("Card_Limit/openCondition"));
				Assert.Equal("Opens at level 5", Scene.Text("Card_WGP/openCondition"));
				// The multiplayer card's timer is split into three two-digit cells, read here in
				// order.
				Assert.Equal("03", Scene.Text("Card_Multiplay/Timer/time_[0]/labBig_"));
				Assert.Equal("13", Scene.Text("Card_Multiplay/Timer/time_[1]/labBig_"));
				Assert.Equal("45", Scene.Text("Card_Multiplay/Timer/time_[2]/labBig_"));

				// Tapping a locked card gives an OK message box rather than the mode's popup.
				Scene.Tap("Card_Limit");
				Assert.Equal(eSubUI.SU_MSGBOX_OK, Scene.Sub);
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void ChapterSelect_PagesToTheClosedPageAndAClearedStageGivesItsMessage()
		{
			using (var scene = new Scene()) {
				scene.ToLobby();
				GameManager.Instance.UserData.MyInfo.progressStage = 1; // as the win of stage 1-1 leaves it
				Scene.Tap("Btn_ModeSelect");
				Scene.Tap("Card_Campaign", 1f);
				// With progressStage at 1, the first chapter counts one of its ten stages as done.
				Assert.Equal("1/10", Scene.Text("Chapter_1/Open/label_ProgressCount_"));

				// Chapter 3 is the last: the page past it is closed.
				Scene.Tap("Btn_Right");
				Scene.Tap("Btn_Right");
				Assert.NotNull(UIHost.FindActive("Chapter_1/Close"));
				Assert.Null(UIHost.FindActive("Chapter_1/Open"));
				// Paging back twice returns to chapter 1's open page, so the stage tap below lands
				// on its stage list.
				Scene.Tap("Btn_Left");
				Scene.Tap("Btn_Left");
				Assert.Equal("1", Scene.Text("Chapter_1/Open/label_ChapterID_"));

				// Stage 1 counts as cleared by the progress set above, so it answers with the
				// cleared message rather than a race.
				Scene.Tap("Chapter_1/Open/Stage_1");
				Assert.Equal(eSubUI.SU_MSGBOX_OK, Scene.Sub);
				Assert.Equal("You have already cleared this stage.", Scene.Text("SU_MSGBOX_OK(Clone)/labMsg_"));
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void Limit_GridRetriesAndRaceStart()
		{
			using (var scene = new Scene()) {
				scene.ToLobby();
				// Level 3 matches the open level shown on the Limit card in the mode select test.
				RaiseLevel(3);
				Scene.Tap("Btn_ModeSelect");
				Scene.Tap("Card_Limit", 1f);
				Scene.Tap("Item(Clone)[0]");
				Assert.Equal(eSubUI.SU_POPUP_LIMIT_STAGE_SELECT, Scene.Sub);
				// None of the group's seven stages is cleared for a new player.
				Assert.Equal("0 / 7", Scene.Text("Label_ClearCount"));
				Assert.NotNull(UIHost.FindActive("Stages/Stage_1/NotClear"));

				Scene.Tap("Stages/Stage_1");
				Assert.Equal(eSubUI.SU_POPUP_LIMIT_MAIN, Scene.Sub);
				Assert.NotNull(UIHost.FindActive("Info/Count_1")); // VIP 0: one play a day
				Assert.Null(UIHost.FindActive("Info/Count_2"));

				// Starting moves the main UI to the race transition and leaves the battery count
				// at 4.
				Scene.Tap("SU_POPUP_LIMIT_MAIN(Clone)/Btn_RaceStart");
				Assert.Equal(eMainUI.MU_LOBBY_TO_RACE, Scene.Main);
				Assert.Equal(4, GameManager.Instance.UserData.MyInfo.battery[eTicketType.Battery].Count);
				// A limit race start adds nothing to the campaign clear play count asked here.
				Assert.Equal(0, GameManager.Instance.UserData.GetCampaignClearPlayCount(10101));
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void Wgp_ClassesByOwnedCarsNoRankAsDashTimersAndRaceStart()
		{
			using (var scene = new Scene()) {
				scene.ToLobby();
				// Level 5 matches the open level shown on the WGP card.
				RaiseLevel(5);
				Scene.Tap("Btn_ModeSelect");
				Scene.Tap("Card_WGP", 1f);
				Assert.Equal(eSubUI.SU_POPUP_SELECT_WGP_RANK, Scene.Sub);
				// The class buttons follow the classes of the owned cars: with only the starter
				// car, only D is enabled.
				Assert.True(Scene.Find("Rank_D").GetComponent<BoxCollider>().enabled);
				Assert.False(Scene.Find("Rank_C").GetComponent<BoxCollider>().enabled); // no class C car
				Assert.False(Scene.Find("Rank_B").GetComponent<BoxCollider>().enabled);

				Scene.Tap("Rank_D");
				Assert.Equal(eSubUI.SU_POPUP_MODE_WGP, Scene.Sub);
				Assert.Equal("1. Town Alley Sprint", Scene.Text("SU_POPUP_MODE_WGP(Clone)/labValueNo_"));
				// No race yet: the server's place of none is -1, shown as "-".
				Assert.Equal(-1, GPMgr.Instance.WGPInfo_.TodayPos);
				Assert.Equal("-", Scene.Text("SU_POPUP_MODE_WGP(Clone)/todayInfo_/labValueTodayPos_"));
				Assert.Equal("-", Scene.Text("SU_POPUP_MODE_WGP(Clone)/seasonInfo_/labValueSeasonPos_"));
				// Today's timer counts to the day's end, however long the app has run.
				Assert.InRange(Seconds("SU_POPUP_MODE_WGP(Clone)/EndTimer/Today") - (86400 - DateClass.Now.TimeOfDay.TotalSeconds), -2, 1);

				Scene.Tap("SU_POPUP_MODE_WGP(Clone)/Btn_RaceStart");
				Assert.Equal(eMainUI.MU_LOBBY_TO_RACE, Scene.Main);
				// The WGP start is checked on the ticket count, not the battery.
				Assert.Equal(4, GameManager.Instance.UserData.MyInfo.battery[eTicketType.Ticket].Count);
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void Igp_OpensFromTheModeSelectWithTheServersInfoAndStarts()
		{
			using (var scene = new Scene()) {
				scene.ToLobby();
				RaiseLevel(5);
				Scene.Tap("Btn_ModeSelect");
				Scene.Tap("Btn_IGP", 1f);
				Assert.Equal(eSubUI.SU_POPUP_MODE_IGP, Scene.Sub);
				var igp = GPMgr.Instance.IGPInfo_;
				// The track number comes from the server's IGP info, and the labels must echo it
				// and the lap count as they are.
				Assert.InRange(igp.TrackNum, 1, 9);
				Assert.Equal(igp.TrackNum.ToString(), Scene.Text("SU_POPUP_MODE_IGP(Clone)/labValueNo_"));
				Assert.Equal(igp.Lap.ToString(), Scene.Text("SU_POPUP_MODE_IGP(Clone)/TrackInfo/Info/labLaps_"));
				// The minimap texture must be loaded for the given track.
				Assert.True(Scene.Find("SU_POPUP_MODE_IGP(Clone)/TrackInfo/Info/texMinimap_").GetComponent<UITexture>().mainTexture != null);
				Assert.Equal("-", Scene.Text("SU_POPUP_MODE_IGP(Clone)/todayInfo_/labValueTodayPos_"));
				// Uses the same end-of-day rule as WGP: at 21:00 the timer should read 86400 -
				// 75600 = 10800 seconds, within two seconds early or one late.
				Assert.InRange(Seconds("SU_POPUP_MODE_IGP(Clone)/EndTimer/Today") - (86400 - DateClass.Now.TimeOfDay.TotalSeconds), -2, 1);

				Scene.Tap("SU_POPUP_MODE_IGP(Clone)/Btn_RaceStart");
				Assert.Equal(eMainUI.MU_LOBBY_TO_RACE, Scene.Main);
				Assert.Equal(4, GameManager.Instance.UserData.MyInfo.battery[eTicketType.Ticket].Count);
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void Ranking_TodayShowsLapTimesTopShowsTheTop100AndTheOwnRowIsMarked()
		{
			using (var scene = new Scene()) {
				scene.ToLobby();
				RaiseLevel(5);
				Scene.Tap("Btn_ModeSelect");
				Scene.Tap("Card_WGP", 1f);
				Scene.Tap("Rank_D");
				// A class D lap of 44.732 s, sent as the race's end sends it.
				var wgp = GPMgr.Instance.WGPInfo_;
				var ended = false;
				// The end request is sent from the start's callback, so it goes out only after the
				// start has answered, and ended turns true only when the end returns Success.
				NetworkManager.Instance.SendWGPRaceStart(wgp.Id, wgp.SecurityKey, (err, json) =>
					NetworkManager.Instance.SendWGPRaceEnd(wgp.Id, 1000f, 44732, wgp.SecurityKey, (err2, json2) => ended = err2 == NetworkManager.HttpResult.Success));
				// The assertion fails if the end has not succeeded within the 2 seconds given.
				Assert.True(Scene.RunUntil(() => ended, 2f));

				Scene.Tap("SU_POPUP_MODE_WGP(Clone)/Btn_Leaderboard", 2f);
				Assert.Equal(eSubUI.SU_POPUP_RANKING, Scene.Sub);
				Assert.Equal("TODAY RANKING", Scene.Text("Top/Label_LearderboardTitle"));
				Assert.Equal("1", Scene.Text("Slot01/labRank_"));
				// A lap of 44732 ms shows as minutes, seconds and hundredths: 00:44.73.
				Assert.Equal("00:44.73", Scene.Text("Slot01/labPoint_"));
				// Me marks the player's own row, both on the today list and on the top 100 list.
				Assert.NotNull(UIHost.FindActive("Slot01/Me"));

				Scene.Tap("Btn_Top100", 1f);
				Assert.Equal("TOP 100 RANKING", Scene.Text("Top/Label_LearderboardTitle"));
				Assert.Equal("10", Scene.Text("Slot01/labPoint_")); // season points
				Assert.NotNull(UIHost.FindActive("Slot01/Me"));
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void ChapterOneFirstClears_OpenLimitAtStageFiveAndWgpAtStageTen()
		{
			// Loads the tables alone; no scene or UI is needed for this check.
			DataTests.LoadData();
			int exp = 0, limitAt = 0, wgpAt = 0;
			for (int stage = 1; stage <= 10; ++stage) {
				// Adds up the first-clear exp of chapter 1's stages in stage order.
				exp += DataManager.GetRV3_CampaignModeTable(Values.MakeCampaignModeIndex(1, stage)).ClearRewardExp;
				// A level's TotalEXP is the exp that reaches the level after it.
				if (limitAt == 0 && exp >= DataManager.GetRV3_UserLevelUpTable(DataManager.GetRV3_ModeTable((int)eGameMode.LIMIT).ModeOpenLevel - 1).TotalEXP) limitAt = stage;
				if (wgpAt == 0 && exp >= DataManager.GetRV3_UserLevelUpTable(DataManager.GetRV3_ModeTable((int)eGameMode.WGP).ModeOpenLevel - 1).TotalEXP) wgpAt = stage;
			}
			// Limit opens at level 3, so the sum is compared with level 2's TotalEXP and must
			// first reach it at stage 5; for WGP, at level 5, it is compared with level 4's
			// TotalEXP and must first reach it at stage 10.
			Assert.Equal(5, limitAt);
			Assert.Equal(10, wgpAt);
		}

		[Fact]
		public void LimitTimer_EndsAtMidnightAndStartsTheNextDay()
		{
			using (var scene = new Scene()) {
				scene.ToLobby();
				RaiseLevel(3);
				// Ten seconds before midnight, with the app running for longer than that.
				EngineHost.DeviceStart = new DateTime(2030, 1, 7, 23, 59, 50).AddSeconds(-Time.realtimeSinceStartup);
				Scene.Tap("Btn_ModeSelect");
				// Allows 8 to 10 seconds for the time taken before the label is read.
				Assert.InRange(Seconds("Card_Limit/timer_"), 8, 10);
				// Twelve seconds carry the clock past midnight.
				UIHost.Run(12f);
				// The next day's timer restarts close to a full day: about two seconds past
				// midnight leaves 86398, inside the range 86396 to 86399.
				Assert.InRange(Seconds("Card_Limit/timer_"), 86400 - 4, 86400 - 1);
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void LimitGroups_OpenByAnyOwnedCarAndTheStageTakesOnlyTheirCars()
		{
			using (var scene = new Scene()) {
				scene.ToLobby();
				RaiseLevel(3);
				Scene.Tap("Btn_ModeSelect");
				Scene.Tap("Card_Limit", 1f);
				Assert.Null(UIHost.FindActive("Item(Clone)[0]/Lock")); // the starter car's group
				Assert.True(Scene.Find("Item(Clone)[0]/Tex_Icon").GetComponent<UITexture>().mainTexture != null);
				// Group 2 is locked because no owned car belongs to it.
				Assert.NotNull(UIHost.FindActive("Item(Clone)[2]/Lock"));
				Scene.Tap("Item(Clone)[2]");
				Assert.Equal(eSubUI.SU_POPUP_LIMIT_GROUP_CAR, Scene.Sub);
				// The group popup lists its cars, and the one in the third slot is read by name.
				Assert.Equal("Mammoth", Scene.Text("Cars4/Car_3/Label_CarName"));
				Scene.Tap("SU_POPUP_LIMIT_GROUP_CAR(Clone)/Btn_Close");
				Scene.Tap("SU_POPUP_LIMIT_RACE_SELECT(Clone)/Btn_Close");

				// A car in the group's third slot opens it; the selected starter car may not enter.
				var data = GameManager.Instance.UserData;
				// Adding the car to the client's car list is enough for the limit screen to unlock
				// the group when it opens again; no server call is made.
				data.CarTableDataList.Add(new CarTableData(0, DataManager.GetRV3_CarJointTable(1110)));
				Scene.Tap("Card_Limit", 1f);
				Assert.Null(UIHost.FindActive("Item(Clone)[2]/Lock"));
				Scene.Tap("Item(Clone)[2]");
				Scene.Tap("Stages/Stage_1");
				// The race is refused because the selected starter car is outside the group, and
				// OK leads to the cargo popup while the main UI stays in the lobby.
				Scene.Tap("SU_POPUP_LIMIT_MAIN(Clone)/Btn_RaceStart");
				Assert.Equal("Car Not Allowed", Scene.Text("SU_MSGBOX_OK(Clone)/labTitle_"));
				Scene.Tap("SU_MSGBOX_OK(Clone)/Btn_Ok");
				Assert.Equal(eSubUI.SU_POPUP_CARGO_MODE, Scene.Sub);
				Assert.Equal(eMainUI.MU_LOBBY, Scene.Main);
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void IgpInfo_IsAskedOnceWhileItsRequestFails()
		{
			using (var scene = new Scene()) {
				scene.ToLobby();
				// With the server stopped, the IGP info request fails.
				FirstScene.Server.Stop();
				Scene.Tap("Btn_ModeSelect");
				Scene.Tap("Btn_IGP", 2f);
				// After two seconds there is still only one OK box, so the failing request was not
				// sent again in that time.
				Assert.Single(UnityEngine.Object.FindObjectsOfType<uMsgBox_Ok>());
			}
		}
	}
}
