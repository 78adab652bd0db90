using Revolt3;
using Revolt3.Car;
using UnityEngine;

namespace UISystem.Upgrade
{
	/// <summary>
	/// One part of the selected car (type_: operation, control or tire): its icon (objIcon_ indexed
	/// by the part type), its step and the mark when it can be upgraded.
	/// </summary>
	public class uUpgradeItem : MonoBehaviour
	{
		public ePartsType type_;

		[SerializeField] private GameObject[]	objIcon_;
		[SerializeField] private UILabel		labStep_;
		[SerializeField] private GameObject		objNew_;

		public void Init()
		{
			CarTableData car = GameManager.Instance.UserData.SelectedCarTableData;

			for (int i = 0; i < objIcon_.Length; ++i)
			{
				objIcon_[i].SetActive(i == (int)type_);
			}

			int step;
			if (type_ == ePartsType.Body)
				step = car.operationLevel;
			else if (type_ == ePartsType.Control)
				step = car.controlLevel;
			else
				step = car.tireLevel;
			labStep_.text = step.ToString();

			objNew_.SetActive(uUpgrade.CheckUpgradeParts(car, type_));
		}
	}
}
