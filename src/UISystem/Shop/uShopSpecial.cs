/*
 * Tab container that switches between a special-offer page and a package page, each with its own
 * shop component. Init initializes both pages and then opens the special tab. Each tab handler
 * shows one page, hides the other and swaps the two button colors. The ad handler logs an
 * analytics event and then shows an ad with no callbacks.
 */
using UnityEngine;

namespace UISystem.Shop
{
    public class uShopSpecial : MonoBehaviour
    {
        [SerializeField]
        private UISprite btnSpecial_;

        [SerializeField]
        private UISprite btnPackage_;

        [SerializeField]
        private GameObject objSpecial_;

        [SerializeField]
        private GameObject objPackage_;

        /// <summary>
        /// Tint for the active tab button; colorBtnOff_ tints the inactive one.
        /// </summary>
        [SerializeField]
        private Color colorBtnOn_;

        [SerializeField]
        private Color colorBtnOff_;

        [SerializeField]
        private uSpecialShop specialShop_;

        [SerializeField]
        private uPackageShop packageShop_;

        public void Init()
        {
            this.specialShop_.Init();
            this.packageShop_.Init();
            // Both pages are initialized before the special tab is opened first.
            this.OnClick_Special();
        }

        public void OnClick_Special()
        {
            this.objSpecial_.SetActive(true);
            this.objPackage_.SetActive(false);
            this.btnSpecial_.color = this.colorBtnOn_;
            this.btnPackage_.color = this.colorBtnOff_;
        }

        public void OnClick_Package()
        {
            this.objSpecial_.SetActive(false);
            this.objPackage_.SetActive(true);
            this.btnPackage_.color = this.colorBtnOn_;
            this.btnSpecial_.color = this.colorBtnOff_;
        }

        public void OnClick_ViewAD()
        {
            AnalyticsManager.Instance.SendEvent(Revolt3.Constants.Ananlytics.Category_Ads, Revolt3.Constants.Ananlytics.Action_FreeCoin, Revolt3.Constants.Ananlytics.Label_Video, Revolt3.Constants.Ananlytics.Value_Count);
            // With null callbacks, nothing here reacts to the ad finishing or failing.
            AdsManager.Instance.Show(null, null, null);
        }
    }
}
