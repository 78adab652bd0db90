/*
 * Displays the user's aftermarket shop entries as a horizontal row of cells and counts down to the
 * next server refresh of that list. Init must run first: it loads the list and refresh time from
 * user data, reuses, creates or trims cells so cell i shows afterList_[i], and sets inited_ so
 * OnEnable can restart the countdown. A click stores the cell index in buyIndex_, checks the
 * matching balance and opens a buy popup whose confirm calls Buy; the server reply then redraws
 * only that cell. A manual refresh goes through a confirm popup and a server call, then ResetItem
 * re-runs Init and restarts the timer.
 */
namespace UISystem.Shop
{
    using UnityEngine;
    using System.Collections;
    using System.Collections.Generic;
    using System;

    using MyData.Data;
    using static Revolt3.User.Data;

    using Revolt3;
    using static Revolt3.Constants;
    using static Revolt3.NetworkManager;
    using Revolt3.User;

    public class uShopAftermarket : MonoBehaviour
    {
        [SerializeField] private UIPanel panelScroll_;
        [SerializeField] private UIGrid grid_;
        [SerializeField] private UILabel labNewItem_;
        [SerializeField] private uTimer newItemTimer_;
        [SerializeField] private UILabel labBtnRefresh_;
        [SerializeField] private uWidgetWithLabel wwlRefresh_;

        /// <summary>
        /// Expiry moment of the current list, converted from user data in Init; CorTimer counts
        /// down to it.
        /// </summary>
        private System.DateTime refreshTime_;
        /// <summary>
        /// Set on click and read again by Buy and BuyCallback after the popup and the server round
        /// trip, so a later click changes which entry those use.
        /// </summary>
        private int buyIndex_;

        /// <summary>
        /// Refers to the list held by user data, so changes made to that list are seen here when a
        /// cell is redrawn.
        /// </summary>
        private List<ShopRandomItem> afterList_;
        /// <summary>
        /// Set by Init; before that Start hides the countdown and OnEnable starts no timer, because
        /// refreshTime_ is not loaded yet.
        /// </summary>
        private bool inited_;

        /// <summary>
        /// Time left until refreshTime_, recomputed every half second by CorTimer and readable from
        /// outside.
        /// </summary>
        public TimeSpan timer_ { get; private set; }
        /// <summary>
        /// Cells are kept across Init calls so a refresh reuses them instead of rebuilding the row.
        /// </summary>
        private List<uBpShopItem> item_ = new List<uBpShopItem>();

        void Start()
        {
            labNewItem_.text = "New items in";

            wwlRefresh_.Set();

            // If Init already ran before Start, inited_ is true and the countdown stays visible.
            if (inited_ == false)
            {
                newItemTimer_.gameObject.SetActive(false);
            }
        }

        void OnEnable()
        {
            // Coroutines stop when the GameObject is deactivated, so re-enabling the panel starts
            // the countdown again.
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

            // One depth above the nearest parent UIPanel so the scroll list is drawn over it.
            panelScroll_.depth = GetComponentInParent<UIPanel>().depth + 1;

            afterList_ = GameManager.Instance.UserData.shopAfterList_;
            refreshTime_ = DateClass.ToDateTime(GameManager.Instance.UserData.shopAfterSet_.refreshTime_);

            newItemTimer_.gameObject.SetActive(true);

            GameObject _prefab = ResourceManager.Instance.LoadRes(ResourcePath.BpShopItem) as GameObject;

            for (int i = 0; i < afterList_.Count; ++i)
            {
                // An index past the existing cells gets a new one, appended, so cell i is always
                // created at position i.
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
                    _item.Set(afterList_[i]);

                    item_.Add(_item);
                }
                else
                {
                    // An existing cell is re-bound to its index and the new entry.
                    item_[i].Init(i, OnClick_Item);
                    item_[i].Set(afterList_[i]);
                }
            }

