/*
 * Fills the multiplayer track-info panel from MultiMgr.Instance.Info_ and starts matchmaking.
 * Title labels are set on every enable. The season data (remaining-time timer, ticket count, track
 * and lap count) loads at Start and reloads whenever Update finds Info_.TodaySeasonNum different
 * from the cached value. The match button sends a room-join request only when the user has a
 * ticket entry whose count is above zero; otherwise it opens the ticket refresh dialog for
 * multiplay.
 */
using UnityEngine;
using UISystem;
using Revolt3.Library;
using Revolt3.Mode;
using Revolt3.UI;
using MyData.Data;

namespace Revolt3.UI.Multi
{
			public class uMainTrackInfo : MonoBehaviour
			{

						public UILabel					Label_Title_TrackInfo;
						public UILabel					Label_Title_Direction;
						public UILabel					Label_Title_Distance;
						public UILabel					Label_Title_Laps;
						public UILabel					Label_Title_PlayerMatch;

						public UISystem.uSelectTrackInfo	trackInfo_;
						public UILabel					Label_TrackName;
						public UITexture				Tex_TrackIcon;
						public uTimer					Timer_RemainTime;

						public UILabel					Label_Direction;
						public UILabel					Label_Distance;
						public UILabel					Label_Laps;

						public UILabel					Label_MatchCount;

						/// <summary>
						/// Season number last loaded by SetInfo. Update compares it with MultiMgr
						/// every frame, so a new season triggers exactly one reload.
						/// </summary>
						int								TodaySeasonNum = 0;


						/// <summary>
						/// Runs on every activation, so the title text is fetched again from
						/// GameManager.GetString each time the panel is shown.
						/// </summary>
						void OnEnable()
						{
									 SetTitle();
						}

						void Start()
						{
									 SetInfo();
						}

						void SetTitle()
						{
									 if(Label_Title_TrackInfo)
									 {
												Label_Title_TrackInfo.text = GameManager.GetString(Constants.STR.TRACKINFO);
									 }
   
									 if(Label_Title_PlayerMatch)
									 {
												Label_Title_PlayerMatch.text = GameManager.GetString(Constants.STR.PLAYERMATCH);
									 }
						}
						
						/// <summary>
						/// The season number is cached first, so the Update check stays quiet after
						/// this reload. A missing ticket entry shows "0" instead of indexing
						/// battery by a key it does not contain.
						/// </summary>
						void SetInfo()
						{
									 // コース情報.
									 TodaySeasonNum = MultiMgr.Instance.Info_.TodaySeasonNum;

									 if(Timer_RemainTime)
									 {
												Timer_RemainTime.SetEndTime(MultiMgr.Instance.Info_.ToDayEndTime);
									 }

									 // 参加回数.
									 if(GameManager.Instance.UserData.MyInfo.battery.ContainsKey(eTicketType.Ticket))
									 {
												if(Label_MatchCount)
												{
															Label_MatchCount.text = GameManager.Instance.UserData.MyInfo.battery[eTicketType.Ticket].Count.ToString("0");
												}
									 }
                                     else
                                     {
                                               if (Label_MatchCount)
                                               {
                                                       Label_MatchCount.text = "0";
                                               }
                                     }
      
									 // コース情報.
									 RV3_TrackTable Track = DataManager.GetRV3_TrackTable(MultiMgr.Instance.Info_.TrackID);
								     // Track and lap count come from the same Info_ as the cached
								     // season number, so they stay in step with it.
								     trackInfo_.SetInfo(Track, MultiMgr.Instance.Info_.Lap);
						}
						
						void Update()
						{
									 // データが更新されていたら.
									 if(TodaySeasonNum != MultiMgr.Instance.Info_.TodaySeasonNum)
									 {
												SetInfo();
									 }
						}


						/// <summary>
						/// マッチングする.
						/// </summary>
						public void OnClick_Match()
						{
									 // 参加回数の確認.
                                     if(GameManager.Instance.UserData.MyInfo.battery.ContainsKey(eTicketType.Ticket) && GameManager.Instance.UserData.MyInfo.battery[eTicketType.Ticket].Count > 0)
									 {
												// マッチングを開始.
												NetworkManager.Instance.ReqMultiRoomJoin(ReceiveMultiRoomJoin);
									 }
                                     else
                                     {
                                               // チケットがないので更新(購入)を促す.
                                               uTicketCharge.Value value = new uTicketCharge.Value(eGameMode.MULTIPLAY, 0);
                                               // Reached when the ticket entry is missing or its
                                               // count is 0 or less; no join request is sent in
                                               // that case.
                                               UIManager.Instance.OpenSubUI(eSubUI.SU_MSGBOX_TICKETS_REFRESH, value);
                                     }
						}

						public void ReceiveMultiRoomJoin(StateObject peer, int error)
						{
						}

			}
}
