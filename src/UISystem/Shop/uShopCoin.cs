/*
 * Coin shop tab: Init hides the optional ad button and builds the coin list, and the ad button
 * logs an analytics event before showing an ad.
 */
namespace UISystem.Shop
{
    using MyData.Data;
    using Revolt3;
    using static Revolt3.Constants;
    using UnityEngine;

    public class uShopCoin : MonoBehaviour
    {
        [SerializeField] uShopCoinList listItem_;

        [SerializeField] GameObject m_ViewAds;

        void Start()
        {

        }


        public void Init()
        {
            if (m_ViewAds != null)
            {
                m_ViewAds.SetActive(false);
            }

            listItem_.Init();
        }

        public void OnClick_ViewAD()
        {
            AnalyticsManager.Instance.SendEvent(Ananlytics.Category_Ads, Ananlytics.Action_FreeCoin, Ananlytics.Label_Video, Ananlytics.Value_Count);
            AdsManager.Instance.Show();
        }
    }
}
