/*
 * Drives one entry in the limit race-group list. Set decides whether the group is open from
 * whether the player owns its entry cars, then shows either a cleared percentage or a lock. IsOpen
 * and the raw clear count saved by Set are what OnClick_Select uses later, so Set must run before
 * any click. An open group opens the stage-select popup with its clear count, and a locked one
 * opens the popup for the group's cars.
 */
using UnityEngine;

using MyData;
using Data = MyData.Data;

namespace Revolt3.UI.Limit
{
	public class RaceSelectItem : MonoBehaviour
	{
		[SerializeField]
		UILabel				Label_RaceName;
		[SerializeField]
		UILabel				Label_BattingAverage;
		
		[SerializeField]	
		MyUITexture Tex_Icon;
		[SerializeField]	
		MyUITexture Tex_Icon_Gray;

		[SerializeField]	
		UISprite box_;
		[SerializeField]	
		GameObject objSelect_;
		[SerializeField]	
		Color boxColor_;
		[SerializeField]	
		GameObject objInfo_;
		[SerializeField]	
		GameObject objLock_;
		
		/// <summary>
		/// True when CheckHaveCar accepts the group's six entry cars; it decides both the layout
		/// and what a click opens.
		/// </summary>
		public bool IsOpen { get; private set; }
		/// <summary>
		/// Cleared stages as a whole-number percentage of Constants.Limit.MaxStageCount; it is 0
		/// for a locked group.
		/// </summary>
		public int ClearStageCount { get; private set; }
		private Data.RV3_LimitGroupTable Table_ = null;
		/// <summary>
		/// Raw number of cleared stages, passed on to the stage-select popup.
		/// </summary>
		private int ClearCount_ = 0;

		
		public void Set(Data.RV3_LimitGroupTable _Table)
		{
			Table_				= _Table;
			Label_RaceName.text	= GameManager.GetString(Table_.GroupString);
			
			// Starts closed so that each call sets the state again when the item is reused for
			// another table.
			IsOpen	= false;

			if(GameManager.Instance.UserData.CheckHaveCar(new int[]{Table_.EnterCar1, Table_.EnterCar2, Table_.EnterCar3, Table_.EnterCar4, Table_.EnterCar5, Table_.EnterCar6}) == true)
			{
				IsOpen	= true;
			}
			
			ClearCount_			= 0;
			ClearStageCount		= 0;
			if(IsOpen)
			{
				// クリアカウント数計算
				objInfo_.SetActive(true);
				objLock_.SetActive(false);

				Tex_Icon.mainTexture				= ResourceManager.Instance.LoadLimitIcon(Table_.GroupImg);
				// The group's stages use consecutive IDs from StartID up to StartID +
				// MaxStageCount - 1, and only a clear state of exactly 1 counts as cleared.
				for(int _Index = 0; _Index < Constants.Limit.MaxStageCount; ++_Index)
				{
					if(GameManager.Instance.UserData.GetCampaignClearState(Table_.StartID + _Index) == 1)
					{
						++ClearCount_;
					}
				}

				// Integer division truncates: with 3 of 7 stages cleared this gives 300 / 7 = 42.
				ClearStageCount = (ClearCount_ * 100) / Constants.Limit.MaxStageCount;
				Label_BattingAverage.text = string.Format(GameManager.GetString(Constants.STR.BattingAverage), ClearStageCount.ToString("0"));
			}
			else
			{
				objInfo_.SetActive(false);
				objLock_.SetActive(true);
				// A locked group loads the same icon into both the normal and the gray texture.
				Tex_Icon_Gray.mainTexture		= Tex_Icon.mainTexture = ResourceManager.Instance.LoadLimitIcon(Table_.GroupImg);
			}
		}

		
		public void SetSelect(bool _select)
		{
			if(_select)
			{
				box_.color = Values.white_;
			}
			else
			{
				box_.color = boxColor_;
			}
			objSelect_.SetActive(_select);
		}
		
		
		public void OnClick_Select()
		{
			// A locked group shows which cars unlock it, not its stages.
			if(!IsOpen)
			{
				OnClick_GroupCar();
			}
			else
			{
				var param				= new UISystem.uLimit_StageSelect.Value(Table_, ClearCount_);
				UISystem.UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_LIMIT_STAGE_SELECT, param);
				
			}
		}
		
		
		public void OnClick_GroupCar()
		{
			var param				= new UISystem.uLimit_GroupCar.Value(Table_);
			UISystem.UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_LIMIT_GROUP_CAR, param);
		}
	}
}
