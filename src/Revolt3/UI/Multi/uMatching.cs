/*
 * Drives the matchmaking wait screen by polling MultiMgr every half second. Update copies a
 * changed MultiMgr state and swaps the wait ring for the countdown on MatchingEnd. It rebuilds the
 * player slots and description when the user list size changes, then advances the countdown, which
 * calls StartMultiRace once it runs out. OnEnable resets the cached player count and Start arms
 * the polling timer, so polling begins only after Start.
 */
using UnityEngine;
using Revolt3.Mode;

namespace Revolt3.UI.Multi
{
			public class uMatching : MonoBehaviour
			{

						public UILabel					Label_Title_Players;
						public UILabel					Label_Title_Sec;
						public UILabel					Label_Desc;

						/// <summary>
						/// One slot per possible player. SetInfo indexes every element up to
						/// Constants.Multi.MaxUserCount, so each one has to be assigned.
						/// </summary>
						public uMatchingPlayer[]		UserInfos		= new uMatchingPlayer[Constants.Multi.MaxUserCount];

						public GameObject				goWaitRing;
						public GameObject				goCountDown;
						public UILabel					Label_CountDownNum;

						


						/// <summary>
						/// Earliest time of the next poll; the value 0 keeps Update idle until
						/// Start sets it.
						/// </summary>
						float							UpdateTime;

						// プレイヤー数.
						int PlayerCount			= 0;

						// 状態.
						Mode.MultiMgr.eSTATE			State_;

						// カウントダウン.
						float countDownTime;

                        // 説明文.
                        string base_desc;

                        // 説明文.
                        string Joining_players;


						/// <summary>
						/// Zeroing the cached count makes the next poll rebuild the slots for any
						/// non-empty user list. With an empty list SetInfo is not called, and the
						/// slots keep their previous content.
						/// </summary>
						void OnEnable()
						{
									 SetTitle();

									 // プレイヤー数.
									 PlayerCount = 0;

									 // 説明文.
                                     if (Label_Desc)
                                     {
                                            Label_Desc.text = string.Empty;
                                     }
						}


						void Start()
						{
									 UpdateTime = Time.time;

									 if(goWaitRing)
									 {
												goWaitRing.SetActive(true);
									 }
									 if(goCountDown)
									 {
												goCountDown.SetActive(false);
									 }
						}


						/// <summary>
						/// base_desc and Joining_players are loaded only when Label_Desc exists;
						/// SetInfo reads them only under the same check.
						/// </summary>
						void SetTitle()
						{
									 if(Label_Title_Players)
									 {
												Label_Title_Players.text = GameManager.GetString(Constants.STR.PLAYERS);
									 }

									 if(Label_Title_Sec)
									 {
												Label_Title_Sec.text = Constants.STR.TimeS;
									 }

                                     if (Label_Desc)
                                     {
                                            Joining_players = GameManager.GetString(Constants.STR.Joining_players);
                                            Label_Desc.text = Joining_players;
                                            base_desc = GameManager.GetString(Constants.STR.Matching_players);
                                     }
						}
      

						void Update()
						{
									 // 更新間隔.
									 if(UpdateTime == 0.0f || UpdateTime > Time.time)
									 {
												return;
									 }
									 // Half-second throttle: a poll at t = 10.0 sets the next one
									 // for 10.5, and the frames in between return early.
									 UpdateTime = Time.time + 0.5f;

 
									 // ステートが更新されたら変更.
									 if(State_ != MultiMgr.Instance.State_)
									 {
												// Reacts only to a change, so the ring and countdown
												// objects are toggled once per state switch rather
												// than on every poll.
												State_ = MultiMgr.Instance.State_;

												// マッチしていたら.
												if(State_ == MultiMgr.eSTATE.MatchingEnd)
												{
															// Four seconds ahead, so the label shows 4, 3, 2, 1,
															// 0 as the value is rounded down, and the race starts
															// once the difference drops below 0, about 4 s after
															// matching ends.
															countDownTime = Time.time + 4.0f;
															goWaitRing.SetActive(false);
															goCountDown.SetActive(true);
												}
												else
												{
															goWaitRing.SetActive(true);
															goCountDown.SetActive(false);
												}
									 }


									 // プレイヤー数が更新されたら.
									 if(PlayerCount != MultiMgr.Instance.UserList.Count)
									 {
												// Only the counts are compared, so a list that swaps
												// one user for another at the same size is not
												// redrawn.
												SetInfo();
									 }


									 // カウントダウン更新.
									 UpdateCountDown();
						}

						/// <summary>
						/// Does nothing outside MatchingEnd. Because it runs from the throttled
						/// Update, the label changes at most every half second.
						/// </summary>
						void UpdateCountDown()
						{
									 if(State_ != MultiMgr.eSTATE.MatchingEnd)
									 {
												return;
									 }


									 // カウントダウンの更新.
									 int countDown = Mathf.FloorToInt(countDownTime - Time.time);

									 // スタート.
									 if(countDown < 0)
									 {
												countDown = 0;
												// Once the four seconds have passed, the label shows
												// 0 instead of a negative number.
												MultiMgr.Instance.StartMultiRace();
									 }


									 // カウントダウンの表示更新.
									 if(Label_CountDownNum)
									 {
												Label_CountDownNum.text = countDown.ToString("0");
									 }
						}


						void SetInfo()
						{
									 // プレイヤー数.
									 PlayerCount = MultiMgr.Instance.UserList.Count;

									 // 説明文.
                                     if (Label_Desc)
                                     {
                                               if (PlayerCount > 1)
                                               {
                                                       // With 3 players, base_desc is filled with "3" and
                                                       // the maximum player count; a lone player sees the
                                                       // joining text instead.
                                                       Label_Desc.text = string.Format(base_desc, PlayerCount.ToString("0"), Constants.Multi.MaxUserCount.ToString());
                                               }
                                               else
                                               {
                                                       Label_Desc.text = Joining_players;
                                               }
                                     }

									 // プレイヤー情報.
									 for(int i = 0; i < Constants.Multi.MaxUserCount; i++)
									 {
												if(i < MultiMgr.Instance.UserList.Count)
												{
															UserInfos[i].Set(MultiMgr.Instance.UserList[i].pic_url, MultiMgr.Instance.UserList[i].nationflag, MultiMgr.Instance.UserList[i].name);
												}
												else
												{
																// Empty slots show as waiting once another player
																// has joined, and as unavailable while the user is
																// alone.
																if (PlayerCount > 1)
																{
																		UserInfos[i].Waiting();
																}
																else
																{
																		UserInfos[i].Unavailable();
																}

												}
									 }
						}
			}

}
