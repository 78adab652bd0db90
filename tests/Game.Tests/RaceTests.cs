using System;
using MyData.Data;
using Revolt3;
using Revolt3.Mode;
using Revolt3.User;
using UISystem;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Campaign races from the stage popup through the loader (CarManager.LoadCar), the race screen
	/// and the race manager to CampaignMgr's verdict; the player's steering per control type.
	/// </summary>
	public class RaceTests
	{
		[Fact]
		public void AutoRace_FinishesStageOneAndWinsIt()
		{
			using (var scene = new Scene()) {
				scene.ToLobby();
				var data = GameManager.Instance.UserData;
				var stage = DataManager.GetRV3_CampaignModeTable(1001);
				GameManager.Instance.IsAutoRace = true;
				Scene.StartCampaignRace(1, 1);
				Assert.Equal(4, data.MyInfo.battery[eTicketType.Battery].Count); // the start's reply
				Assert.Equal(1 + DataManager.GetRV3_AICarGroupTable(stage.AICarGroupSetting).AICarCount, PlayerManager.Instance.Players.Count);

				var race = GameManager.Instance.RaceManager;
				Assert.True(Scene.RunUntil(race.IsRaceFinished, 60f));
				var local = race.LocalRaceInfo;
				Assert.True(local.IsFinish);
				Assert.Equal(stage.LapCount, local.LapTimes.Count);
				Assert.InRange(local.FinalRanking, 1, stage.StageClearBaseValue);
				Assert.Equal(eSubUI.SU_RACE_RESULT_SUCCESS_FAILED, Scene.Sub);

				var campaign = CampaignMgr.Instance;
				Assert.True(campaign.IsMissionSuccess_);
				Assert.Equal(0, campaign.Result.err); // the server took the race end
				Assert.Equal(1, data.GetCampaignClearState(1001));
				Assert.Contains(campaign.Result.MainReward, r => r.Type == eRewardType.Coin && r.Value == stage.ClearRewardCoin);
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void GiveUp_RetiresTheRacerAndLosesTheStage()
		{
			using (var scene = new Scene()) {
				scene.ToLobby();
				GameManager.Instance.IsAutoRace = true;
				Scene.StartCampaignRace(1, 1);
				UIHost.Run(3f);
				Scene.GiveUp();

				var race = GameManager.Instance.RaceManager;
				Assert.True(race.IsRetire());
				Assert.True(race.IsRaceFinished());
				Assert.Equal(PlayerManager.Instance.Players.Count, race.LocalRaceInfo.FinalRanking);
				Assert.False(CampaignMgr.Instance.IsMissionSuccess_);
				Assert.Equal(0, CampaignMgr.Instance.Result.err);
				Assert.Equal(0, GameManager.Instance.UserData.GetCampaignClearState(1001));
				Assert.Equal(eSubUI.SU_RACE_RESULT_SUCCESS_FAILED, Scene.Sub);

				// The race is over for the player: its time stands.
				var time = Scene.Find("MU_STAGE(Clone)/Info/Time").GetComponent<UILabel>().text;
				UIHost.Run(1f);
				Assert.Equal(time, Scene.Find("MU_STAGE(Clone)/Info/Time").GetComponent<UILabel>().text);
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		static void Hold(string handle, float dx)
		{
			var go = Scene.Find(handle);
			UIHost.Press(go, true);
			go.SendMessage("OnDrag", new Vector2(dx, 0f)); // as the interface camera delivers a drag
		}

		[Fact]
		public void UserControl_SteersByTheInputOfEachControlType()
		{
			using (var scene = new Scene()) {
				scene.ToLobby();
				Scene.StartCampaignRace(1, 1);
				var car = PlayerManager.Instance.LocalPlayer;
				var control = GameManager.Instance.OptionInfo.Control;

				// Metres the car moves across the track in a second from a standstill (+ right).
				float Steer(ControlInfo.TYPE type, Action on, Action off)
				{
					control.Type = type;
					uStage.UI.ResetControl(); // as when the options close
					var brake = Scene.Find("Btn_Brake");
					UIHost.Press(brake, true); // from a standstill, clear of the bends' pull at speed
					UIHost.Run(1f);
					UIHost.Press(brake, false);
					var from = car.Lateral;
					on();
					UIHost.Run(1f);
					off();
					return car.Lateral - from;
				}

				var right = Scene.Find("Btn_Right");
				Assert.True(Steer(ControlInfo.TYPE.ButtonA, () => UIHost.Press(right, true), () => UIHost.Press(right, false)) > 0.5f);
				Assert.True(Steer(ControlInfo.TYPE.TiltB, () => Input.SetAcceleration(new Vector3(-0.7f, -0.7f, 0f)), () => Input.SetAcceleration(Vector3.zero)) < -0.5f);
				Assert.True(Steer(ControlInfo.TYPE.Wheel, () => Hold("Steer/Wheel", 100f), () => UIHost.Press(Scene.Find("Steer/Wheel"), false)) > 0.5f);
				Assert.True(Steer(ControlInfo.TYPE.Sliding, () => Hold("Steer/Slide", -100f), () => UIHost.Press(Scene.Find("Steer/Slide"), false)) < -0.5f);
				Assert.Empty(EngineHost.Exceptions);
			}
		}
	}
}
