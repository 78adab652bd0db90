using MyData.Data;
using Revolt3;
using Revolt3.Car;
using Revolt3.Mode;
using Revolt3.User;
using UISystem;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The race's ends through the start's own scene: a won stage's result screens to the lobby, the
	/// lottery, the replay's end, driving by hand, the grand prix result; and the server's clear
	/// answer each result path rests on.
	/// </summary>
	public class RaceResultTests
	{
		static void WinCampaignRace(int chapter, int stage)
		{
			GameManager.Instance.IsAutoRace = true;
			Scene.StartCampaignRace(chapter, stage);
			Assert.True(Scene.RunUntil(() => Scene.Sub == eSubUI.SU_RACE_RESULT_SUCCESS_FAILED, 90f));
		}

		// The lottery's cards after their preview, face down and tappable.
		static void ToLottery()
		{
			Assert.True(Scene.RunUntil(() => UIHost.FindActive("Card_1/Btn_Card1")?.GetComponent<MyUIButton>().enabled == true, 15f));
			Assert.Equal(eSubUI.SU_RACE_RESULT_POTENTIAL_REWARDS2, Scene.Sub);
		}

		[Fact]
		public void WonStage_GoesThroughItsResultsToTheLobby()
		{
			using (var scene = new Scene()) {
				scene.ToLobby();
				Scene.SetOnServer(Scene.ServerPlayer(), "Exp", 90); // this clear's exp raises the level
				var stage = DataManager.GetRV3_CampaignModeTable(1001);
				WinCampaignRace(1, 1);
				Scene.Find("SU_RACE_RESULT_SUCCESS_FAILED(Clone)/Success");
				Assert.Null(UIHost.FindActive("SU_RACE_RESULT_SUCCESS_FAILED(Clone)/Failed"));

				// A normal stage's first clear: the lottery's free pick, then on.
				ToLottery();
				Scene.Tap("Card_2/Btn_Card2");
				Assert.True(Scene.RunUntil(() => UIHost.FindActive("SU_RACE_RESULT_POTENTIAL_REWARDS2(Clone)/Btn_Continue") != null, 3f));
				Scene.Tap("SU_RACE_RESULT_POTENTIAL_REWARDS2(Clone)/Btn_Continue");

				// The exp fills the bar, the level rises with its effect, then Continue.
				Assert.Equal(eSubUI.SU_RACE_RESULT_LEVEL_REWARDS, Scene.Sub);
				Assert.True(Scene.RunUntil(() => Scene.Sub == eSubUI.SU_EFFECT_LEVELUP, 3f));
				Assert.True(Scene.RunUntil(() => UIHost.FindActive("SU_RACE_RESULT_LEVEL_REWARDS(Clone)/Btn_Continue") != null, 5f));
				Assert.Equal("2", Scene.Find("Level/labLevel_").GetComponent<UILabel>().text);
				Scene.Find("SU_RACE_RESULT_LEVEL_REWARDS(Clone)/Btn_Share");
				Scene.Tap("SU_RACE_RESULT_LEVEL_REWARDS(Clone)/Btn_Continue");

				// The success panel: the clear's coins, the exp not counted among them.
				Assert.Equal(eSubUI.SU_RACE_RESULT_FINISH, Scene.Sub);
				Assert.Equal(stage.ClearRewardCoin, CampaignMgr.Instance.Result.TotalRewardValue);
				Assert.Equal(stage.ClearRewardCoin.ToString("#,0"), Scene.Find("Success/MainReward/labValue_").GetComponent<UILabel>().text);
				Assert.Equal(stage.ClearRewardCoin.ToString("#,0"), Scene.Find("SubReward/totalReward_/labValue_").GetComponent<UILabel>().text);

				Scene.Tap("SU_RACE_RESULT_FINISH(Clone)/Btn_Lobby");
				Assert.True(Scene.RunUntil(() => UIManager.Instance.FindSubUI(eSubUI.SU_POPUP_CHAPTER_SELECT) != null, 10f));
				Assert.Equal(eMainUI.MU_LOBBY, Scene.Main);
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void Lottery_FreePickIsGrantedAndPaidPicksAskAndTakeGems()
		{
			using (var scene = new Scene()) {
				scene.ToLobby();
				var data = GameManager.Instance.UserData;
				WinCampaignRace(1, 1);
				ToLottery();
				Scene.SetOnServer(Scene.ServerPlayer(), "Gem", Constants.GlobalWeight_INT.SecondLotteryCost + 5); // one paid pick, not two

				// The free pick shows the card the clear granted, whichever card is tapped.
				var lottery = CampaignMgr.Instance.Result.LotteryReward.Reward;
				Assert.Equal(3, lottery.Count);
				Scene.Tap("Card_1/Btn_Card1", 1f);
				Assert.Contains(Scene.Find("Card_1/Front").GetComponentsInChildren<UILabel>(), l => l.text.EndsWith(lottery[0].Value.ToString("#,0")));

				// A first paid pick refused for too few gems is the first paid pick again next time.
				Scene.SetOnServer(Scene.ServerPlayer(), "Gem", 0);
				Scene.Tap("Card_2/Btn_Card2");
				Scene.Tap("SU_MSGBOX_YESNO(Clone)/Btn_Yes", 1f);
				Scene.Tap("SU_MSGBOX_YESNO(Clone)/Btn_No");
				Scene.SetOnServer(Scene.ServerPlayer(), "Gem", Constants.GlobalWeight_INT.SecondLotteryCost + 5);

				// A paid pick asks first; Yes takes its gems.
				Scene.Tap("Card_2/Btn_Card2");
				Assert.Equal(eSubUI.SU_MSGBOX_YESNO, Scene.Sub);
				Scene.Tap("SU_MSGBOX_YESNO(Clone)/Btn_Yes", 1f);
				Assert.Equal(5, data.Gem);
				Scene.Find("Card_2/Front");

				// Too few gems for the last: refused, the card stays face down.
				Scene.Tap("Card_3/Btn_Card3");
				Scene.Tap("SU_MSGBOX_YESNO(Clone)/Btn_Yes", 1f);
				Assert.Equal(5, data.Gem);
				Scene.Find("Card_3/Back");
				Scene.Tap("SU_MSGBOX_YESNO(Clone)/Btn_Yes"); // the shortage offers the gem shop
				Assert.Equal(eSubUI.SU_POPUP_SHOP_MAIN, Scene.Sub);
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void Replay_EndsWhenItsRecordingIsPlayedOut()
		{
			using (var scene = new Scene()) {
				scene.ToLobby();
				GameManager.Instance.IsAutoRace = true;
				Scene.StartCampaignRace(1, 1);
				UIHost.Run(3f);
				Scene.GiveUp();
				Assert.True(Scene.RunUntil(() => Scene.Sub == eSubUI.SU_RACE_RESULT_FINISH, 10f));
				var time = Scene.Find("Fail/Label_TotalLapTime").GetComponent<UILabel>().text;

				Scene.Tap("Fail/Btn_Replay");
				Assert.True(ReplayMgr.Ins.IsReplayMode_);
				Scene.Find("MU_STAGE(Clone)/Replay");
				Assert.True(Scene.RunUntil(() => Scene.Sub == eSubUI.SU_RACE_RESULT_FINISH, 10f));

				// The replayed give-up ends as one: the loss again, with its time.
				Assert.False(ReplayMgr.Ins.IsReplayMode_);
				Assert.True(GameManager.Instance.RaceManager.IsRetire());
				Assert.Equal(time, Scene.Find("Fail/Label_TotalLapTime").GetComponent<UILabel>().text);
				Assert.Equal(time, Scene.Find("MU_STAGE(Clone)/Info/Time").GetComponent<UILabel>().text);
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void HandDriving_AcceleratesBrakesSteersAndDriftsWithTheChosenControls()
		{
			using (var scene = new Scene()) {
				scene.ToLobby();
				Scene.Tap("Btn_OK");
				Scene.Tap("Btn_Close");
				Scene.Tap("Btn_Option");
				Scene.Tap("Tab_Control");
				Scene.Tap("Control_ButtonB");
				Scene.Tap("SU_POPUP_OPTION(Clone)/Btn_Close");
				Scene.StartCampaignRace(1, 1);
				var car = PlayerManager.Instance.LocalPlayer;
				var control = car.GetComponent<UserControl>();

				// Button B accelerates while the accel button is held.
				UIHost.Run(1f);
				Assert.Equal(0f, car.CurrentSpeed);
				var accel = Scene.Find("Btn_Accel");
				UIHost.Press(accel, true);
				UIHost.Run(2f);
				var speed = car.CurrentSpeed;
				Assert.True(speed > 20f);
				UIHost.Press(Scene.Find("Btn_Brake"), true);
				UIHost.Run(1f);
				Assert.True(car.CurrentSpeed < speed / 2);
				UIHost.Press(Scene.Find("Btn_Brake"), false);
				UIHost.Run(1f);

				// The wheel, chosen in the race's options: turned and held, it steers on and drifts with the brake.
				Scene.Tap("Btn_Pause");
				Scene.Tap("SU_POPUP_PAUSE(Clone)/Panel/Grid/Btn_Option");
				Scene.Tap("Tab_Control");
				Scene.Tap("Control_Wheel");
				Scene.Tap("SU_POPUP_OPTION(Clone)/Btn_Close");
				Scene.Tap("SU_POPUP_PAUSE(Clone)/Panel/Grid/Btn_Resume", 4f);
				var wheel = Scene.Find("Steer/Wheel");
				UIHost.Press(wheel, true);
				UIHost.Drag(wheel, new Vector2(-100f, 0f));
				var from = car.Lateral;
				UIHost.Run(0.5f);
				Assert.True(car.Lateral < from - 0.5f);
				UIHost.Press(Scene.Find("Btn_Brake"), true);
				UIHost.Run(0.2f);
				Assert.True(control.isDrift);
				UIHost.Press(Scene.Find("Btn_Brake"), false);
				UIHost.Press(wheel, false);
				UIHost.Press(accel, false);
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void MiddleBossStage_ClearGivesItsBoxFirstAndOneRandomItemAfter()
		{
			using (var scene = new Scene()) {
				scene.ToLobby();
				Scene.SetOnServer(Scene.ServerPlayer().GetType().GetMethod("GetStage").Invoke(Scene.ServerPlayer(), new object[] { 1005 }), "State", 0);
				var stage = DataManager.GetRV3_CampaignModeTable(1005);
				var result = CampaignMgr.Instance.Result;

				// An on-road car on the off-road track: the popup asks first.
				void Race()
				{
					GameManager.Instance.IsAutoRace = true;
					UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_MODE_CAMPAIGN, new uPopupMode_Campaign.CampaignModeValue(1, 5));
					UIHost.Run(0.5f);
					Scene.Tap("SU_POPUP_MODE_CAMPAIGN(Clone)/Btn_RaceStart");
					Assert.Equal(eSubUI.SU_MSGBOX_YESNO, Scene.Sub);
					Scene.Tap("SU_MSGBOX_YESNO(Clone)/Btn_Yes");
					Assert.True(Scene.RunUntil(() => Scene.Main == eMainUI.MU_CAMERA_SCENE, 10f));
					UIHost.Run(0.5f);
					UIHost.Back();
					Assert.True(Scene.RunUntil(() => Scene.Sub == eSubUI.SU_RACE_RESULT_SUCCESS_FAILED, 90f));
					Assert.True(CampaignMgr.Instance.IsMissionSuccess_);
				}

				Race();
				Assert.Equal(new[] { stage.ClearRewardFirstIcon1, stage.ClearRewardFirstIcon2, stage.ClearRewardFirstIcon3 }, result.BoxReward.ConvertAll(r => r.Index).ToArray());
				Assert.Empty(result.RndReward);
				Assert.Empty(result.LotteryReward.Reward);
				Assert.True(Scene.RunUntil(() => UIHost.FindActive("SU_RACE_RESULT_BOX_REWARDS(Clone)/Btn_Continue") != null, 8f));
				Scene.Find("Card_1/Front/CarInfo"); // the first-clear car kit
				Scene.Tap("SU_RACE_RESULT_BOX_REWARDS(Clone)/Btn_Continue");
				Assert.True(Scene.RunUntil(() => UIHost.FindActive("SU_RACE_RESULT_LEVEL_REWARDS(Clone)/Btn_Continue") != null, 5f));
				Scene.Tap("SU_RACE_RESULT_LEVEL_REWARDS(Clone)/Btn_Continue");
				Assert.Null(UIHost.FindActive("Success/Btn_Retry")); // the retry is a boss stage's
				Scene.Tap("SU_RACE_RESULT_FINISH(Clone)/Btn_Lobby");
				Assert.True(Scene.RunUntil(() => Scene.Main == eMainUI.MU_LOBBY, 10f));

				Race();
				Assert.Empty(result.BoxReward);
				Assert.Equal(stage.ClearRewardRetryIcon1, Assert.Single(result.RndReward).Index);
				Assert.Empty(result.LotteryReward.Reward);
				Assert.True(Scene.RunUntil(() => UIHost.FindActive("SU_RACE_RESULT_POTENTIAL_REWARDS(Clone)/Btn_Continue") != null, 8f));
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void WorldGrandPrix_EndsWithTheServersRankBestTimeAndRows()
		{
			using (var scene = new Scene()) {
				scene.ToLobby();
				Scene.SetOnServer(Scene.ServerPlayer(), "Level", 5); // the mode's open level
				UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_SELECT_WGP_RANK);
				UIHost.Run(0.5f);
				Scene.Tap("Rank_D", 1f);
				GameManager.Instance.IsAutoRace = true;
				Scene.Tap("SU_POPUP_MODE_WGP(Clone)/Btn_RaceStart");
				Assert.True(Scene.RunUntil(() => GameManager.Instance.RaceManager.IsRaceFinished(), 120f));
				UIHost.Run(0.5f);

				var local = GameManager.Instance.RaceManager.LocalRaceInfo;
				var time = Scene.Find("GPResult/Time").GetComponent<UILabel>().text;
				Assert.Equal(time, Scene.Find("GPResult/BestTime").GetComponent<UILabel>().text);
				Assert.Equal("1", Scene.Find("GPResult/Rank").GetComponent<UILabel>().text);
				Assert.Equal("1. Racer  " + time, Scene.Find("GPResult/Rows/Row1").GetComponent<UILabel>().text);
				Assert.Null(UIHost.FindActive("GPResult/Rows/Row2"));
				Assert.Equal((int)(local.FinishLapTime * 1000), GPMgr.Instance.WGPInfo_.BestLapTime);
				Assert.Empty(EngineHost.Exceptions);
			}
		}
	}
}
