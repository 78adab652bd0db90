/*
 * Lays out up to four currency displays in a row from left to right. Each Set call with a positive
 * amount shows its entry at the running x position and then advances that position by the entry's
 * width plus a 20-unit gap. Reset hides all entries and rewinds the position, so it belongs before
 * a new series of Set calls, and CenterOn belongs after them.
 */
using UnityEngine;
using Revolt3;

namespace UISystem
{
	public class uPrintAsset : MonoBehaviour
	{
		[SerializeField] private GameObject objAssetCoin_;
		[SerializeField] private uWidgetWithLabel wwlAssetCoin_;
		[SerializeField] private UILabel labCoinValue_;
		[SerializeField] private GameObject objAssetGem_;
		[SerializeField] private uWidgetWithLabel wwlAssetGem_;
		[SerializeField] private UILabel labGemValue_;
		[SerializeField] private GameObject objAssetBp_;
		[SerializeField] private uWidgetWithLabel wwlAssetBp_;
		[SerializeField] private UILabel labBpValue_;
		[SerializeField] private GameObject objAssetDollar_;
		[SerializeField] private uWidgetWithLabel wwlAssetDollar_;
		[SerializeField] private UILabel labDollarValue_;

		/// <summary>
		/// Running x position for the next shown entry; after the Set calls it equals the total
		/// width plus one trailing gap.
		/// </summary>
		private float assetPos_;



		void Awake()
		{
			assetPos_ = 0.0f;
		}

		public void Reset()
		{
			assetPos_ = 0.0f;
			objAssetCoin_.SetActive(false);
			objAssetGem_.SetActive(false);
			objAssetBp_.SetActive(false);
			objAssetDollar_.SetActive(false);
		}

		#region Set default asset to UI_Level
		public void SetCoin(int _coin)
		{
			// Zero or negative amounts leave the entry hidden and take no space.
			if (_coin > 0) {
				SetAssetPos(wwlAssetCoin_.transform);
				SetAssetValue(wwlAssetCoin_, labCoinValue_, _coin);
			}
		}

		public void SetGem(int _gem)
		{
			if (_gem > 0) {
				SetAssetPos(wwlAssetGem_.transform);
				SetAssetValue(wwlAssetGem_, labGemValue_, _gem);
			}
		}

		public void SetBp(int _bp)
		{
			if (_bp > 0) {
				SetAssetPos(wwlAssetBp_.transform);
				SetAssetValue(wwlAssetBp_, labBpValue_, _bp);
			}
		}

		public void SetDollar(float _dollar)
		{
			if (_dollar > 0) {
				SetAssetPos(wwlAssetDollar_.transform);
				SetAssetValue(wwlAssetDollar_, labDollarValue_, _dollar);
			}
		}
		#endregion

		public float GetObjectSize()
		{
			return assetPos_;
		}

		public void CenterOn()
		{
			var l_pos = transform.localPosition;
			// Removes the trailing 20-unit gap and shifts this object left by half the width; e.g.
			// two entries 60 wide give 160, then 140, so x becomes -70. The subtraction changes
			// assetPos_, so GetObjectSize afterwards returns the width without the gap.
			assetPos_ -= 20.0f;
			l_pos.x = (assetPos_ * 0.5f) * -1.0f;
			transform.localPosition = l_pos;
		}

		private void SetAssetValue(uWidgetWithLabel _wwl, UILabel _labValue, int _value)
		{
			_labValue.text = string.Format(Constants.ValueFormat, _value);
			_wwl.Set();
			assetPos_ += _wwl.maxSize_ + 20.0f;
		}

		private void SetAssetValue(uWidgetWithLabel _wwl, UILabel _labValue, float _value)
		{
			// Thousands separators with two decimals, e.g. 1234.5 becomes 1,234.50.
			_labValue.text = string.Format("{0:#,0.00}", _value);
			_wwl.Set();
			assetPos_ += _wwl.maxSize_ + 20.0f;
		}

		/// <summary>
		/// Has to run before SetAssetValue so the entry is placed at the position before its own
		/// width is added.
		/// </summary>
		private void SetAssetPos(Transform _object)
		{
			_object.gameObject.SetActive(true);
			var l_pos = _object.localPosition;
			l_pos.x = assetPos_;
			_object.localPosition = l_pos;
		}
	}
}