            // Surplus cells are removed from the end: 8 cells and 5 entries destroy cells 7, 6 and
            // 5.
            if (item_.Count > afterList_.Count)
            {
                int _cnt = item_.Count - afterList_.Count;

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
            if (afterList_[_index].priceType_ == eCostType.BP)
            {
                // Only a price strictly above the balance is refused; a price type other than
                // these three goes straight to the popup.
                if (afterList_[_index].price_ > GameManager.Instance.UserData.Bp)
                {
                    UIManager.OpenErrorPopup(HttpResult.ERR_NOT_ENOUGH_BP);
                    return;
                }
            }
            else if (afterList_[_index].priceType_ == eCostType.Coin)
            {
                if (afterList_[_index].price_ > GameManager.Instance.UserData.Coin)
                {
                    UIManager.OpenErrorPopup(HttpResult.ERR_NOT_ENOUGH_GOLD);
                    return;
                }
            }
            else if (afterList_[_index].priceType_ == eCostType.Gem)
            {
                if (afterList_[_index].price_ > GameManager.Instance.UserData.Gem)
                {
                    UIManager.OpenErrorPopup(HttpResult.ERR_NOT_ENOUGH_GEM);
                    return;
                }
            }
            //팝업
            uMsgBox_BuyIt.Value.eType _cType;

            // Piece items open the popup in car mode, every other type in item mode.
            if (item_[_index].itemType == eMaterialType.Piece)
            {
                _cType = uMsgBox_BuyIt.Value.eType.Car;
            }
            else
            {
                _cType = uMsgBox_BuyIt.Value.eType.Item;
            }

            // The price is shown with group separators, e.g. 12500 becomes 12,500; the popup's
            // confirm calls Buy.
            uMsgBox_BuyIt.Value _value = new uMsgBox_BuyIt.Value(item_[_index].itemName_, afterList_[_index].price_.ToString("#,0"), afterList_[_index].priceType_, _cType, Buy);

            UIManager.Instance.OpenSubUI(eSubUI.SU_MSGBOX_BUYIT, _value);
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

            // Lets the grid lay out the cells again after some were added or removed.
            grid_.Reposition();
        }

        public void Buy()
        {
            // Buys one unit of the entry at buyIndex_; BuyCallback runs when the server answers.
            NetworkManager.Instance.ShopBuy(eShopType.AfterMarket, afterList_[buyIndex_].id_, 1, BuyCallback);
        }

        private void BuyCallback()
        {
            // The analytics label is the item id, " x " and the count, e.g. 3002 x 5.
            AnalyticsManager.Instance.SendEvent(Ananlytics.Category_Shop, Ananlytics.Action_AfterMarket, Values.MakeString(afterList_[buyIndex_].itemId_.ToString(), " x ", afterList_[buyIndex_].count_.ToString()), Ananlytics.Value_Count);

            // Only the bought cell is redrawn, from the entry in the shared list.
            item_[buyIndex_].Set(afterList_[buyIndex_]);
        }

        public void OnClick_Refresh()
        {
            // A confirm popup is offered only while manual refreshes remain; otherwise an info box
            // says they are used up.
            if (GameManager.Instance.UserData.shopAfterSet_.refreshCount_ > 0)
            {
                uMsgBox_ShopRefresh.Value _value = new uMsgBox_ShopRefresh.Value(eShopType.AfterMarket, ShopRefresh);
                UIManager.Instance.OpenSubUI(eSubUI.SU_MSGBOX_SHOP_REFRESH, _value);
            }
            else
            {
                uMsgBox_Ok.Value _value = new uMsgBox_Ok.Value(STR.RefreshOver_Title, STR.RefreshOver_Msg);
                UIManager.Instance.OpenSubUI(eSubUI.SU_MSGBOX_OK, _value);
            }
        }

        private void ShopRefresh()
        {
            NetworkManager.Instance.ShopRefresh(eShopType.AfterMarket, ResetItemCallback);
        }

        private void ResetItemCallback()
        {
            AnalyticsManager.Instance.SendEvent(Ananlytics.Category_Shop, Ananlytics.Action_AfterMarket, Ananlytics.Label_Refresh, Ananlytics.Value_Count);
            ResetItem();
        }

        /// <summary>
        /// Polls every half second; when the time runs out it asks the shop popup to fetch new
        /// lists and ends, without setting the label on that last pass.
        /// </summary>
        IEnumerator CorTimer()
        {
            while (true)
            {
                timer_ = refreshTime_ - DateClass.Now;

                if (timer_.TotalSeconds <= 0)
                {
                    uPopupShop_BPAM.Instance.GetShopList(true);
                    break;
                }

                newItemTimer_.Set(timer_);

                yield return new WaitForSeconds(0.5f);
            }
        }
    }
}
