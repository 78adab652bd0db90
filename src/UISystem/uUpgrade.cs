using System.Collections;
using MyData.Data;
using Revolt3;
using Revolt3.Car;
using static Revolt3.Constants;
using UISystem.Upgrade;
using UnityEngine;

namespace UISystem
{
	/// <summary>
	/// Upgrade screen: the selected car's three part items and its stats. The part items are kept
	/// in statics while the screen is open, so the part popups can refresh them after a step-up.
	/// </summary>
	public class uUpgrade : MainUIBase
	{
		[SerializeField] private uUpgradeItem operationItem_;
		[SerializeField] private uUpgradeItem controlItem_;
		[SerializeField] private uUpgradeItem tireItem_;
		[SerializeField] private uUpgradeState upgradeState_;
		[SerializeField] private GameObject objUI_;

		private static uUpgrade ins_ = null;

		public static uUpgradeItem OperationItem_ { get; private set; }
		public static uUpgradeItem ControlItem_ { get; private set; }
		public static uUpgradeItem TireItem_ { get; private set; }
		public static GameObject UI_ { get; private set; }

		public override eMainUI GetUIType()
		{
			return eMainUI.MU_UPGRADE;
		}

		public override IEnumerator OnOpen(UIValueBase _value)
		{
			ins_ = this;
			OperationItem_ = operationItem_;
			ControlItem_ = controlItem_;
			TireItem_ = tireItem_;
			UI_ = objUI_;

			operationItem_.type_ = ePartsType.Body;
			controlItem_.type_ = ePartsType.Control;
			tireItem_.type_ = ePartsType.Tire;

			// Finds the bars and refreshes the car info, which calls SetUpgradeInfo for this screen.
			LobbyManager.Instance.OutGameUISetting();

			GameManager.Instance.ShowLoading(false);
			yield return null;
		}

		public override IEnumerator OnClose()
		{
			ins_ = null;
			OperationItem_ = null;
			ControlItem_ = null;
			TireItem_ = null;
			UI_ = null;
			yield return null;
		}

		public void OnClick_Operation()
		{
			UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_UPGRADE_PARTS, new uPopupUpgrade_Parts.Value(ePartsType.Body));
		}

		public void OnClick_Control()
		{
			UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_UPGRADE_PARTS, new uPopupUpgrade_Parts.Value(ePartsType.Control));
		}

		public void OnClick_Tire()
		{
			UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_UPGRADE_PARTS, new uPopupUpgrade_Parts.Value(ePartsType.Tire));
		}

		public override void OnBtnClose()
		{
			UIManager.Instance.OpenMainUI(eMainUI.MU_LOBBY);
		}

		public override void OnKeyEscape()
		{
			OnBtnClose();
		}

		/// <summary>
		/// Rebuilds the part items and the stats from the selected car. Does nothing while the screen
		/// is closed.
		/// </summary>
		public static void SetUpgradeInfo()
		{
			if (ins_ == null)
				return;

			OperationItem_.Init();
			ControlItem_.Init();
			TireItem_.Init();
			ins_.upgradeState_.Set(GameManager.Instance.UserData.SelectedCarTableData, false);
		}

		/// <summary>
		/// True when any part of an owned car can take a material, step up or class up.
		/// </summary>
		public static bool CheckUpgrade(CarTableData _car)
		{
			if (_car == null || !GameManager.Instance.UserData.CheckHaveCar(_car.CarJointID))
				return false;

			for (int i = 0; i < 4; ++i)
			{
				if (CheckUpgradeParts(_car, (ePartsType)i))
					return true;
			}
			return false;
		}

		public static bool CheckUpgradeCars()
		{
			var cars = GameManager.Instance.UserData.CarTableDataList;
			for (int i = 0; i < cars.Count; ++i)
			{
				if (CheckUpgrade(cars[i]))
					return true;
			}
			return false;
		}

		/// <summary>
		/// A part can be upgraded when an empty slot's material is in the inventory (the rule of
		/// uMaterialItem's upgrade mark) or its first three slots are filled for a step-up. Class-up
		/// needs the kits of the next class.
		/// </summary>
		public static bool CheckUpgradeParts(CarTableData _car, ePartsType _type)
		{
			if (_car == null)
				return false;

			if (_type == ePartsType.ClassUp)
			{
				int upgradeLv = GameManager.Instance.UserData.GetUpgradeLevel(_car);
				if (upgradeLv >= _car.BodyTable.BodyEndGrade)
					return false;

				RV3_CarUpgradeTable upgradeTable = DataManager.GetRV3_CarUpgradeTable(_car.UpgradeLV);
				return upgradeTable != null && GameManager.Instance.UserData.GetInvenCount(_car.BodyTable.CarKitID) >= upgradeTable.CarUpgradeValue;
			}

			BaseStep step;
			int[] slots;
			if (_type == ePartsType.Body)
			{
				step = _car.OperationStepData;
				slots = _car.operationStep;
			}
			else if (_type == ePartsType.Control)
			{
				step = _car.ControlStepData;
				slots = _car.controlStep;
			}
			else
			{
				step = _car.TireStepData;
				slots = _car.tireStep;
			}

			if (step.Step >= GlobalWeight_INT.PartsMaxLevel)
				return false;

			int filled = 0;
			for (int i = 0; i < 3; ++i)
			{
				filled += slots[i];
			}
			if (filled >= step.MaxStepCount)
				return true;

			for (ePartsPostion pos = ePartsPostion.Parts1; pos <= ePartsPostion.JumpParts; ++pos)
			{
				if (slots[(int)pos - 1] == 1)
					continue;
				if (pos == ePartsPostion.JumpParts && step.Step >= GlobalWeight_INT.PartsMaxLevel - 1)
					continue;

				RV3_ItemTable material = step.GetMaterialType(pos);
				if (material != null && GameManager.Instance.UserData.GetInvenCount(material.ID) >= step.GetMaterialCost(pos))
					return true;
			}
			return false;
		}
	}
}
