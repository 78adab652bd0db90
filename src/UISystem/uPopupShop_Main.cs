/*
 * Hosts the main shop popup with tab bodies for the special, package, coin pack, coin and crystal
 * shops. OnOpen stores the open value, wires each tab to SetButton and requests the goods list.
 * Each reply starts CorInitShop, which waits for IABMgr, initializes all five shops and opens the
 * requested tab. The static Instance and SetScrollArrow let other code toggle this popup's scroll
 * arrow while it is alive.
 */
using System.Collections;
using Revolt3;
using static Revolt3.Constants;
using Revolt3.Defines;
using UISystem.Shop;
using UnityEngine;

namespace UISystem
{
    public class uPopupShop_Main : SubUIBase
    {

        [SerializeField]
        private UIPanel panelArrow_;
        [SerializeField]
        private UIScrollBar scrollBar_;

        [SerializeField]
        uTopMenuBase[] menu_;

        [SerializeField]
        GameObject[] objMenu_;

        [SerializeField] private uSpecialShop specialShop_;

        [SerializeField] private uPackageShop packageShop_;
        
        [SerializeField] private uShopCoinPack coinPackShop_;
        
        [SerializeField] private uShopCoin coinShop_;
        [SerializeField] private uShopGem crystalShop_;

        public static uPopupShop_Main Instance;

        private Value myValue_;

        public class Value : UIValueBase
        {
            public MyData.Data.eShopType openType_;

            public Value(MyData.Data.eShopType _openType)
            {
                openType_ = _openType;
            }
        }

        private void Awake()
        {
            Instance = this;
        }

        private void OnDestroy()
        {
            Instance = null;
        }

        public override eSubUI GetUIType()
        {
            return eSubUI.SU_POPUP_SHOP_MAIN;
        }

        public override IEnumerator OnOpen(UIValueBase _value)
        {          
            panelArrow_.depth = GetComponentInParent<UIPanel>().depth + 2;
            // A null argument casts to null, which makes CorInitShop open tab 0.
            myValue_ = (Value)_value;

            for(int i = 0; i < menu_.Length; ++i)
            {
                menu_[i].Set(i, SetButton);
            }
            GetShopList(false);
            return base.OnOpen(_value);
        }

        public void GetShopList(bool _refresh)
        {
            GameManager.Instance.ShowLoading(true);

            // Every reply, refresh or not, reinitializes all five shops through CorInitShop and
            // resets the scroll bar to the top.
            NetworkManager.Instance.GetShopList_Goods(delegate
            {
                // 초기화가 완료 된 후 UI 갱신
                StartCoroutine(CorInitShop());

                scrollBar_.value = 0f;
            });
             
        }

        private IEnumerator CorInitShop()
        {
            // Loading stays on through the wait and the five Init calls and is cleared only at the
            // end.
            GameManager.Instance.ShowLoading(true);
            while (IABMgr.Instance.Initialized_ == false)
            {
                yield return new WaitForEndOfFrame();
            }
            specialShop_.Init();
            packageShop_.Init();
            
            coinPackShop_.Init();
            
            coinShop_.Init();
            crystalShop_.Init();

            if (myValue_ != null)
            {
                SetButton(myValue_.openType_);
            }
            else
            {
                SetButton(0);
            }
			GameManager.Instance.ShowLoading(false);
        }
        
        /// <summary>
        /// CoinShop opens tab 3 and any other shop type opens tab 4, so the menu order must keep
        /// those shops at those indices.
        /// </summary>
        public void SetButton(MyData.Data.eShopType _type)
{
    if (_type == MyData.Data.eShopType.CoinShop)
    {
        SetButton(3);
    }
    else
    {
        SetButton(4);
    }
}


        /// <summary>
        /// Tab 0 hides the scroll arrow and any other index shows it; only the chosen tab and its
        /// body stay active, and the scroll bar goes back to the top.
        /// </summary>
        void SetButton(int _onButtonIndex)
        {
            if (_onButtonIndex == 0)
            {
                panelArrow_.cachedGameObject.SetActive(false);
            }
            else
            {
                panelArrow_.cachedGameObject.SetActive(true);
            }

            for(int i = 0; i < menu_.Length; ++i)
            {
                if (i == _onButtonIndex)
                {
                    menu_[i].SetActive(true);
                    objMenu_[i].SetActive(true);
                    scrollBar_.value = 0f;
                }
                else
                {
                    menu_[i].SetActive(false);
                    objMenu_[i].SetActive(false);
                }
            }
        }
        /// <summary>
        /// Does nothing when no popup is alive; otherwise it overrides the arrow state last set by
        /// SetButton.
        /// </summary>
        public static void SetScrollArrow(bool _active)
        {
            if (Instance == null)
            {
                return;
            }

            Instance.panelArrow_.cachedGameObject.SetActive(_active);
        }
    }
}
