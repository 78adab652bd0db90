/*
 * Confirms a switch of the selected car. OnOpen looks up the owned car for the joint ID in Value
 * and shows the current car beside it, with a message naming the new body. Confirm sends the
 * choice to the server and closes at once. If the server's reply reports a change, the selected
 * joint is updated and the main-car view swaps cars with the caller's callback.
 */
using Revolt3;
using System.Collections;
using UISystem.Cargo;
using UnityEngine;

namespace UISystem
{
	/*
	 * 차량 교체 팝업
	 */
	public class uPopupCargo_Change : SubUIBase
	{
		public class Value : UIValueBase
		{
			public int changeCarJoint_ = 0;
			public DelegateDefault callback_ = null;

			public Value(int _changeCarJoint, DelegateDefault _callback)
			{
				changeCarJoint_	= _changeCarJoint;
				callback_		= _callback;
			}
		}


		[SerializeField]
		private uCarChangeItem	itemOld_	= null, 
								itemNew_	= null;

		[SerializeField]
		private UILabel labMsg_	= null;

		private Value					myValue_		= null;
		private Revolt3.Car.CarTableData		newCarTable_	= null;


		#region INITIALIZE
		public override eSubUI GetUIType() { return eSubUI.SU_POPUP_CARGO_CHANGE; }

		public override IEnumerator OnOpen(UIValueBase _value)
		{
			myValue_		= (Value)_value;
			// The later BodyTable and CarJointID reads assume this lookup finds an owned car.
			newCarTable_	= GameManager.Instance.UserData.GetHaveCarTable(myValue_.changeCarJoint_);

			itemOld_.Set(GameManager.Instance.UserData.SelectedCarTableData);
			itemNew_.Set(GameManager.Instance.UserData.SelectedCarTableData, newCarTable_);
			
			labMsg_.text = string.Format(Constants.STR.CarChange,
				GameManager.GetString(newCarTable_.BodyTable.CarBodyName));

			return base.OnOpen(_value);
		}
		#endregion


		#region CALLBACK
		public void OnClick_Confirm()
		{
			NetworkManager.Instance.CarSelect(newCarTable_.CarJointID, (bool _change) => 
			{
				// Nothing changes locally when the server reports no change or when no main-car
				// view exists.
				if (_change == true && Revolt3.UI.UIMainCar.Ins != null)
				{
					GameManager.Instance.UserData.SelectedMyCarJoint = myValue_.changeCarJoint_;

					if(uCargoList.Instance != null) uCargoList.Instance.SetLoading(true);
					Revolt3.UI.UIMainCar.Ins.ChangeCar(myValue_.callback_);
				}
			});

			OnBtnClose();
		}
		
		public void OnClick_Cancle()
		{
			OnBtnClose();
		}
		#endregion
	}
}
