/*
 * Special-offer page: Init hides the ad view if one is assigned and fills its single monthly item
 * with index 0, and enabling the page turns off the shop's scroll arrows. The ad handler logs an
 * event and shows an ad without callbacks.
 */
using UISystem.VIP;
using UnityEngine;

namespace UISystem.Shop
{
    public class uSpecialShop : MonoBehaviour
    {
        [SerializeField]
        private uSpecialItem item_;

        [SerializeField]
        private GameObject m_ViewAds;

        public void Init()
        {
            // The ad view may be left unassigned, hence the null check.
            if (m_ViewAds != null)
                m_ViewAds.SetActive(false);

            this.item_.Set(0);
        }

        private void OnEnable()
        {
            // Runs every time the page becomes active, including tab switches.
            uPopupShop_Main.SetScrollArrow(false);
        }

        public void OnClick_ViewAD()
        {
            AnalyticsManager.Instance.SendEvent(Revolt3.Constants.Ananlytics.Category_Ads, Revolt3.Constants.Ananlytics.Action_FreeCoin, Revolt3.Constants.Ananlytics.Label_Video, Revolt3.Constants.Ananlytics.Value_Count);
            AdsManager.Instance.Show(null, null, null);
        }
    }
}
