/*
 * Shows one row of the leader-point reward list: the LP threshold, its reward amount, and a
 * completion look once the player's current LP has reached the threshold. Start fills the fixed
 * titles, and Set fills the values for each table row. Each optional widget is checked before use,
 * except the completion label.
 */
using UnityEngine;

using MyData;
using Data = MyData.Data;

namespace Revolt3.UI.Multi
{	
	public class RewardLPItem : MonoBehaviour
	{
		public UISprite Sprite_LeftBG;
		public UISprite Sprite_RightBG;
		public UILabel Label_Title_POINT;
		public UILabel Label_Title_Completion;
		public UILabel Label_LP;
		public UILabel Label_BP;
		
		
		/// <summary>
		/// Titles are set once, apart from the per-row values that Set fills in.
		/// </summary>
		void Start()
		{
			SetText();
		}
		
		void SetText()
		{
			if(Label_Title_POINT)
			{
				Label_Title_POINT.text			= Constants.STR.POINT;
			}
			
			if(Label_Title_Completion)
			{
				Label_Title_Completion.text		= GameManager.GetString(Constants.STR.Completion_comma);
			}
		}

		public void Set(Data.RV3_MultiplayLPRewardTable _Table)
		{			
			// Completion is reached when current LP is at least the threshold: with 1200 LP, a
			// 1000 row shows the completion backboards and a 1500 row shows the plain ones.
			if(Library.Singleton<Mode.MultiMgr>.Instance.Info_.CurrentLP < _Table.LPValue)
			{
				if(Sprite_LeftBG)
				{
					Sprite_LeftBG.spriteName		= "race-rewared_backboared1";
				}
				
				if(Sprite_RightBG)
				{
					Sprite_RightBG.spriteName		= "race-rewared_backboared2";
				}
				
				Label_Title_Completion.gameObject.SetActive(false);
			}
			else
			{
				if(Sprite_LeftBG)
				{
					Sprite_LeftBG.spriteName		= "race-rewared_completion_backboared1";
				}
				
				if(Sprite_RightBG)
				{
					Sprite_RightBG.spriteName		= "race-rewared_completion_backboared2";
				}
				
				Label_Title_Completion.gameObject.SetActive(true);
			}
			
			if(Label_LP)
			{
				// "###,##0" always prints at least one digit and adds group separators, so 0 gives
				// "0" and 12345 gives "12,345" (the separator follows the culture).
				Label_LP.text						= _Table.LPValue.ToString("###,##0");
			}
			
			if(Label_BP)
			{
				Label_BP.text						= _Table.LPRewardValue.ToString("###,##0");
			}
		}
	}
}
