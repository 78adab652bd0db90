/*
 * Builds one card per coin bundle found in user data and handles buying bundles with gems. Init
 * calls the base setup, replaces item_ with a new array and instantiates a card per entry, picking
 * the sale badge from the discount and bonus rates. A click stores buyIndex_ and either offers a
 * jump to the gem shop when gems fall short or opens a buy popup whose confirm calls Buy. The
 * server's success callback, GoToSign, logs the purchase and opens a signature popup whose card
 * tier depends on the bundle's position in the list.
 */
namespace UISystem.Shop
{
    using UnityEngine;

    using MyData.Data;

    using Revolt3;
    using static Revolt3.Constants;
    using static Revolt3.NetworkManager;
    using Revolt3.User;
    using static Revolt3.User.Data;

    public class uShopCoinList : uShopItemList
    {
        private ShopCoinItem[] coinList_;
        /// <summary>
        /// Stays -1 until a click; Buy and GoToSign index coinList_ with it.
        /// </summary>
        private int buyIndex_ = -1;

        public override void Init()
        {
            base.Init();

            coinList_ = GameManager.Instance.UserData.shopCoinList_;

            // Sized to the current list, with a card instantiated for every entry on each call.
            item_ = new uShopItem[coinList_.Length];

            GameObject _prefab = ResourceManager.Instance.LoadRes(ResourcePath.ShopItem) as GameObject;

            for (int i = 0; i < item_.Length; ++i)
            {
                Transform _trans = Instantiate(_prefab).transform;

                _trans.parent = grid_.transform;
                _trans.localPosition = new Vector3(i * grid_.cellWidth, 0.0f);
                _trans.localScale = Values.vector3One_;

                item_[i] = _trans.GetComponent<uShopItem>();

                item_[i].Init(i, OnClick_Item);
                item_[i].SetCoinCard(coinList_[i].qty_, coinList_[i].icon_, coinList_[i].subIcon_);
                item_[i].SetPrice(coinList_[i].price_);

                // Both rates give a combined badge, one rate its own badge type, and no rate
                // leaves SetSale uncalled.
                if (coinList_[i].discountRate_ > 0.0f && coinList_[i].moreRate_ > 0.0f)
                {
                    item_[i].SetSale(coinList_[i].discountRate_, coinList_[i].moreRate_);
                }
                else if (coinList_[i].discountRate_ > 0.0f)
                {
                    item_[i].SetSale(eSaleType.Discount, coinList_[i].discountRate_);
                }
                else if (coinList_[i].moreRate_ > 0.0f)
                {
                    item_[i].SetSale(eSaleType.More, coinList_[i].moreRate_);
                }

                item_[i].SetNewItem(coinList_[i].isNew_);
                item_[i].SetBestItem(coinList_[i].isBest_);
            }
        }

        public void OnClick_Item(int _index)
        {
            buyIndex_ = _index;
            //재화 체크
            if (coinList_[_index].price_ > GameManager.Instance.UserData.Gem)
            {
                uMsgBox_YesNo.Value _value = new uMsgBox_YesNo.Value(STR.NeedMore_Gem, eCautionButtonType.CONFIRM_CANCLE, () =>
                {
                    // Confirming switches the main shop to its gem tab if that popup still exists.
                    if (uPopupShop_Main.Instance != null)
                    {
                        uPopupShop_Main.Instance.SetButton(eShopType.GemShop);
                    }
                });
                _value.msg_ = STR.NeedMoreMsg_Gem;
                UIManager.Instance.OpenSubUI(eSubUI.SU_MSGBOX_YESNO, _value);
            }
            else
            {
                uMsgBox_BuyIt.Value _value = new uMsgBox_BuyIt.Value(coinList_[_index].price_.ToString("#,0"), coinList_[_index].priceType_, uMsgBox_BuyIt.Value.eType.Coin, Buy);
                UIManager.Instance.OpenSubUI(eSubUI.SU_MSGBOX_BUYIT, _value);
            }
        }

        public void GoToSign()
        {
            AnalyticsManager.Instance.SendEvent(Ananlytics.Category_Shop, Ananlytics.Action_Coin, Values.MakeString(coinList_[buyIndex_].qty_.ToString(), " ", Ananlytics.Label_Coin), Ananlytics.Value_Count);

            uPopupSignature.Value.eCardType _type = uPopupSignature.Value.eCardType.White;

            // Tier by position: with 6 bundles, index 5 is Gold, 3 and 4 are Silver (6 / 2 = 3)
            // and 0 to 2 are White; a single bundle is Gold.
            if (buyIndex_ >= coinList_.Length - 1)
            {
                _type = uPopupSignature.Value.eCardType.Gold;
            }
            else if (buyIndex_ >= coinList_.Length / 2)
            {
                _type = uPopupSignature.Value.eCardType.Silver;
            }

            uPopupSignature.Value _value = new uPopupSignature.Value(_type);

            UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_SIGNATURE, _value);
        }

        public void Buy()
        {
            // GoToSign runs when the server reports the purchase.
            NetworkManager.Instance.ShopBuy(eShopType.CoinShop, coinList_[buyIndex_].id_, 1, GoToSign);
        }

        public void BuyFail()
        {
            // Both texts go through GetString before the info box is opened.
            string _title = GameManager.GetString(STR.UnableToPurchase);
            string _msg = GameManager.GetString(STR.UnableToPurchase_Msg_Coin);

            uMsgBox_Ok.Value _value = new uMsgBox_Ok.Value(_title, _msg);
            UIManager.Instance.OpenSubUI(eSubUI.SU_MSGBOX_OK, _value);
        }
    }
}
