/*
 * Monthly-card offer that lists reward rows from the daily challenge table, shows the store price
 * and enables the buy button only after the current monthly period has ended. Buying chains three
 * asynchronous steps: fetch a payload from the server, buy through the in-app purchase manager,
 * then report the purchase token to the server. On success it logs analytics and calls Set again;
 * on failure it may save the token and then opens an error popup.
 */
using MyData.Data;
using Revolt3;
using static Revolt3.Constants;
using System;
using UnityEngine;

namespace UISystem.Shop
{
    public class uSpecialItem : MonoBehaviour
    {
        [SerializeField]
        private Btn_NGUIEvent btnBuy_ = null;

        [SerializeField]
        private UILabel labPrice_ = null;

        [SerializeField]
        private uMonthlyItem[] item_;

        /// <summary>
        /// Index into shopMonthlyList_; Set stores it and every step of the purchase flow reuses
        /// it.
        /// </summary>
        private int index_;

        public void Set(int _index)
        {
            this.index_ = _index;
            MyData.Data.RV3_DailyChallangeTable[] challengeTables = MyData.Data.DataManager.GetRV3_DailyChallangeTables();
            // The rows take the last item_.Length table entries, so a 10-entry table with 4 rows
            // uses entries 6 to 9; the table needs at least as many entries as there are rows.
            int tableIndex = challengeTables.Length - this.item_.Length;
            for (int i = 0; i < this.item_.Length; i++)
            {
                this.item_[i].Set(challengeTables[tableIndex++]);
            }
            DateTime now = DateClass.Now;
            // Dropping the time of day compares monthlyDate against today's midnight; the button
            // stays disabled while monthlyDate is later than that.
            now = new DateTime(now.Year, now.Month, now.Day);
            this.labPrice_.text = IABMgr.Instance.GetItemPrice(GameManager.Instance.UserData.shopMonthlyList_[this.index_].id_);
            if (GameManager.Instance.UserData.MyInfo.monthlyDate > now)
            {
                this.btnBuy_.Disable();
            }
            else
            {
                this.btnBuy_.Enable();
            }
        }

        public void OnClick_BuyMonthly()
        {
            NetworkManager.Instance.GetPayload(new DelegateCallback<string>(delegate (string _payload)
            {
                IABMgr.Instance.BuyItem(GameManager.Instance.UserData.shopMonthlyList_[this.index_].id_, _payload, new DelegateCallback<string>(delegate (string _token)
                {
                    NetworkManager.Instance.ShopBuy_InApp(MyData.Data.eShopType.Monthly, GameManager.Instance.UserData.shopMonthlyList_[this.index_].id_, _token, new DelegateInt(delegate (int _err)
                    {
                        // Zero means success; Set reruns to refresh the price and button state
                        // from the current user data.
                        if (_err == 0)
                        {
                            AnalyticsManager.Instance.SendEvent(Revolt3.Constants.Ananlytics.Category_Shop, Revolt3.Constants.Ananlytics.Action_DailyCard, GameManager.Instance.UserData.shopMonthlyList_[this.index_].id_.ToString(), Revolt3.Constants.Ananlytics.Value_Count);
                            this.Set(this.index_);
                        }
                        else
                        {
                            // For any error other than 70012 the token is stored through
                            // SaveBuyError; every error then opens the error popup.
                            if (_err != 70012)
                            {
                                IABMgr.Instance.SaveBuyError(MyData.Data.eShopType.Monthly, GameManager.Instance.UserData.shopMonthlyList_[this.index_].id_, _token);
                            }
                            UIManager.OpenErrorPopup((NetworkManager.HttpResult)_err, null);
                        }
                    }));
                }));
            }));
        }
    }
}
