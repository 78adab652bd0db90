using System.Collections;
using Revolt3;
using Revolt3.Car;
using UISystem.Cargo;
using UnityEngine;

namespace UISystem
{
	/// <summary>
	/// Class-up effect: the car's name and its new class, then it closes by itself after the
	/// effect time and runs the callback, if any.
	/// </summary>
	public class uEffectClassUp : SubUIBase
	{
		public class Value : UIValueBase
		{
			public int jointID_;
			public DelegateDefault callback_;

			public Value(int _jointID, DelegateDefault _callback = null)
			{
				jointID_ = _jointID;
				callback_ = _callback;
			}
		}

		[SerializeField] private UILabel labName_;
		[SerializeField] private uSetClass setClass_;
		[SerializeField] private float effectTime_ = 2.5f;

		private Value value_;

		public override eSubUI GetUIType()
		{
			return eSubUI.SU_EFFECT_CLASSUP;
		}

		public override IEnumerator OnOpen(UIValueBase _value)
		{
			value_ = (Value)_value;

			// The server reply has been applied, so the owned car already holds its new class.
			CarTableData carTable = GameManager.Instance.UserData.GetHaveCarTable(value_.jointID_);
			labName_.text = GameManager.GetString(carTable.BodyTable.CarBodyName);
			setClass_.Set(carTable);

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
