/*
 * Shows a coin-pack offer for one shop goods row: the row's GoodsCount is looked up as an item-set
 * ID, whose strings fill the title and message and whose five item slots fill the five
 * uMonthlyItem widgets. CheckItem fills each widget in turn, puts the coin reward in the first
 * empty one, hides the rest, and records the last shown widget in lastItem_, which OnOpen then
 * uses to center the row. OnClick_Buy closes the popup and buys the goods ID through the network
 * manager.
 */
using Revolt3;
using static Revolt3.Constants;
using Revolt3.Defines;
using UISystem.Shop;
using UnityEngine;

namespace UISystem
{
    public class uPopupShop_CoinPack : SubUIBase
    {
        [SerializeField]
        private UILabel labTitle_;
        [SerializeField]
        private UILabel labMsg_;
        [SerializeField]
        private Transform itemBox_;
        [SerializeField]
        private uMonthlyItem[] item_ = new uMonthlyItem[5];

        Value myValue_;

        int itemID_;

        MyData.Data.RV3_ItemSET itemSet_;

        Transform lastItem_;

        public class Value : UIValueBase
        {
            public MyData.Data.RV3_ShopGoodsTable goodsTable_;

            public Value(MyData.Data.RV3_ShopGoodsTable _goodsTable)
            {
                goodsTable_ = _goodsTable;
            }
        }

        public override eSubUI GetUIType()
        {
            return eSubUI.SU_POPUP_SHOP_COINPACK;
        }

        public override System.Collections.IEnumerator OnOpen(UIValueBase _value)
        {
            // With a null argument the value from the previous open is reused.
            if (_value != null)
            {
                myValue_ = (Value)_value;
            }

            itemID_ = myValue_.goodsTable_.ID;
            itemSet_ = MyData.Data.DataManager.GetRV3_ItemSET(myValue_.goodsTable_.GoodsCount);
            labTitle_.text = GameManager.GetString(itemSet_.String1);
            labMsg_.text = GameManager.GetString(itemSet_.String3);

            // Cleared so that only widgets filled during this open decide the centering.
            lastItem_ = null;
            // Slots are checked in order; the first empty one takes the coin and hides the rest,
            // and later calls leave those hidden slots without the coin.
            CheckItem(item_[0], 0, itemSet_.ItemID1, itemSet_.ItemCount1);
            CheckItem(item_[1], 1, itemSet_.ItemID2, itemSet_.ItemCount2);
            CheckItem(item_[2], 2, itemSet_.ItemID3, itemSet_.ItemCount3);
            CheckItem(item_[3], 3, itemSet_.ItemID4, itemSet_.ItemCount4);
            CheckItem(item_[4], 4, itemSet_.ItemID5, itemSet_.ItemCount5);

            // 아이템이 2개일때는 가운데로 오게 처리
            if (lastItem_ != null)
            {
                // Shifts the box left by half the last widget's scaled x offset; e.g. a last
                // widget at x 400 with box scale 1 moves the box to x -200.
                float _posX = lastItem_.localPosition.x * 0.5f * itemBox_.localScale.x;
                itemBox_.localPosition = new Vector3(_posX * -1f, itemBox_.localPosition.y, itemBox_.localPosition.z);
            }

            return base.OnOpen(_value);
        }

        /// <summary>
        /// Example: slot IDs 10, 20, 0, 0, 0 with 500 coins put items in widgets 0 and 1, the coin
        /// in widget 2, and hide 3 and 4; the calls for 3 and 4 find them inactive and only hide
        /// them again. With no coin, the first empty slot is hidden along with the rest.
        /// </summary>
        void CheckItem(uMonthlyItem _item, int _index, int _itemID, int _itemCount)
        {
            if (SetItem(_item, _itemID, _itemCount) == false)
            {
                int _startCountIndex;
                if (itemSet_.Coin > 0 && _item.gameObject.activeSelf)
                {
                    _item.Set(MyData.Data.eRewardType.Coin, itemSet_.Coin);
                    lastItem_ = _item.transform;
                    _startCountIndex = _index + 1;
                }
                else
                {
                    _startCountIndex = _index;
                }

                // A coin placed in the last widget leaves nothing to hide.
                if (_startCountIndex >= item_.Length)
                {
                    return;
                }

                for (int i = _startCountIndex; i < item_.Length; ++i)
                {
                    item_[i].gameObject.SetActive(false);
                }
            }
            else
            {
                lastItem_ = _item.transform;
            }
        }

        bool SetItem(uMonthlyItem _item, int _itemID, int _itemCount)
        {
            // Only an ID of exactly 0 counts as an empty slot.
            if (_itemID == 0)
            {
                return false;
            }

            _item.Set(_itemID, _itemCount);
            return true;
        }

        public void OnClick_Buy()
        {
            UIManager.Instance.CloseSubUI(() =>
            {
                // The purchase is sent only after the close completes, as PackageShop type with
                // quantity 1, and the analytics event carrying the goods ID runs in its success
                // callback.
                NetworkManager.Instance.ShopBuy(MyData.Data.eShopType.PackageShop, itemID_, 1, () =>
                {
                    AnalyticsManager.Instance.SendEvent(
                        Ananlytics.Category_Shop,
                        Ananlytics.Action_DailyCard,
                        itemID_.ToString(),
                        Ananlytics.Value_Count
                    );
                });
            }, 1);
        }
    }
}
