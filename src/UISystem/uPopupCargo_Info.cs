/*
 * Shows one car's details with either a class-up or a get-new-car action. Init loads the car's kit
 * item into the material list and then branches on ownership: owned cars get the class-up logic,
 * others the new-car logic. The class-up result goes to the piece info view. Init is subscribed to
 * material changes while the popup is open, so it refreshes as materials change.
 */
using Revolt3;
using System.Collections;
using UISystem.Cargo;
using UISystem.Inventory;
using UnityEngine;

namespace UISystem
{
	/*
	 * 차량 정보 팝업
	 */
	public class uPopupCargo_Info : SubUIBase
	{
		public class Value : UIValueBase
		{
			public Revolt3.Car.CarTableData carTable_;

			public Value(Revolt3.Car.CarTableData _table)
			{
				carTable_ = _table;
			}
		}


		[SerializeField]
		private uPieceInfo pieceInfo_;

		[SerializeField]
		private uFindMaterialList materialList_;

		[SerializeField]
		private GameObject
			objBtnClassUp_,
			objBtnNewCar_;

		[SerializeField]
		private uWidgetWithLabel wwlPrice_;

		[SerializeField]
		private UILabel labMsg_;

		private Value myValue_;


		#region INITIALIZE
		public override eSubUI GetUIType() { return eSubUI.SU_POPUP_CARGO_INFO; }

		public override IEnumerator OnOpen(UIValueBase _value)
		{
			GameManager.Instance.UserData.OnChangeInventoryMaterials += Init;

			myValue_ = (Value)_value;
			Init();

			return base.OnOpen(_value);
		}


		public override IEnumerator OnClose()
		{
			// Undoes the += in OnOpen; without it Init would still run after the popup closes.
			GameManager.Instance.UserData.OnChangeInventoryMaterials -= Init;
			return base.OnClose();
		}
		#endregion

		public override bool IsHideParentUI()
		{
			return true;
		}

		private void Init()
		{
			MyData.Data.RV3_ItemTable itemTable = MyData.Data.DataManager.GetRV3_ItemTable(myValue_.carTable_.BodyTable.CarKitID);
			materialList_.Set(itemTable);

			Debug.Log("Joint : " + myValue_.carTable_.CarJointID + ", PieceItem : " + itemTable.ID
				+ "\nSTEP ID : " + myValue_.carTable_.OperationLV + ", " + myValue_.carTable_.ControlLV + ", " + myValue_.carTable_.TireLV);

			// Stays false for cars the player does not own.
			bool classUp = false;
			if (GameManager.Instance.UserData.CheckHaveCar(myValue_.carTable_.CarJointID))
				classUp = SetBtn_ClassUp();
			else
				SetBtn_NewCar();

			pieceInfo_.Set(myValue_.carTable_, classUp);
		}

		/// <summary>
		/// Returns whether class-up is possible now. At or past BodyEndGrade the button is hidden
		/// and false is returned. Otherwise the cost comes from the upgrade row for UpgradeLV, and
		/// class-up unlocks when the kit count reaches CarUpgradeValue. With 10 needed and 7 held,
		/// the button and price hide and the locked message shows.
		/// </summary>
		private bool SetBtn_ClassUp()
		{
			objBtnNewCar_.gameObject.SetActive(false);

			int upgradeLv = GameManager.Instance.UserData.GetUpgradeLevel(myValue_.carTable_);
			if (upgradeLv >= myValue_.carTable_.BodyTable.BodyEndGrade)
			{
				objBtnClassUp_.gameObject.SetActive(false);
				return false;
			}
			else
			{
				objBtnClassUp_.gameObject.SetActive(true);

				MyData.Data.RV3_CarUpgradeTable upgradeTable = MyData.Data.DataManager.GetRV3_CarUpgradeTable(myValue_.carTable_.UpgradeLV);

				int invenCnt = GameManager.Instance.UserData.GetInvenCount(myValue_.carTable_.BodyTable.CarKitID);

				wwlPrice_.text_ = upgradeTable.CarUpgradeCostValue.ToString("#,0");
				labMsg_.text = Constants.STR.CarInfo_Upgrade_OpenMsg;

				bool isUnlock = invenCnt >= upgradeTable.CarUpgradeValue;

				objBtnClassUp_.SetActive(isUnlock);
				wwlPrice_.gameObject.SetActive(isUnlock);
				labMsg_.cachedGameObject.SetActive(!isUnlock);

				return isUnlock;
			}
		}

		private void SetBtn_NewCar()
		{
			objBtnNewCar_.gameObject.SetActive(true);
			objBtnClassUp_.gameObject.SetActive(false);

			// Same kit-count test against CarKitValue: with 5 needed and 5 held, the button shows
			// and the message hides.
			int invenCnt = GameManager.Instance.UserData.GetInvenCount(myValue_.carTable_.BodyTable.CarKitID);
			if (invenCnt >= myValue_.carTable_.BodyTable.CarKitValue)
			{
				objBtnNewCar_.SetActive(true);
				labMsg_.cachedGameObject.SetActive(false);
			}
			else
			{
				objBtnNewCar_.SetActive(false);
				labMsg_.text = Constants.STR.CarInfo_NewCar_OpenMsg;
				labMsg_.cachedGameObject.SetActive(true);
			}
		}


		#region CALLBACK
		public void OnClick_ClassUp()
		{
			UIManager.Instance.PreLoadSubUI(eSubUI.SU_EFFECT_CLASSUP);

			// The effect UI is preloaded first and opened only from the success callback.
			NetworkManager.Instance.CarUpgrade(myValue_.carTable_.CarJointID, 0, 0, ePartsType.ClassUp, () =>
			{
				uEffectClassUp.Value value = new uEffectClassUp.Value(myValue_.carTable_.CarJointID);
				UIManager.Instance.OpenSubUI(eSubUI.SU_EFFECT_CLASSUP, value);
			});
		}


		public void OnClick_NewCar()
		{
			UIManager.Instance.PreLoadSubUI(eSubUI.SU_EFFECT_NEWCAR);

			NetworkManager.Instance.GetNewCar(myValue_.carTable_.BodyTable.ID, () =>
			{
				NewCarValue value = new NewCarValue(true, myValue_.carTable_.CarJointID);
				UIManager.Instance.OpenSubUI(eSubUI.SU_SCENARIO_NEWCAR, value);
			});
		}
		#endregion
	}
}
