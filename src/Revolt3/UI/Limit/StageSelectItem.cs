using UnityEngine;

using MyData;
using Data = MyData.Data;

namespace Revolt3.UI.Limit
{
	public class StageSelectItem : MonoBehaviour
	{
		/// <summary>
		/// Exactly one of these three objects is active after Set: cleared, playable or locked.
		/// </summary>
		public GameObject goClear;
		public GameObject goUnLocked;
		public GameObject goLocked;
		
		/// <summary>
		/// Set decides this value, and OnClick_Select ignores clicks while it is false.
		/// </summary>
		bool IsOpen;
		
			
		Data.RV3_CampaignModeTable Table_ = null;
		Data.RV3_LimitGroupTable GroupTable_ = null;
		int GroupSlot_ = 0;
		
		
		/// <summary>
		/// Maps the stage's clear state to its look: -1 is locked, 0 is open but not cleared, and
		/// any other value is cleared. The group and slot are kept for the popup.
		/// </summary>
		public void Set(Data.RV3_LimitGroupTable _GroupTable, int _GroupSlot, int _TableID)
		{
			this.GroupTable_	= _GroupTable;
			this.GroupSlot_		= _GroupSlot;
			
			
			var clearState		= GameManager.Instance.UserData.GetCampaignClearState(_TableID);
			
			IsOpen = false;
			if(clearState == -1)
			{
				goClear.SetActive(false);
				goUnLocked.SetActive(false);
				goLocked.SetActive(true);
			}
			else if(clearState == 0)
			{
				goClear.SetActive(false);
				goUnLocked.SetActive(true);
				goLocked.SetActive(false);
				IsOpen = true;
			}
			else
			{
				goClear.SetActive(true);
				goUnLocked.SetActive(false);
				goLocked.SetActive(false);
				IsOpen = true;
			}
			
			
			// The stage table is loaded whatever the state, but only an open stage can pass it on.
			Table_				= Data.DataManager.GetRV3_CampaignModeTable (_TableID);
		}	
		
		
		public void OnClick_Select()
		{
			if(!IsOpen)
			{
				return;
			}
					
			// The main limit popup gets the group, the slot and this stage's table.
			UISystem.uLimit_Main.LimitValue param	= new UISystem.uLimit_Main.LimitValue(GroupTable_, GroupSlot_, Table_);
			UISystem.UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_LIMIT_MAIN, param);
		}
	}
}
