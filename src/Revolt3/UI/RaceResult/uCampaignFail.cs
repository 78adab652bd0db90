/*
 * Fills the campaign or limit-mode failure screen when it is enabled, and handles its buttons.
 * OnEnable formats the finish and best lap times from CampaignMgr.Instance.MyRaceInfo_, and shows
 * the battery cost of a retry and the first main reward. A retry while connected checks the play
 * count and batteries, asks the server to restart and applies the returned user and battery data;
 * offline, it restarts directly. RestartRace sends analytics events, then a coroutine closes sub
 * UIs before restarting the race and its countdown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UISystem;
using Revolt3.Library;
using Revolt3.Mode;
using MyData.Data;

namespace Revolt3.UI.RaceResult
{
			public class uCampaignFail : MonoBehaviour
			{
                        [SerializeField] private UILabel		Label_TotalLapTime;
                        [SerializeField] private UILabel		Label_BestLapTime;

						[SerializeField] private UILabel		Label_RetryRaceBatteryCount;

						[SerializeField] private uReward		MainReward;

						/// <summary>
						/// Battery cost read in OnEnable and reused by the retry checks.
						/// </summary>
						int										EnterBattery_;


						void OnEnable()
						{
									 // Without a manager or race info, the labels and reward keep
									 // whatever they showed before.
									 if(CampaignMgr.Instance == null || CampaignMgr.Instance.MyRaceInfo_ == null)
									 {
												return;
									 }

									 // Seconds become whole milliseconds by truncation, e.g.
									 // 83.4567 s gives 83456.
									 int time = (int)(CampaignMgr.Instance.MyRaceInfo_.FinishLapTime * 1000);
                                     int bestLaptime = (int)(CampaignMgr.Instance.MyRaceInfo_.BestLapTime * 1000);

									 // 83456 ms gives min 1, sec 83 % 60 = 23 and hundredths 456 /
									 // 10 = 45, shown as "01:23.45". Minutes are not wrapped, so
									 // 61 minutes shows as 61.
									 int min = time / 60000;
                                     int sec = (time / 1000) % 60;
                                     int msec = (time % 1000) / 10;
                                     if (Label_TotalLapTime)
                                     {
                                           Label_TotalLapTime.text = string.Format("{0:00}:{1:00}.{2:00}", min, sec, msec);
                                     }

                                     min = bestLaptime / 60000;
                                     sec = (bestLaptime / 1000) % 60;
                                     msec = (bestLaptime % 1000) / 10;
                                     if (Label_BestLapTime)
									 {
                                           Label_BestLapTime.text = string.Format("{0:00}:{1:00}.{2:00}", min, sec, msec);
									 }

									 // 消費バッテリー数.
									 EnterBattery_ = GameManager.Instance.GetCurrentCampaignModeTable().EnterBattery;
									 Label_RetryRaceBatteryCount.text = EnterBattery_.ToString("0");

									 // レース結果報酬.
									 CampaignMgr.ResultInfo Result = CampaignMgr.Instance.Result;
									 // Only the first main reward is shown; an empty list shows 0
									 // coins.
									 if(Result.MainReward.Count > 0)
									 {
												MainReward.Set(Result.MainReward[0].Type, Result.MainReward[0].Value);
									 }
									 else
									 {
												MainReward.Set(eRewardType.Coin, 0);
									 }
						}


						/// <summary>
						/// もう一度挑戦する.
						/// </summary>
						public void OnClick_RetryRace()
						{
									 // Without a server connection, the race restarts with no
									 // battery or play-count check.
									 if (NetworkManager.Instance.connectServer_)
									 {
												switch(GameManager.Instance.CurrentGameMode)
												{
															// リミット.
															case eGameMode.LIMIT:
																		// チャレンジしていなければ挑戦させない

																		if(GameManager.Instance.UserData.GetCampaignClearPlayCount(GameManager.Instance.CurrentStageID) < 1)
																		{
																					// The play count on this stage is below 1, so no
																					// retry happens and the ticket dialog opens with
																					// this stage ID.
																					var value = new uTicketCharge.Value(eGameMode.LIMIT, GameManager.Instance.CurrentStageID);
																					UIManager.Instance.OpenSubUI(eSubUI.SU_MSGBOX_TICKETS_REFRESH, value);
																		}
																		else
																		{
																					// バッテリーの消費数に足りているか
																					if(GameManager.Instance.UserData.CheckBattery(eTicketType.Battery, EnterBattery_))
																					{
																								CampaignMgr.Instance.SendCampaignRaceReStart(ReceiveCampaignRaceReStart);
																					}
																					else
																					{
																								// The play count is sufficient but there are too few
																								// batteries; the dialog gets 0 instead of the stage
																								// ID.
																								var value = new uTicketCharge.Value(eGameMode.LIMIT, 0);
																								UIManager.Instance.OpenSubUI(eSubUI.SU_MSGBOX_TICKETS_REFRESH, value);
																					}
																		}

																		break;

															// 通常.
															default:
																		// Every mode other than LIMIT, including CAMPAIGN,
																		// only needs enough batteries.
																		if(GameManager.Instance.UserData.CheckBattery(eTicketType.Battery, EnterBattery_))
																		{
																					CampaignMgr.Instance.SendCampaignRaceReStart(ReceiveCampaignRaceReStart);
																		}
																		else
																		{
                                                                           var value = new uTicketCharge.Value(eGameMode.CAMPAIGN, 0);
                                                                           UIManager.Instance.OpenSubUI(eSubUI.SU_MSGBOX_TICKETS_REFRESH, value);
																		}
																		break;
												}

									 }
									 else
									 {
												RestartRace();
									 }
						}


						/// <summary>
						/// User data and batteries are replaced from the server reply before the
						/// restart, so the spent batteries are reflected. Any other result opens an
						/// error popup, and the race is not restarted.
						/// </summary>
						void ReceiveCampaignRaceReStart(NetworkManager.HttpResult _err, Boomlagoon.JSON.JSONObject _json)
						{
									 if(_err == NetworkManager.HttpResult.Success)
									 {
												// チケット消費.
												GameManager.Instance.UserData.FromJsonObjectUserData(_json);
												GameManager.Instance.UserData.FromJsonObjectBattery(_json);

												RestartRace();
									 }
									 else
									 {
												UIManager.OpenErrorPopup(_err, null);
									 }
						}


						/// <summary>
						/// もう一度挑戦する.
						/// </summary>
						void RestartRace()
						{
                                   var CurrentMode = GameManager.Instance.CurrentGameMode;
								   // BIサーバー挑戦回数.
								   AnalyticsManager.Instance.SendEvent(
								   Constants.Ananlytics.Category_Game,
								   CurrentMode == eGameMode.LIMIT ? Constants.Ananlytics.Action_LimitMode:Constants.Ananlytics.Action_CampaignMode,
										 Values.MakeString(Constants.Ananlytics.Label_StagePlay, "_", GameManager.Instance.CurrentChapterNum.ToString(), "_",GameManager.Instance.CurrentStageNum.ToString()),
										 Constants.Ananlytics.Value_Count);

                                // The first event counts plays of this chapter and stage; this one
                                // counts total plays. Both are tagged with limit or campaign mode.
                                AnalyticsManager.Instance.SendEvent(Constants.Ananlytics.Category_Game, CurrentMode == eGameMode.LIMIT ? Constants.Ananlytics.Action_LimitMode : Constants.Ananlytics.Action_CampaignMode, Constants.Ananlytics.Label_TotalPlay, Constants.Ananlytics.Value_Count);
								   StartCoroutine(RestartRaceCoroutine());
						}


						/// <summary>
						/// Calls CloseSubUI again at the end of each frame until it returns true,
						/// so the restart waits for open sub UIs to close. Then the music fades
						/// out, the game restarts, and its countdown starts.
						/// </summary>
						IEnumerator RestartRaceCoroutine()
						{
									 while(true)
									 {
												if(UIManager.Instance.CloseSubUI())
												{
															break;
												}

												yield return new WaitForEndOfFrame();
									 }

									 SoundMgr.Instance.StopBgm(FadeOut: true);
									 GameManager.Instance.Restart();
									 GameManager.Instance.StartCountDown();
						}


						public void OnClick_Replay()
						{
									 ReplayMgr.Ins.PlayReplay();
						}

						public void OnClick_ExclusiveItems()
						{
									 OpenSubUIValue value = new OpenSubUIValue(eSubUI.SU_POPUP_EXCLUSIVE_ITEMS);
									 // The exclusive-items popup is not opened here; it is handed
									 // to the race-to-lobby main UI inside its value.
									 uRaceToLobby.Value lobbyValue = new uRaceToLobby.Value(new OpenSubUIValue[] { value });
									 UIManager.Instance.OpenMainUI(eMainUI.MU_RACE_TO_LOBBY, lobbyValue);
						}
			}
}
