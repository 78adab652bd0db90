/*
 * Shows one package card in the package shop and handles its purchase. Set stores the index, goods
 * ID and price type. It shows either a store price string for cash goods or a currency icon with
 * an amount. It fills the titles from the item set keyed by GoodsCount, and fills reward slots in
 * order until the first empty item ID, where that slot shows the set's coin reward. OnClick_Buy
 * sends cash goods through payload, store purchase and then the server. Other goods go straight to
 * the server with no token. OnClick_View opens a detail popup for the same item set.
 */
using UnityEngine;
using Revolt3;
using Boomlagoon.JSON;

namespace UISystem.Shop
{
    // uPackageItem - 신규 보상형 Item
    public class uPackageItem : MonoBehaviour
    {
        // Components
        // .. 상품 정보
        [SerializeField] private UILabel labTitle_;
        [SerializeField] private UILabel labSubTitle_;
        [SerializeField] private UILabel labMsg_;
        [SerializeField] private UILabel labCash_;
        [SerializeField] private UISprite iconPrice_;
        [SerializeField] private UILabel labPrice_;

        // .. 보상 Item
        [SerializeField] private uMonthlyItem[] item_;

        // .. 구매 버튼
        [SerializeField] private UILabel labBtn_;

        // ..index
        public int index_;

        private int itemID_;
        private MyData.Data.RV3_ItemSET itemSet_;
		private MyData.Data.eCostType goodsType_;

        // Method
        /// <summary> 액션 정보 세팅 </summary>
		public void Set(int _index, MyData.Data.RV3_ShopGoodsTable _goodsTable)
        {
            index_ = _index;
            itemID_ = _goodsTable.ID;
            goodsType_ = _goodsTable.GoodsPriceType;

            // The cash label and the currency icon are switched opposite to each other, so only
            // one price style shows.
            labCash_.cachedGameObject.SetActive(goodsType_ == MyData.Data.eCostType.Cash);
            iconPrice_.cachedGameObject.SetActive(!(goodsType_ == MyData.Data.eCostType.Cash));

            if(goodsType_ == MyData.Data.eCostType.Cash)
            {
                // Cash prices come from the in-app billing manager by goods ID rather than from
                // the table's price.
                labCash_.text = IABMgr.Instance.GetItemPrice(itemID_);
            }
            else
            {
				if (goodsType_ == MyData.Data.eCostType.Coin)
				{
					iconPrice_.spriteName = "icon-coin";
				}
                else if(goodsType_ == MyData.Data.eCostType.Gem)
				{
					iconPrice_.spriteName = "icon-jem";
				}
				else
				{
					// Any non-cash type other than Coin or Gem gets the BP icon.
					iconPrice_.spriteName = "icon-bp";
				}

                labPrice_.text = _goodsTable.GoodsPrice.ToString("#,0");
			}

            // GoodsCount is used as the key into the item set table, not as a quantity.
            itemSet_ = MyData.Data.DataManager.GetRV3_ItemSET(_goodsTable.GoodsCount);
            labTitle_.text = GameManager.GetString(itemSet_.String1);
            labSubTitle_.text = GameManager.GetString(itemSet_.String2);
            labMsg_.text = GameManager.GetString(itemSet_.String3);

			// All slots are re-enabled first because the same card can be set again when the wrap
			// list recycles it, and an earlier Set may have hidden some.
			for(int i = 0; i < item_.Length; i++)
			{
				item_[i].gameObject.SetActive(true);
			}

			// Slots fill in order until an ID is 0, e.g. ItemID1=501 and ItemID2=0 gives slot 0
			// item 501, slot 1 the coin reward, and the later slots hidden; a Coin of 0 makes
			// uMonthlyItem hide that slot too.
			if (!SetItem(item_[0], itemSet_.ItemID1, itemSet_.ItemCount1))
            {
                item_[0].Set(MyData.Data.eRewardType.Coin, itemSet_.Coin);

                for(int i = 1; i < item_.Length; i++)
                {
					item_[i].gameObject.SetActive(false);
				}

				return;
            }
			if (!SetItem(item_[1], itemSet_.ItemID2, itemSet_.ItemCount2))
			{
				item_[1].Set(MyData.Data.eRewardType.Coin, itemSet_.Coin);

				for (int i = 2; i < item_.Length; i++)
				{
					item_[i].gameObject.SetActive(false);
				}

				return;
			}
			if (!SetItem(item_[2], itemSet_.ItemID3, itemSet_.ItemCount3))
			{
				item_[2].Set(MyData.Data.eRewardType.Coin, itemSet_.Coin);
				// After a third empty ID only slot 3 is hidden.
				item_[3].gameObject.SetActive(false);
				return;
			}
			if (!SetItem(item_[3], itemSet_.ItemID4, itemSet_.ItemCount4))
			{
				// When the fourth ID is empty the coin reward takes slot 3 and no later slot is
				// touched.
				item_[3].Set(MyData.Data.eRewardType.Coin, itemSet_.Coin);
				return;
			}
			
		}

        /// <summary> 상품 Item 정보 Set (초기화 부분 제외)</summary>
        private bool SetItem(uMonthlyItem _item, int _itemID, int _itemCount)
		{
			// An item ID of 0 marks an empty reward position.
			if (_itemID == 0)
				return false;

			_item.Set(_itemID, _itemCount);
			return true;
		}

        // 버튼 이벤트
        public void OnClick_Buy()
        {
            if (goodsType_ == MyData.Data.eCostType.Cash)
            {
                // The payload is fetched first and passed into the store purchase, and the server
                // is called only once the store returns a token.
                NetworkManager.Instance.GetPayload((string _payload) =>
                {
                    IABMgr.Instance.BuyItem(itemID_, _payload, (string _token) =>
                    {
                        ShopBuy(_token);
                    });
                });
            }
            else
            {
                ShopBuy(null);
            }
        }

        /// <summary> 아이템 구매 </summary>
        private void ShopBuy(string _token)
        {
            // 서버에 구매 요청
            NetworkManager.Instance.ShopBuy_InApp(MyData.Data.eShopType.PackageShop, itemID_, _token, (int _err) => {
                // Only a successful server result sends the purchase analytics event.
                if (_err == (int)NetworkManager.HttpResult.HTTP_RESULT_OK)
                {
					AnalyticsManager.Instance.SendEvent(Constants.Ananlytics.Category_Shop,
					Constants.Ananlytics.Action_DailyCard, itemID_.ToString(), Constants.Ananlytics.Value_Count);
				}
                else
                {
                    // A duplicated order ID is not saved as a buy error, but every other failure
                    // is saved with its token; the error popup is shown for both.
                    if(_err != (int)NetworkManager.HttpResult.HTTP_RESULT_DUPLICATED_ORDER_ID)
                    {
						IABMgr.Instance.SaveBuyError(MyData.Data.eShopType.PackageShop, itemID_, _token);
					}
                    
                    UIManager.OpenErrorPopup((NetworkManager.HttpResult)_err);
                }
            });
        }

		// ..상세 정보
		public void OnClick_View()
		{
            Debug.Log("itemID : " + itemID_+", "+ goodsType_);
            // The popup receives the whole item set, not just the ID logged above.
            uPopupShopPackage.Value value = new uPopupShopPackage.Value(itemSet_);
            UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_SHOP_PACKAGE, value);
		}
    }
}
