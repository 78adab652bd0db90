/*
 * Fills the reward panel on the multiplayer main screen: a countdown to the end of the season, the
 * next three leader-point rewards the player has not yet reached, and the first three season rank
 * rewards. Start sets the localized titles and then calls SetInfo once. Buttons open the full
 * reward lists.
 */
using UnityEngine;

using Data = MyData.Data;

namespace Revolt3.UI.Multi
{
	public class uMainReward : MonoBehaviour
	{
		public UILabel Label_Title_RaceEnds;
		public UILabel Label_Title_In;
		public UILabel Label_Title_LeaderPointRewards;
		public UILabel Label_Title_RaceEndsLeaderboardRewards;
		public uTimer RemainTime;
		public uMainRewardItem[] LPRewards = new uMainRewardItem[3];
		public uMainRewardItem[] RaceEndsRewards = new uMainRewardItem[3];
		
		int Index = 0;
		
		
		void Start ()
		{
			SetTitle();
			
			SetInfo();
		}
		
		void SetTitle()
		{
			Label_Title_RaceEnds.text						= GameManager.GetString(Constants.STR.RACEENDS);
			Label_Title_In.text								= GameManager.GetString(Constants.STR.IN);
			Label_Title_LeaderPointRewards.text				= GameManager.GetString(Constants.STR.LEADER_POINT_REWARDS);
			Label_Title_RaceEndsLeaderboardRewards.text		= GameManager.GetString(Constants.STR.RACE_ENDS_LEADERBOARDR_EWARDS);
		}
		
		/// <summary>
		/// Reads the season end time, the current LP and both reward tables from the multiplayer
		/// manager and the data manager each time it runs.
		/// </summary>
		public void SetInfo()
		{
			// 残り時間のセット
			RemainTime.SetEndTime(Library.Singleton<Mode.MultiMgr>.Instance.Info_.SeasionEndTime);
			
			Data.RV3_MultiplayLPRewardTable[] table		= Data.DataManager.GetRV3_MultiplayLPRewardTables();
		
			int index		= 0;
			// Entries are taken in table order when their LPValue is strictly above current LP, up
			// to three. For example, with 1500 LP and values 1000, 2000, 3000, 4000, 5000, the
			// slots get 2000, 3000 and 4000. If fewer than three match, the remaining slots are
			// left as they were.
			for(int inx = 0; inx < table.Length; ++inx)
			{				
				if(table[inx].LPValue > Library.Singleton<Mode.MultiMgr>.Instance.Info_.CurrentLP)
				{
					LPRewards[index].SetInfo(table[inx]);
					
					++index;
				}
				if(index >= 3)
				{
					break;
				}
			}
			
			Data.RV3_MultiplayRankRewardTable[] rankTable	= Data.DataManager.GetRV3_MultiplayRankRewardTables();
			
			// The rank slots always take the first three rows of the rank reward table, in table
			// order.
			for(int inx = 0; inx < 3; ++inx)
			{
				RaceEndsRewards[inx].SetInfo(rankTable[inx]);
			}
			
		}
		
		public void OnClick_OpenLPRewardList()
		{
			UISystem.UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_MULTI_LP_REWARD_LIST, null);
		}
		
		public void OnClick_OpenRacdeEndsRewardList()
		{
			UISystem.UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_MULTI_SEASON_REWARD_LIST, null);
		}
	}
}
