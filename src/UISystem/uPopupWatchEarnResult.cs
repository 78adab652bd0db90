/*
 * This result popup reads the reward amount and asset type from the value it is opened with. It
 * shows the amount with a shared number format, and picks an icon and text colour that match the
 * asset type.
 */
using System.Collections;
using Revolt3;
using UnityEngine;

namespace UISystem
{
    public class uPopupWatchEarnResult : SubUIBase
    {
		#region LocTable
		[SerializeField] private UILabel labTitle_;
		[SerializeField] private UILabel labValue_;
		[SerializeField] private UISprite icon_;
		[SerializeField] private uWidgetWithLabel assetLab_;

		[SerializeField] private UILabel labBtnOk_;
		#endregion

		uPopupWatchEarn.ResultValue _resultValue;

		public override eSubUI GetUIType()
		{
			return eSubUI.SU_POPUP_WATCHEARN_RESULT;
		}

		public override IEnumerator OnOpen(UIValueBase _value)
		{
			// This cast expects the opener to pass a uPopupWatchEarn.ResultValue, as
			// uPopupWatchEarn.OnClick_Play does; any other value type throws here.
			_resultValue = (uPopupWatchEarn.ResultValue)_value;

			SetValue(_resultValue.value_, _resultValue.type_);

			return base.OnOpen(_value);
		}

		#region Logic
		void SetValue(int _value, eAssetType _type)
		{
			labValue_.text = string.Format(Constants.ValueFormat, _value);

			// Coin and BP each get their own icon and colour; every other asset type falls through
			// to the gem icon and gem colour.
			if(_type == eAssetType.COIN)
			{
				icon_.spriteName = "icon_big-coins";
				icon_.MakePixelPerfect();

				labValue_.color = Values.assetCoinColor_;
			}
			else if(_type == eAssetType.BP)
			{
				icon_.spriteName = "icon_big-battle-points";
				icon_.MakePixelPerfect();

				labValue_.color = Values.assetBpColor_;
			}
			else
			{
				icon_.spriteName = "icon_big-gems";
				icon_.MakePixelPerfect();

				labValue_.color = Values.assetGemColor_;
			}

			assetLab_.Set();
		}
		#endregion
	}
}
