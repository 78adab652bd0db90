/*
 * Shows the player's multiplayer status: season number, current and today's BP and LP, position
 * and race count. Update polls the multiplayer manager's info every frame and compares each value
 * with a cached copy, so a label is only rewritten when its source value changes. Start resets the
 * labels to "0" and the caches to 0, which keeps the two in step. Because of that, a source value
 * that is still 0 needs no redraw. The ranking button opens the ranking popup on the multiplayer
 * tab.
 */
using UnityEngine;

namespace Revolt3.UI.Multi
{
	public class uMainTop : MonoBehaviour
	{
		public UILabel Label_Title_MultiplayRace;
		public UILabel Label_Title_No;
		public UILabel Label_Title_MyCurrentReward;
		public UILabel Label_Title_MyPos;
		public UILabel Label_Title_Race;
		public UILabel Label_Title_TodayReward;
		
		public UILabel Label_No;
		public UILabel Label_CurrentBP;
		public UILabel Label_CurrentLP;
		public UILabel Label_MyPos;
		public UILabel Label_RaceCount;
		public UILabel Label_TodayBP;
		public UILabel Label_TodayLP;
		
		/// <summary>
		/// Cached copies of the last values drawn; Update compares against these to decide which
		/// labels need new text.
		/// </summary>
		int TodaySeasonNum_ = 0;
		int currentBP_ = 0;
		int currentLP_ = 0;
		int myPos_ = 0;
		int raceCount_ = 0;
		int todayBP_ = 0;
		int todayLP_ = 0;
		
		/// <summary>
		/// Labels and caches start at matching zeros, so the first Update only rewrites values that
		/// are not 0.
		/// </summary>
		void Start ()
		{			
			SetTitle();
			
			Label_No.text				= "0";
			Label_CurrentBP.text		= "0";
			Label_CurrentLP.text		= "0";
			Label_MyPos.text			= "0";
			Label_RaceCount.text		= "0";
			Label_TodayBP.text			= "0";
			Label_TodayLP.text			= "0";
			
			TodaySeasonNum_				= 0;
			currentBP_ 					= 0;
			currentLP_ 					= 0;
			myPos_ 						= 0;
			raceCount_ 					= 0;
			todayBP_ 					= 0;
			todayLP_ 					= 0;
		}
		
		void SetTitle()
		{
			Label_Title_MultiplayRace.text			= GameManager.GetString(Constants.STR.MULTIPLAYRACE);
			Label_Title_No.text						= GameManager.GetString(Constants.STR.NumberNo);
			Label_Title_MyCurrentReward.text		= GameManager.GetString(Constants.STR.MyCURRENTREWARD);
			Label_Title_MyPos.text					= GameManager.GetString(Constants.STR.MYPOS);
			Label_Title_Race.text					= GameManager.GetString(Constants.STR.Race);
			Label_Title_TodayReward.text			= GameManager.GetString(Constants.STR.TODAYREWARD);
		}
		
		/// <summary>
		/// Each value is read from the multiplayer info, compared and stored separately. For
		/// example, if CurrentLP changes from 0 to 2500, only Label_CurrentLP is set, to "2,500".
		/// </summary>
		void Update()
		{
			if(TodaySeasonNum_ != Library.Singleton<Mode.MultiMgr>.Instance.Info_.TodaySeasonNum)
			{
				TodaySeasonNum_							= Library.Singleton<Mode.MultiMgr>.Instance.Info_.TodaySeasonNum;
				// The season number uses "0" with no group separators, while the other values use
				// "###,##0".
				Label_No.text							= TodaySeasonNum_.ToString("0");
			}
			
			if(currentBP_ != Library.Singleton<Mode.MultiMgr>.Instance.Info_.CurrentBP)
			{
				currentBP_								= Library.Singleton<Mode.MultiMgr>.Instance.Info_.CurrentBP;
				Label_CurrentBP.text					= currentBP_.ToString("###,##0");
			}
			
			if(currentLP_ != Library.Singleton<Mode.MultiMgr>.Instance.Info_.CurrentLP)
			{
				currentLP_								= Library.Singleton<Mode.MultiMgr>.Instance.Info_.CurrentLP;
				Label_CurrentLP.text					= currentLP_.ToString("###,##0");
			}
			
			if(myPos_ != Library.Singleton<Mode.MultiMgr>.Instance.Info_.MyPos)
			{
				myPos_									= Library.Singleton<Mode.MultiMgr>.Instance.Info_.MyPos;
				Label_MyPos.text						= myPos_.ToString("###,##0");
			}
			
			if(raceCount_ != Library.Singleton<Mode.MultiMgr>.Instance.Info_.RaceCount)
			{
				raceCount_								= Library.Singleton<Mode.MultiMgr>.Instance.Info_.RaceCount;
				Label_RaceCount.text					= raceCount_.ToString("###,##0");
			}
			
			if(todayBP_ != Library.Singleton<Mode.MultiMgr>.Instance.Info_.TodayBP)
			{
				todayBP_								= Library.Singleton<Mode.MultiMgr>.Instance.Info_.TodayBP;
				Label_TodayBP.text						= todayBP_.ToString("###,##0");
			}
			
			if(todayLP_ != Library.Singleton<Mode.MultiMgr>.Instance.Info_.TodayLP)
			{
				todayLP_								= Library.Singleton<Mode.MultiMgr>.Instance.Info_.TodayLP;
				Label_TodayLP.text						= todayLP_.ToString("###,##0");
			}
		}
		
		public void OnClick_OpenRanking()
		{
			// The ranking popup is opened with the multiplayer tab selected.
			UISystem.uRankingMain.Value param	= new UISystem.uRankingMain.Value(Ranking.eTAB_TYPE.Multi);
			UISystem.UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_RANKING, param);
		}
		
	}
}
