/*
 * This popup shows a wait state when opened and switches to a ready state two seconds later.
 * Pressing play opens the result popup, passing a fixed coin reward in the nested value type.
 */
using System.Collections;
using UnityEngine;
using Revolt3;

namespace UISystem
{
    public class uPopupWatchEarn : SubUIBase
    {
		#region LocTable
		[SerializeField] private UILabel labTitle_;
		[SerializeField] private UILabel labBtnDone_;
		[SerializeField] private UILabel labWait_;
		#endregion

		[SerializeField] private GameObject objWait_;
		[SerializeField] private GameObject objReady_;

		/// <summary>
		/// Both states start hidden, so only OnOpen's wait state is visible until the delayed
		/// switch.
		/// </summary>
		private void Awake()
		{
			objWait_.SetActive(false);
			objReady_.SetActive(false);
		}

		public override eSubUI GetUIType()
		{
			return eSubUI.SU_POPUP_WATCHEARN;
		}

		public override IEnumerator OnOpen(UIValueBase _value)
		{
			objWait_.SetActive(true);

			// PlayReady is called by its string name after two seconds, so renaming that method
			// stops the switch to the ready state without any compile error.
			Invoke("PlayReady", 2f);

			return base.OnOpen(_value);
		}

		public void OnClick_Play()
		{
			var value = new ResultValue(1000, eAssetType.COIN);

			UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_WATCHEARN_RESULT, value);
		}

		void PlayReady()
		{
			objWait_.SetActive(false);
			objReady_.SetActive(true);
		}

		#region Value
		public class ResultValue : UIValueBase
		{
			public eAssetType type_;
			public int value_;

			public ResultValue(int _value, eAssetType _type)
			{
				type_ = _type;
				value_ = _value;
			}
		}
		#endregion
	}
}
