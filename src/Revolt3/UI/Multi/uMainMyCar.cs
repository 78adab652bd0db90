/*
 * Shows the player's selected car on the multiplayer main screen and keeps it current through the
 * user data's selection-changed event. Start subscribes to the event and OnDestroy removes the
 * subscription. Buttons open the car list popup or the info popup for the selected car.
 */
using UnityEngine;

using MyData;
using Data = MyData.Data;

namespace Revolt3.UI.Multi
{
	public class uMainMyCar : MonoBehaviour
	{
		public UILabel Label_Title_MyCar;
		public UILabel Label_Title_CarSelect;
		public UISystem.uItemCarInfo_Mode myCar_;
		
		
		void OnDestroy()
		{
			// During teardown the GameManager may already be gone, so the handler is only removed
			// while it still exists.
			if(GameManager.Instance != null)
			{
				GameManager.Instance.UserData.onChangeSelectedMyCar -= SetCarInfo;
			}
		}
		
		void Start ()
		{
			SetTitle();
			
			// SetCarInfo is added as a handler so any later change of the selected car redraws the
			// card.
			GameManager.Instance.UserData.onChangeSelectedMyCar += SetCarInfo;

			// With no selected car yet, the first draw is skipped and the change event fills the
			// card later.
			if(GameManager.Instance == null || GameManager.Instance.UserData == null || GameManager.Instance.UserData.SelectedCarTableData == null)
			{
				return;
			}
			
			SetCarInfo();
		}
		
		
		void SetTitle()
		{
			Label_Title_MyCar.text		= GameManager.GetString(Constants.STR.MYCAR);
			Label_Title_CarSelect.text	= GameManager.GetString(Constants.STR.CARSELECT);
		}
		
		public void SetCarInfo()
		{
			myCar_.SetCar(GameManager.Instance.UserData.SelectedCarTableData);
		}
		
		public void OnClick_SelectCar()
		{
			UISystem.UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_CARGO, null);
		}
		
		public void OnClick_CarInfo()
		{
			// The info popup receives the car selected at the moment of the click.
			UISystem.uPopupCargo_Info.Value param	= new UISystem.uPopupCargo_Info.Value(GameManager.Instance.UserData.SelectedCarTableData);
			UISystem.UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_CARGO_INFO, param);
		}
	}
}
