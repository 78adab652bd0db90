using System.Collections;
using Revolt3;
using Revolt3.Car;
using UnityEngine;

namespace UISystem
{
	/// <summary>
	/// New-car effect after the new-car scenario: the car's name, body type and icon, then it
	/// closes by itself after the effect time and runs the value's callback (the showroom).
	/// </summary>
	public class uEffectNewCar : SubUIBase
	{
		[SerializeField] private UILabel labName_;
		[SerializeField] private UILabel labBodyType_;
		[SerializeField] private MyUITexture texCar_;
		[SerializeField] private float effectTime_ = 2.5f;

		private NewCarValue value_;

		public override eSubUI GetUIType()
		{
			return eSubUI.SU_EFFECT_NEWCAR;
		}

		public override IEnumerator OnOpen(UIValueBase _value)
		{
			value_ = (NewCarValue)_value;

			CarTableData carTable = GameManager.Instance.UserData.GetHaveCarTable(value_.jointID_);
			labName_.text = GameManager.GetString(carTable.BodyTable.CarBodyName);
			labBodyType_.text = carTable.BodyTable.BodyType.ToString().ToUpper();
			BundleMgr.Ins.LoadCarIcon(texCar_, carTable.BodyTable.CarBodyIcon, null, true);

			StartCoroutine(SetEffect());

			return base.OnOpen(_value);
		}

		public override void OnBtnClose()
		{
			UIManager.Instance.CloseSubUI(value_.callback_, 1);
		}

		/// <summary>
		/// The effect is not skipped: it closes only when its time is up.
		/// </summary>
		public override void OnKeyEscape()
		{
		}

		private IEnumerator SetEffect()
		{
			yield return new WaitForSeconds(effectTime_);

			OnBtnClose();
		}
	}
}
