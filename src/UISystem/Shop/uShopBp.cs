/*
 * Displays the BP shop's entries as a horizontal row of cells and counts down to the server
 * refresh of that list, with purchase and refresh callbacks written inline. Init loads the list
 * and refresh time from user data, shows the remaining time at once, then reuses, creates or trims
 * cells so cell i shows bpList_[i], and sets inited_ so OnEnable can restart the countdown. A
 * click checks only the BP balance and opens a buy popup in car mode; its confirm sends the
 * purchase for buyIndex_ and redraws that cell. The refresh button goes through a confirm popup
 * and a server call before ResetItem reloads everything and restarts the countdown.
 */
namespace UISystem.Shop
{
    using MyData.Data;
    using Revolt3;
    using static Revolt3.Constants;
    using static Revolt3.NetworkManager;
    using Revolt3.User;
    using static Revolt3.User.Data;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    using System;

    public class uShopBp : MonoBehaviour
    {
        [SerializeField] private UIPanel panelScroll_;
        [SerializeField] private UIGrid grid_;
        [SerializeField] private uTimer newRefreshTimer_;
        [SerializeField] private UILabel labRefresh_;
        [SerializeField] private UILabel labBtnRefresh_;
        [SerializeField] private uWidgetWithLabel wwlRefresh_;

        private System.DateTime refreshTime_;
        private List<ShopRandomItem> bpList_;
        /// <summary>
        /// Read by the purchase callbacks when they run, not captured at click time, so a later
        /// click changes which entry they use.
        /// </summary>
        private int buyIndex_;
        /// <summary>
        /// Set by Init; OnEnable starts the countdown only after that, when refreshTime_ is loaded.
        /// </summary>
        private bool inited_;

        public TimeSpan timer_ { get; private set; }

        private List<uBpShopItem> item_ = new List<uBpShopItem>();

        void Start()
        {
            wwlRefresh_.Set();
        }

        void OnEnable()
        {
            if (inited_ == true)
            {
                StartCoroutine(CorTimer());
            }
        }

        private void OnDestroy()
        {
            StopAllCoroutines();
        }

        public void Init()
        {
            inited_ = true;

            panelScroll_.depth = GetComponentInParent<UIPanel>().depth + 1;

            bpList_ = GameManager.Instance.UserData.shopBpList_;
            refreshTime_ = DateClass.ToDateTime(GameManager.Instance.UserData.shopBpSet_.refreshTime_);

            // The label is filled immediately so it is correct before the coroutine's first tick.
            timer_ = refreshTime_ - DateClass.Now;
            newRefreshTimer_.Set(timer_);

            GameObject _prefab = ResourceManager.Instance.LoadRes(ResourcePath.BpShopItem) as GameObject;

            for (int i = 0; i < bpList_.Count; ++i)
            {
                // A slot past the existing cells or holding a null cell gets a new cell; other
                // slots are reused and re-bound.
                if (i >= item_.Count || item_[i] == null)
                {
                    Transform _trans = Instantiate(_prefab).transform;

                    _trans.parent = grid_.transform;
                    // Cells are placed side by side: with a cellWidth of 200, cell 3 starts at x =
                    // 600.
                    _trans.localPosition = new Vector3(i * grid_.cellWidth, 0.0f);
                    _trans.localScale = Values.vector3One_;

                    uBpShopItem _item = _trans.GetComponent<uBpShopItem>();

                    _item.Init(i, OnClick_Item);
                    _item.Set(bpList_[i]);

                    item_.Add(_item);
                }
                else
                {
                    item_[i].Init(i, OnClick_Item);
                    item_[i].Set(bpList_[i]);
                }
            }

            // Surplus cells are removed from the end: 8 cells and 5 entries destroy cells 7, 6 and
            // 5.
            if (item_.Count > bpList_.Count)
            {
                int _cnt = item_.Count - bpList_.Count;

                for (int i = 0; i < _cnt; ++i)
                {
                    Destroy(item_[item_.Count - 1].gameObject);
                    item_.RemoveAt(item_.Count - 1);
                }
            }
        }

        private void OnClick_Item(int _index)
        {
            buyIndex_ = _index;
            //재화 체크

            if (GameManager.Instance.UserData.Bp >= bpList_[_index].price_)
            {
                uMsgBox_BuyIt.Value _value = new uMsgBox_BuyIt.Value(item_[_index].itemName_, bpList_[_index].price_.ToString("#,0"), bpList_[_index].priceType_, uMsgBox_BuyIt.Value.eType.Car, () =>
                {
                    // Buys one unit; when the server answers, the purchase is logged as item id x
                    // count and only that cell is redrawn.
                    NetworkManager.Instance.ShopBuy(eShopType.BPShop, bpList_[buyIndex_].id_, 1, () =>
                    {
                        AnalyticsManager.Instance.SendEvent(Ananlytics.Category_Shop, Ananlytics.Action_BPMarket, Values.MakeString(bpList_[buyIndex_].itemId_.ToString(), " x ", bpList_[buyIndex_].count_.ToString()), Ananlytics.Value_Count);

                        item_[buyIndex_].Set(bpList_[buyIndex_]);
                    });
                });

                UIManager.Instance.OpenSubUI(eSubUI.SU_MSGBOX_BUYIT, _value);
            }
            else
            {
                UIManager.OpenErrorPopup(HttpResult.ERR_NOT_ENOUGH_BP);
            }
        }

        /// <summary>
        /// Rebuilds the cells from current user data; the countdown is restarted only while active,
        /// since OnEnable starts it later otherwise.
        /// </summary>
        public void ResetItem()
        {
            Init();

            if (gameObject.activeSelf == true)
            {
                // Stopping first keeps two countdowns from running at once.
                StopAllCoroutines();
                StartCoroutine(CorTimer());
            }
        }

        public void OnClick_Refresh()
        {
            // A confirm popup is offered only while manual refreshes remain; its confirm calls the
            // server, logs the refresh and runs ResetItem.
            if (GameManager.Instance.UserData.shopBpSet_.refreshCount_ > 0)
            {
                uMsgBox_ShopRefresh.Value _value = new uMsgBox_ShopRefresh.Value(eShopType.BPShop, () =>
                {
                    NetworkManager.Instance.ShopRefresh(eShopType.BPShop, () =>
                    {
                        AnalyticsManager.Instance.SendEvent(Ananlytics.Category_Shop, Ananlytics.Action_BPMarket, Ananlytics.Label_Refresh, Ananlytics.Value_Count);
                        ResetItem();
                    });
                });
                UIManager.Instance.OpenSubUI(eSubUI.SU_MSGBOX_SHOP_REFRESH, _value);
            }
            else
            {
                uMsgBox_Ok.Value _value = new uMsgBox_Ok.Value(STR.RefreshOver_Title, STR.RefreshOver_Msg);
                UIManager.Instance.OpenSubUI(eSubUI.SU_MSGBOX_OK, _value);
            }
        }

        /// <summary>
        /// The label is set before the expiry check, so its last update shows the expired time; on
        /// expiry the shop popup is asked to fetch new lists and the loop ends.
        /// </summary>
        IEnumerator CorTimer()
        {
            while (true)
            {
                timer_ = refreshTime_ - DateClass.Now;
                newRefreshTimer_.Set(timer_);

                if (timer_.TotalSeconds <= 0)
                {
                    uPopupShop_BPAM.Instance.GetShopList(true);
                    break;
                }

                yield return new WaitForSeconds(0.5f);
            }
        }
    }
}
