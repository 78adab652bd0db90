/*
 * Builds one card per gem bundle in user data and runs the in-app purchase chain for them. Init
 * mirrors the coin list but prefers the store's price string from IABMgr, falling back to the
 * table price. A click stores buyIndex_ and opens a buy popup whose confirm shows the loading
 * screen and calls Buy. Buy asks the server for a payload, passes it to the store purchase, then
 * sends the returned token to the server; success logs analytics, while an error shows a popup
 * and, for most codes, saves the token through IABMgr.
 */
namespace UISystem.Shop
{
    using MyData.Data;
    using Revolt3;
    using static Revolt3.Constants;
    using static Revolt3.NetworkManager;
    using Revolt3.User;
    using static Revolt3.User.Data;
    using UnityEngine;

    public class uShopGemList : uShopItemList
    {
        private ShopGemItem[] gemList_;
        private int buyIndex_;

        public override void Init()
        {
            base.Init();

            gemList_ = GameManager.Instance.UserData.shopGemList_;

            item_ = new uShopItem[gemList_.Length];

            GameObject _prefab = ResourceManager.Instance.LoadRes(ResourcePath.ShopItem) as GameObject;

            for (int i = 0; i < item_.Length; ++i)
            {
                Transform _trans = Instantiate(_prefab).transform;

                _trans.parent = grid_.transform;
                _trans.localPosition = new Vector3(i * grid_.cellWidth, 0.0f);
                _trans.localScale = Values.vector3One_;

                item_[i] = _trans.GetComponent<uShopItem>();

                item_[i].Init(i, OnClick_Item);
                item_[i].SetCrystalCard(gemList_[i].qty_, gemList_[i].icon_);

                // The store price string is used as is; when it is null the table price is shown
                // as a plain number.
                string _strPrice = IABMgr.Instance.GetItemPrice(gemList_[i].id_);
                if (_strPrice == null)
                {
                    _strPrice = gemList_[i].price_.ToString();
                }
                item_[i].SetPrice(_strPrice);

                // Both rates give a combined badge, one rate its own badge type, and no rate
                // leaves SetSale uncalled.
                if (gemList_[i].discountRate_ > 0.0f && gemList_[i].moreRate_ > 0.0f)
                {
                    item_[i].SetSale(gemList_[i].discountRate_, gemList_[i].moreRate_);
                }
                else if (gemList_[i].discountRate_ > 0.0f)
                {
                    item_[i].SetSale(eSaleType.Discount, gemList_[i].discountRate_);
                }
                else if (gemList_[i].moreRate_ > 0.0f)
                {
                    item_[i].SetSale(eSaleType.More, gemList_[i].moreRate_);
                }

                item_[i].SetNewItem(gemList_[i].isNew_);
                item_[i].SetBestItem(gemList_[i].isBest_);
            }
        }

        private void OnClick_Item(int _index)
        {
            buyIndex_ = _index;

            string _strPrice = IABMgr.Instance.GetItemPrice(gemList_[_index].id_);

            //팝업
            uMsgBox_BuyIt.Value _value = new uMsgBox_BuyIt.Value(_strPrice, gemList_[_index].priceType_, uMsgBox_BuyIt.Value.eType.Gem, () =>
            {
                GameManager.Instance.ShowLoading(true);

                Buy();
            });

            UIManager.Instance.OpenSubUI(eSubUI.SU_MSGBOX_BUYIT, _value);
        }

        private string GetBillingID(int _index)
        {
            // With a discount the id and the discount rate without decimals are joined; otherwise
            // the id alone is returned.
            if (gemList_[_index].discountRate_ > 0.0f)
            {
                return Values.MakeString(gemList_[_index].id_.ToString(), gemList_[_index].discountRate_.ToString("0"));
            }

            return gemList_[_index].id_.ToString();
        }

        public void Buy()
        {
            // Each step starts in the previous step's callback, and each reads buyIndex_ at that
            // moment.
            NetworkManager.Instance.GetPayload((_payload) =>
            {
                IABMgr.Instance.BuyItem(gemList_[buyIndex_].id_, _payload, _token =>
                {
                    NetworkManager.Instance.ShopBuy_InApp(eShopType.GemShop, gemList_[buyIndex_].id_, _token, _err =>
                    {
                        // An error code of 0 means the server accepted the purchase.
                        if (_err == 0)
                        {
                            AnalyticsManager.Instance.SendEvent(Ananlytics.Category_Shop, Ananlytics.Action_Gem, Values.MakeString(gemList_[buyIndex_].qty_.ToString(), " ", Ananlytics.Label_Gem), Ananlytics.Value_Count);
                        }
                        else
                        {
                            // Every error code except 70012 has the token saved through
                            // SaveBuyError before the error popup opens.
                            if (_err != 70012)
                            {
                                IABMgr.Instance.SaveBuyError(eShopType.GemShop, gemList_[buyIndex_].id_, _token);
                            }
                            UIManager.OpenErrorPopup((HttpResult)_err);
                        }
                    });
                });
            });
        }
    }
}
