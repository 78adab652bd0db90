/*
 * Fills the campaign or limit-mode success screen and handles its buttons. OnEnable reads
 * CampaignMgr.Instance.Result to show a new best lap or hide it, then shows the first main reward
 * and the sub rewards. It also takes the retry battery cost from the current campaign mode table.
 * The Play methods only forward reward effects and a sound to the child views. Retry uses the same
 * play-count and battery checks as the failure screen, clears replay mode after the server
 * confirms, and resets map objects before restarting. Share formats the best time into a message
 * and uploads a screenshot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UISystem;
using Revolt3.Library;
using Revolt3.Mode;
using MyData.Data;
using System.Text;

namespace Revolt3.UI.RaceResult
{
			public class uCampaignSuccess : MonoBehaviour
			{
						public uBestLapTime					LapTime;
						public uReward						MainReward;
						public uSubChallengeMain			SubReward;

						[SerializeField] private UILabel	Label_RetryRaceBatteryCount;
                        [SerializeField] private GameObject objBtnRetry_;
                        [SerializeField] private GameObject objBtnShare_;

						/// <summary>
						/// Battery cost from OnEnable, used for the retry label and the battery
						/// checks.
						/// </summary>
						int									EnterBattery_;


						// サブ報酬1のEFを再生する.
						public void PlaySubChallenge1()
						{
									 // Each Play method only forwards to a child view; none of
									 // them changes the result data.
									 SubReward.PlaySubChallenge1();
						}

						// サブ報酬2のEFを再生する.
						public void PlaySubChallenge2()
						{
									 SubReward.PlaySubChallenge2();
						}


						// メイン報酬を増やす時のエフェクト演出.
						public void PlayMainRewardAniEF()
						{
									 MainReward.PlayAniEF();

									 // User_Money.mp3
									 SoundMgr.PlayUISound(SoundMgr.eUISound.End_money);
						}

						// 合計報酬を増やす時のエフェクト演出.
						public void PlayTotalRewardAniEF()
						{
									 SubReward.PlayTotalRewardAniEF();
						}

						void OnEnable()
						{
									 if(GameManager.Instance != null)
									 {
												// Other modes return before the retry label and sub
												// rewards are set, so those keep their previous
												// content.
												if(GameManager.Instance.CurrentGameMode != eGameMode.CAMPAIGN && GameManager.Instance.CurrentGameMode != eGameMode.LIMIT)
												{
															return;
												}

												CampaignMgr.ResultInfo Result = CampaignMgr.Instance.Result;

												// ベストタイム.
												if(Result.IsBestTime)
												{
                                                           // Shown only for a new best time, with the rank and
                                                           // both the new and previous best times.
                                                           LapTime.Set(Result.MyRank, Result.MyBestTime, Result.MyOldBestTime);
												}
												else
												{
                                                           LapTime.Hide();
												}


												// メイン報酬.
												if(Result.MainReward.Count > 0)
												{
                                                           // Only the first main reward is shown; an empty list
                                                           // shows 0 coins.
                                                           MainReward.Set(Result.MainReward[0].Type, Result.MainReward[0].Value);
												}
												else
												{
                                                           MainReward.Set(eRewardType.Coin, 0);
												}


												RV3_CampaignModeTable CampaignModeTable = GameManager.Instance.GetCurrentCampaignModeTable();

												// 消費バッテリー数.
												EnterBattery_ = CampaignModeTable.EnterBattery;

												if (CampaignModeTable.CampaignModeType == eCampaignModeType.Campaign)
												{
													// For the Campaign type, the retry button is shown
													// only on boss stages; for other types, its active
													// state is left as it was.
													objBtnRetry_.SetActive(CampaignModeTable.StageType == eStageType.Boss);
                                                }
									 }

									 // Also runs when GameManager.Instance is null; it then shows
									 // the cost kept from an earlier enable, or 0.
									 Label_RetryRaceBatteryCount.text = EnterBattery_.ToString("0");

									 SubReward.Set();
						}





						/// <summary>
						/// もう一度挑戦する.
						/// </summary>
						public void OnClick_RetryRace()
						{
									 // Offline retries skip every check. Online, LIMIT requires at
									 // least one recorded play on the stage, and every mode then
									 // requires enough batteries; each refusal opens the ticket
									 // refresh dialog instead of restarting.
									 if (NetworkManager.Instance.connectServer_)
									 {
												if(GameManager.Instance.CurrentGameMode == eGameMode.LIMIT)
												{
															// チャレンジしていなければ挑戦させない
															if(GameManager.Instance.UserData.GetCampaignClearPlayCount(GameManager.Instance.CurrentStageID) < 1)
															{
																		// The stage ID is passed only for the play-count
																		// refusal; the battery refusals pass 0.
																		uTicketCharge.Value value = new uTicketCharge.Value(eGameMode.LIMIT, GameManager.Instance.CurrentStageID);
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
																					uTicketCharge.Value value = new uTicketCharge.Value(eGameMode.LIMIT, 0);
																					UIManager.Instance.OpenSubUI(eSubUI.SU_MSGBOX_TICKETS_REFRESH, value);
																		}
															}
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
																		uTicketCharge.Value value = new uTicketCharge.Value(eGameMode.CAMPAIGN, 0);
																		UIManager.Instance.OpenSubUI(eSubUI.SU_MSGBOX_TICKETS_REFRESH, value);
															}
												}
									 }
									 else
									 {
												RestartRace();
									 }
						}

						/// <summary>
						/// On success, the reply replaces the user and battery data, replay mode is
						/// switched off, and then the race restarts. A failure shows an error
						/// popup.
						/// </summary>
						void ReceiveCampaignRaceReStart(NetworkManager.HttpResult _err, Boomlagoon.JSON.JSONObject _json)
						{
									 if (_err == NetworkManager.HttpResult.Success)
									 {
												// チケット消費.
												GameManager.Instance.UserData.FromJsonObjectUserData(_json);
												GameManager.Instance.UserData.FromJsonObjectBattery(_json);

												// リプイレイデータ消去.
												if(ReplayMgr.Ins.IsReplayMode_)
												{
													ReplayMgr.Ins.IsReplayMode_ = false;
												}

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
                                   // Sends two analytics events, one per chapter and stage and one
                                   // for the total, then starts the restart coroutine.
                                   var CurrentMode = GameManager.Instance.CurrentGameMode;

								   // BIサーバー挑戦回数.
								   AnalyticsManager.Instance.SendEvent(
								   Constants.Ananlytics.Category_Game,
								   CurrentMode == eGameMode.LIMIT ? Constants.Ananlytics.Action_LimitMode:Constants.Ananlytics.Action_CampaignMode,
												Values.MakeString(Constants.Ananlytics.Label_StagePlay, "_", GameManager.Instance.CurrentChapterNum.ToString(), "_",GameManager.Instance.CurrentStageNum.ToString()),
												Constants.Ananlytics.Value_Count);

                                AnalyticsManager.Instance.SendEvent(Constants.Ananlytics.Category_Game, CurrentMode == eGameMode.LIMIT ? Constants.Ananlytics.Action_LimitMode : Constants.Ananlytics.Action_CampaignMode , Constants.Ananlytics.Label_TotalPlay, Constants.Ananlytics.Value_Count);
								   StartCoroutine(RestartRaceCoroutine());
						}

						/// <summary>
						/// Waits, calling CloseSubUI again at each frame end, until it returns
						/// true. Then it fades the music, resets map objects, restarts the game and
						/// starts its countdown, in that order.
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
                                     MapManager.Instance.InitMapObject();
                                     GameManager.Instance.Restart();
									 GameManager.Instance.StartCountDown();
						}


						public void OnClick_Replay()
						{
                                   // Logs the replay request before playback starts.
                                   AnalyticsManager.Instance.SendEvent(Constants.Ananlytics.Category_Game, Constants.Ananlytics.Action_RaceEnd, Constants.Ananlytics.Label_Replay, Constants.Ananlytics.Value_Count);
									 ReplayMgr.Ins.PlayReplay();
						}

						public void OnClick_Share()
						{
									 // Best time in milliseconds from the campaign result; e.g.
									 // 125430 gives min 2, sec 5 and hundredths 43, shown as
									 // "02:05.43".
									 int lapTime = Revolt3.Library.Singleton<Revolt3.Mode.CampaignMgr>.Instance.Result.MyBestTime;

									 int min = lapTime / 60000;
									 int sec = (lapTime / 1000) % 60;
									 int msec = (lapTime % 1000) / 10;
									 string strLapTime = string.Format("{0:00}:{1:00}.{2:00}", min, sec, msec);

									 if (GameManager.Instance.CurrentGameMode == eGameMode.CAMPAIGN)
									 {
												RV3_CampaignModeTable Table = GameManager.Instance.GetCurrentCampaignModeTable();
												RV3_TrackTable TrackTable = MapManager.Instance.GetCurTrackTable();
												// The campaign message gets the chapter and stage
												// joined by a dash, such as "2-5", the map name
												// string from GameManager.GetEnumString, the
												// nickname and the time.
												string msg = string.Format(Constants.STR.FBShare_CampaignRaceTime_Desc, Table.ChapterNum + "-" + Table.StageNum, GameManager.GetEnumString(TrackTable.MapName.ToString()), GameManager.Instance.UserData.Nickname, strLapTime);
												FaceBookMgr.Ins.UploadScreenShot(msg, CallbackUpload);
									 }
									 else
									 {
												RV3_LimitGroupTable LimitGroupTable = DataManager.GetRV3_LimitGroupTable(GameManager.Instance.CurrentLimitGroupID);
												RV3_CampaignModeTable Table = GameManager.Instance.GetCurrentCampaignModeTable();
                                               
												// Any mode other than CAMPAIGN uses the limit
												// message: group name string, stage number, nickname
												// and time.
												string msg = string.Format(Constants.STR.FBShare_LimitRaceTime_Desc, GameManager.GetString(LimitGroupTable.GroupString), Table.StageNum, GameManager.Instance.UserData.Nickname, strLapTime);
												FaceBookMgr.Ins.UploadScreenShot(msg, CallbackUpload);
									 }
						}

						/// <summary>
						/// Success logs a share event and opens an OK box. A failure that has a
						/// message shows it in a popup; one without a message shows the generic
						/// error popup for the result.
						/// </summary>
						void CallbackUpload(NetworkManager.HttpResult _err, string _ErrorMsg = "")
						{
									 if (_err == NetworkManager.HttpResult.Success)
									 {
												AnalyticsManager.Instance.SendEvent(
												Constants.Ananlytics.Category_Game,
												Constants.Ananlytics.Action_ShareFB,
														Constants.Ananlytics.Label_InGame,
														Constants.Ananlytics.Value_Count);


												uMsgBox_Ok.Value value = new uMsgBox_Ok.Value(Constants.STR.FBShare_Success, null);
												UIManager.Instance.OpenSubUI(eSubUI.SU_MSGBOX_OK, value);
									 }
									 else
									 {
												if (_ErrorMsg.Length > 0)
												{
															UIManager.OpenPopup(Constants.STR.Title_FaceBookPlatformBind, _ErrorMsg, null);
												}
												else
												{
															UIManager.OpenErrorPopup(_err, null);
												}
									 }
						}
			}
}
