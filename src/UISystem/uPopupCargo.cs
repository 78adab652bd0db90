/*
 * Shows the player's garage list. OnOpen stores the optional Value, wires the sort selector and
 * the list's car-change callback to this popup, and starts Init. Init fills the header labels and
 * puts the list in its loading state. After a short wait it either limits the list to a group with
 * sorting hidden or shows the sort selector, and then builds the panel. Closing clears the new-car
 * marks.
 */
using Revolt3;
using Revolt3.Library;
using System.Collections;
using UISystem.Cargo;
using UnityEngine;

namespace UISystem
{
	/*
	 * 차고 차량 리스트 팝업
	 */
	public class uPopupCargo : SubUIBase
	{
		public class Value : UIValueBase
		{
			public MyData.Data.RV3_LimitGroupTable limitGroup_ = null;
		}


		[SerializeField]
		private UILabel	labCarCount_, labValue_Total_, labBtn_Material_, labBtn_Total_;

		[SerializeField]
		private GameObject objCargo_, objLoading_;

		public uSelectSortType	sortType_		= null;
		public uCargoList		cargoList_		= null;			

		public Value			myValue_		= null;


		#region INITIALIZE
		public override eSubUI GetUIType() { return eSubUI.SU_POPUP_CARGO; }

		public override IEnumerator OnOpen(UIValueBase _value)
		{
			// A null value opens the full sortable garage.
			myValue_ = (Value)_value;

			sortType_.CarSort_ = SetSort;
			// Changing the car from the list closes this popup.
			cargoList_.carChangeCallback_ = OnBtnClose;

			StartCoroutine(Init());

			return base.OnOpen(_value);
		}
		#endregion

		public override bool IsHideParentUI()
		{
			return true;
		}

		//새로 얻은 차의 상태를 false해준다.
		public override IEnumerator OnClose()
		{
			// Every listed car loses its new flag and the list is emptied, so those cars are not
			// marked new again.
			if (GameManager.Instance.UserData.buyNewCarTableData.Count > 0)
			{
				for (int i = 0; i < GameManager.Instance.UserData.buyNewCarTableData.Count; i++)
				{
					GameManager.Instance.UserData.buyNewCarTableData[i].NewCar_ = false;
				}

				GameManager.Instance.UserData.buyNewCarTableData.Clear();
			}

			return base.OnClose();
		}

		private void SetSort()
		{
			cargoList_.SetSort(uSelectSortType.selectType_);
		}
		
		private IEnumerator Init()
		{
			// 차량 수, 차고 총 가치, 총 창고 수량
			labCarCount_.text  = GameManager.Instance.UserData.CarTableDataList.Count.ToString("00");
			labValue_Total_.text = GameManager.Instance.UserData.CarTableDataList.Count.ToString("#,0");

			string _totalInven = Values.MakeString(
				"[FCCC25FF]",
				GameManager.Instance.UserData.GetTotalInvenCount().ToString("#,0"));
			labBtn_Total_.text = string.Format(GameManager.GetString(Constants.STR.Receipt_Total), _totalInven);
			
			cargoList_.SetLoading(true);

			// The list is filled only after a 0.1 second wait that follows SetLoading(true).
			yield return new WaitForSeconds(0.1f);

			if (myValue_ != null)
			{
				sortType_.gameObject.SetActive(false);
				cargoList_.SetLimitList(myValue_.limitGroup_);
			}
			else
			{
				sortType_.gameObject.SetActive(true);
				sortType_.SetType();
			}

			cargoList_.InitPanel();
		}

		#region CALLBACK
		public void OnClick_Material()
		{
			UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_INVENTORY);
		}
		#endregion
	}
}
