/*
 * Hosts the two-tab shop popup whose tab bodies hold the uShopBp and uShopAftermarket panels.
 * OnOpen wires each tab button to SetButton, hides every tab body and asks the server for the shop
 * list. The reply either just resets both shops or, on first load, runs CorInitShop, which waits
 * for IABMgr before initializing both shops and choosing the start tab. The static Instance lets
 * other code reach the live popup between Awake and OnDestroy.
 */
using System.Collections;
using Revolt3;
using static Revolt3.Constants;
using Revolt3.Defines;
using UISystem.Shop;
using UnityEngine;

namespace UISystem
{
    public class uPopupShop_BPAM : SubUIBase
    {

        [SerializeField]
        private UIPanel panelArrow_;
        [SerializeField]
        private UIScrollBar scrollBar_;

        [SerializeField]
        uTopMenuBase[] menu_;

        [SerializeField]
        GameObject[] objMenu_;

        [SerializeField] private uShopBp bpShop_;
        [SerializeField] private uShopAftermarket afterShop_;

        /// <summary>
        /// Set in Awake and cleared in OnDestroy; with two live popups it points at whichever woke
        /// last.
        /// </summary>
        public static uPopupShop_BPAM Instance;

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
            return eSubUI.SU_POPUP_SHOP_BPAM;
        }

        public override IEnumerator OnOpen(UIValueBase _value)
        {          
            panelArrow_.depth = GetComponentInParent<UIPanel>().depth + 2;
            // A null argument keeps the previous myValue_, so CorInitShop opens on the last given
            // type or, if none was ever given, on tab 0.
            if (_value != null)
            {
                myValue_ = (Value)_value;
            }
            for (int i = 0; i < menu_.Length; ++i)
            {
                menu_[i].Set(i, SetButton);
                // menu_ and objMenu_ are matched by index, so objMenu_ needs at least as many
                // entries as menu_; all bodies stay hidden until a tab is picked.
                objMenu_[i].SetActive(false);
                
            }
            GetShopList(false);
            return base.OnOpen(_value);
        }

        

        public void GetShopList(bool _refresh)
        {
            // This loading overlay is hidden only on the refresh path or at the end of
            // CorInitShop.
            GameManager.Instance.ShowLoading(true);
            NetworkManager.Instance.GetShopList_BPAM(delegate
            {
                if (_refresh == true)
                {
                    // UI만 갱신인 경우
                    bpShop_.ResetItem();
                    afterShop_.ResetItem();
                    
                    GameManager.Instance.ShowLoading(false);
                }
                else
                {
                    // 초기화가 완료 된 후 UI 갱신
                    StartCoroutine(CorInitShop());
                }
                scrollBar_.value = 0f;
            });
        }
        
        private IEnumerator CorInitShop()
        {
            GameManager.Instance.ShowLoading(true);
            // Polls once per frame until IABMgr.Instance reports Initialized_, so neither shop is
            // initialized before that.
            while (IABMgr.Instance.Initialized_ == false)
            {
                yield return new WaitForEndOfFrame();
            }

            bpShop_.Init();
            afterShop_.Init();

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
        /// Tab 0 hides the scroll arrow and any other index shows it; the chosen tab and its body
        /// turn on, all others off, and the scroll bar returns to the top.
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
        /// BPShop maps to tab 0 and every other shop type to tab 1.
        /// </summary>
        public void SetButton(MyData.Data.eShopType _type)
{
    if (_type == MyData.Data.eShopType.BPShop)
    {
        SetButton(0);
    }
    else
    {
        SetButton(1);
    }
}
    }
}
