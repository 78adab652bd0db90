using System;
using UnityEngine;

namespace UISystem.Shop
{
	public class uCoinPackItem : MonoBehaviour
    {
        // Components
        // .. Title
        [SerializeField] private UILabel labTitle_;
		[SerializeField] private UILabel labCardTitle_;

		// .. Price
		[SerializeField] private uWidgetWithLabel wwlPrice_;

		// .. Card
		[SerializeField] private UISprite cardL_;
		[SerializeField] private UISprite cardR_;

		// .. 상품 영역 Box
		[SerializeField] private Transform itemBox_;

		// Component/다중 Object
		// .. 이벤트 선물 Item
		[SerializeField]
		private uMonthlyItem[] item_ = new uMonthlyItem[5];

		// 상품 정보
		private MyData.Data.RV3_ShopGoodsTable goodsTable_;
		private MyData.Data.RV3_ItemSET itemSet_;

        private Transform lastItem_ = null;

		/// <summary> 정보 Set </summary>
		public void Set(MyData.Data.RV3_ShopGoodsTable _goodsTable)
		{
			gameObject.SetActive(true);

			goodsTable_ = _goodsTable;

			wwlPrice_.text_ = goodsTable_.GoodsPrice.ToString("#,0");

			cardL_.spriteName = "Pack_" + goodsTable_.GoodsIcon.ToString();
			cardR_.spriteName = "Pack_S_" + goodsTable_.GoodsSubIcon.ToString();

			itemSet_ = MyData.Data.DataManager.GetRV3_ItemSET(goodsTable_.GoodsCount);

			labTitle_.text = Revolt3.GameManager.GetString(itemSet_.String1);
			labCardTitle_.text = Revolt3.GameManager.GetString(itemSet_.String2);

            if (goodsTable_.GoodsIcon == MyData.Data.eGoodsIcon.Red)
            {
                labCardTitle_.color = Values.white_;
            }
            else
            {
                labCardTitle_.color = Values.black_;
            }

            
            // Reset so a previous Set call's last item cannot drive the centering.
            lastItem_ = null;

            // Slots fill in order; the first empty item ID ends the list, and that slot shows the
            // coin reward.
            CheckItem(item_[0], 0, itemSet_.ItemID1, itemSet_.ItemCount1);
            CheckItem(item_[1], 1, itemSet_.ItemID2, itemSet_.ItemCount2);
            CheckItem(item_[2], 2, itemSet_.ItemID3, itemSet_.ItemCount3);
            CheckItem(item_[3], 3, itemSet_.ItemID4, itemSet_.ItemCount4);
            CheckItem(item_[4], 4, itemSet_.ItemID5, itemSet_.ItemCount5);

            // With no item and no coin reward, the box keeps its current position.
            if (lastItem_ == null)
                return;

            // Shifts the box left by half the last item's scaled x, e.g. last x 300 at scale 1
            // moves the box to -150, centering the row.
            float x = lastItem_.localPosition.x * 0.5f * itemBox_.localScale.x;

            itemBox_.localPosition = new Vector3((x * -1), itemBox_.localPosition.y, itemBox_.localPosition.z);
            
		}

        /// <summary>
        /// If the slot has no item it takes the coin reward when Coin &gt; 0 and hides every later
        /// slot; otherwise the slot itself is also hidden. A slot already hidden by an earlier
        /// empty slot takes no coin.
        /// </summary>
        private void CheckItem(uMonthlyItem _item, int _index, int _itemID, int _itemCount )
        {
            if (!SetItem(_item, _itemID, _itemCount))
            {
                int index = 0;
                if (itemSet_.Coin > 0 && _item.gameObject.activeSelf)
                {
                    _item.Set(MyData.Data.eRewardType.Coin, itemSet_.Coin);
                    lastItem_ = _item.transform;
                    index = _index + 1;
                }
                else
                {
                    index = _index;
                }

                // Coin placed in the last slot leaves nothing after it to hide.
                if (index >= item_.Length)
                    return;

                for (int i = index; i < item_.Length; i++)
                {
                    item_[i].gameObject.SetActive(false);
                }
            }
            else
            {
                lastItem_ = _item.transform;
            }
        }


		// .. 상품 Item 정보 Set (초기화 부분 제외)
		private bool SetItem(uMonthlyItem _item, int _itemID, int _itemCount)
		{
			// An item ID of 0 marks the end of the item set.
			if (_itemID == 0)
				return false;

			_item.Set(_itemID, _itemCount);
			return true;
		}

		// Button Events
		/// <summary> 구매 버튼 </summary>
		public void OnClick_Buy()
		{
			UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_SHOP_COINPACK, new uPopupShop_CoinPack.Value(goodsTable_));
        }
	}
}
