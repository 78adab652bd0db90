/*
 * Asks the player to confirm a shop refresh and shows its cost. OnOpen reads the refresh limit for
 * the shop type from the shop table, and the current price and used count from the user's per-shop
 * data. It fills the message, icon and price, and Confirm runs the caller's callback before
 * closing.
 */
using Revolt3;
using System.Collections;
using UnityEngine;

namespace UISystem
{
	/*
	 * 상점을 갱신시킬 때 정말 갱신을 할 것인지에 대한 메시지 박스 (비용 표시)
	 */
	public class uMsgBox_ShopRefresh : SubUIBase
	{
		public class Value : UIValueBase
		{
			public MyData.Data.eShopType type_;
			public DelegateDefault callback_;

			public Value(MyData.Data.eShopType _type, DelegateDefault _callback)
			{
				this.type_		= _type;
				this.callback_	= _callback;
			}
		}

		[SerializeField]
		private UILabel labMsg_;

		[SerializeField]
		private uWidgetWithLabel wwlPrice_;

		[SerializeField]
		private UISprite icon_;

		private Value myValue_ = null;

		#region INITIALIZE
		public override eSubUI GetUIType() { return eSubUI.SU_MSGBOX_SHOP_REFRESH; }

		public override IEnumerator OnOpen(UIValueBase _value)
		{
			myValue_ = (Value)_value;

			int refreshCnt = 0;

			// The first table row whose ShopType matches wins; with no match refreshCnt stays 0.
			MyData.Data.RV3_ShopTable[] tables = MyData.Data.DataManager.GetRV3_ShopTables();
			for (int i = 0; i < tables.Length; i++)
			{
				if (myValue_.type_ == tables[i].ShopType)
				{
					refreshCnt = tables[i].ShopRefreshCount;
					break;
				}
			}

			MyData.Data.eCostType goodsType = MyData.Data.eCostType.None;
			int goodsPrice = 0;
			int goodsCnt = 0;

			// Only BPShop and AfterMarket read user data. Any other shop keeps cost type None,
			// price 0 and count 0, which hides the icon and shows a price of 0.
			if (myValue_.type_ == MyData.Data.eShopType.BPShop)
			{
				goodsType = GameManager.Instance.UserData.shopBpSet_.priceType_;
				goodsPrice = GameManager.Instance.UserData.shopBpSet_.price_;
				goodsCnt = GameManager.Instance.UserData.shopBpSet_.refreshCount_;
			}
			else if (myValue_.type_ == MyData.Data.eShopType.AfterMarket)
			{
				goodsType = GameManager.Instance.UserData.shopAfterSet_.priceType_;
				goodsPrice = GameManager.Instance.UserData.shopAfterSet_.price_;
				goodsCnt = GameManager.Instance.UserData.shopAfterSet_.refreshCount_;
			}

			
			// The format gets the used count first and the table limit second, e.g. 2 and 5.
			this.labMsg_.text = string.Format(GameManager.GetString(Constants.STR.RefreshMsg), goodsCnt, refreshCnt);

			// The icon is turned back on first because an earlier open may have hidden it.
			this.icon_.cachedGameObject.SetActive(true);
			if (goodsType == MyData.Data.eCostType.Coin)
			{
				this.icon_.spriteName = "icon-coin";
			}
			else if (goodsType == MyData.Data.eCostType.Gem)
			{
				this.icon_.spriteName = "icon-jem";
			}
			else
			{
				this.icon_.cachedGameObject.SetActive(false);
			}

			// "#,0" groups thousands, so 12500 becomes "12,500".
			wwlPrice_.text_ = goodsPrice.ToString("#,0");
			return base.OnOpen(_value);
		}
		#endregion

		#region OTHER
		public void OnClick_Confirm()
		{
			// The callback runs before the box closes.
			myValue_.callback_();
			OnBtnClose();
		}
		#endregion
	}
}
