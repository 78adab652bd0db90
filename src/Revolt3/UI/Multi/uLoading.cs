/*
 * Fills the multiplayer loading screen with the season number and one name plate for each player
 * in the match. Titles are localized again on every enable, while the player data is read once in
 * Start from the multiplayer manager's current user list. Slots past the number of players are
 * hidden.
 */
using UnityEngine;

namespace Revolt3.UI.Multi
{
	public class uLoading : MonoBehaviour
	{
		public UILabel Label_Title_MultiplayRace;
		public UILabel Label_Title_No;
		public UILabel Label_Title_Track;
		public UILabel Label_Title_PLAYERS;
		public UILabel Label_No;
		public UILabel Label_Mode;
		public UILabel Label_Tip;
		/// <summary>
		/// One slot for each possible player; the loop in Set expects Constants.Multi.MaxUserCount
		/// entries here.
		/// </summary>
		public uUserName[] UserInfos = new uUserName[Constants.Multi.MaxUserCount];
		
		
		int PlayerCount = 0;
		
		/// <summary>
		/// Unity runs OnEnable before Start, so the titles are in place before the player list is
		/// filled.
		/// </summary>
		void OnEnable ()
		{
			SetTitle();
		}
		
		void Start()
		{
			Set();
		}
		
		void SetTitle()
		{
			if(Label_Title_MultiplayRace)
			{
				Label_Title_MultiplayRace.text	= GameManager.GetString(Constants.STR.MULTIPLAYRACE);	
			}
			
			if(Label_Title_No)
			{
				Label_Title_No.text				= GameManager.GetString(Constants.STR.NumberNo);
			}
			
			if(Label_Title_Track)
			{
				Label_Title_Track.text			= GameManager.GetString(Constants.STR.TRACK_comma);
			}
			
			if(Label_Title_PLAYERS)
			{
				Label_Title_PLAYERS.text		= GameManager.GetString(Constants.STR.PLAYERS_comma);
			}
		}
		
		void Update()
		{
			
		}
		
		void Set()
		{
			if(Label_No)
			{
				Label_No.text			= Library.Singleton<Mode.MultiMgr>.Instance.Info_.TodaySeasonNum.ToString("0");
			}
			
			// Counts the players in the user list as it is now; later changes to the list are not
			// shown unless Set runs again.
			PlayerCount					= Library.Singleton<Mode.MultiMgr>.Instance.UserList.Count;
			
			for(int _Index = 0; _Index < Constants.Multi.MaxUserCount; ++_Index)
			{
				// Slots up to the list's count show that user's picture URL, flag and name; later
				// slots are turned off, so with 3 players and 6 slots, slots 3 to 5 are hidden.
				if(_Index < Library.Singleton<Mode.MultiMgr>.Instance.UserList.Count)
				{
					this.UserInfos[_Index].Set(
					Library.Singleton<Mode.MultiMgr>.Instance.UserList[_Index].pic_url,
					Library.Singleton<Mode.MultiMgr>.Instance.UserList[_Index].nationflag,
					Library.Singleton<Mode.MultiMgr>.Instance.UserList[_Index].name,
					false);
				}
				else
				{
					this.UserInfos[_Index].gameObject.SetActive(false);
				}
			}
		}
	}
}
