/*
 * Gem shop tab showing VIP level and progress next to the gem purchase list. Start runs a
 * half-second polling coroutine on GameManager that refreshes both level labels, the progress text
 * and slider, and the VIP badge. That coroutine ends only when labVipLv_Now_ reads as null, which
 * happens once Release clears it in OnDestroy. Init hides the optional ad button and builds the
 * gem list.
 */
namespace UISystem.Shop
{
    using MyData.Data;
    using Revolt3;
    using static Revolt3.Constants;
    using System.Collections;
    using UnityEngine;

    public class uShopGem : MonoBehaviour
    {
        [SerializeField] private uShopGemList itemList_;

        [SerializeField] private UILabel labVipLv_Now_;
        [SerializeField] private UILabel labVipLv_Next_;
        [SerializeField] private UILabel labVipExp_;
        [SerializeField] private UISlider sliderExp_;
        [SerializeField] private uVipSet vipSet_;

        [SerializeField] GameObject m_ViewAds;

        private int buyIndex_;
        /// <summary>
        /// Cached table row for the current level, fetched again only when the level changes.
        /// </summary>
        private RV3_VIPTable vipTable_;

        void Start()
        {
            // Run on GameManager rather than this object, so it is not stopped with it; the null
            // check in CorSetVip ends it.
            GameManager.Instance.StartCoroutine(CorSetVip());
        }

        private IEnumerator CorSetVip()
        {
            while (true)
            {
                // A destroyed UILabel or one cleared by Release both compare equal to null, which
                // ends the loop.
                if (labVipLv_Now_ == null)
                {
                    yield break;
                }

                int _nowLv = GameManager.Instance.UserData.Vip_level;
                // The next level is clamped, so at the maximum both labels show the same level.
                int _nextLv = GameManager.Instance.UserData.Vip_level + 1; if (_nextLv > GlobalWeight_INT.VipMaxLevel)
                {
                    _nextLv = GlobalWeight_INT.VipMaxLevel;
                }

                if (vipTable_ == null || vipTable_.VIPLevel != _nowLv)
                {
                    vipTable_ = DataManager.GetRV3_VIPTable(GameManager.Instance.UserData.Vip_level);
                }

                labVipLv_Now_.text = string.Format(STR.VipLv, _nowLv.ToString("0"));
                labVipLv_Next_.text = string.Format(STR.VipLv, _nextLv.ToString("0"));

                // At the top level the text reads max and the bar is full.
                if (_nowLv == GlobalWeight_INT.VipMaxLevel)
                {
                    labVipExp_.text = STR.MaxLevel;
                    sliderExp_.value = 1.0f;
                }
                else
                {
                    labVipExp_.text = Values.MakeString(GameManager.Instance.UserData.Vip_exp.ToString(), " / ", vipTable_.VIPNextExp.ToString());
                    // InverseLerp gives the clamped fraction: 150 exp of 600 needed sets the
                    // slider to 0.25.
                    sliderExp_.value = Mathf.InverseLerp(0, vipTable_.VIPNextExp, GameManager.Instance.UserData.Vip_exp);
                }
                vipSet_.Set(GameManager.Instance.UserData.Vip_level);
                yield return new WaitForSeconds(0.5f);
            }
        }

        public void Init()
        {
            if (m_ViewAds != null)
            {
                m_ViewAds.SetActive(false);
            }

            itemList_.Init();
        }

        //파괴후에도 매니저에서 참조하고 있는 것 삭제
        public void Release()
        {
            itemList_ = null;

            labVipLv_Now_ = null;
            labVipLv_Next_ = null;
            labVipExp_ = null;
            sliderExp_ = null;
            vipSet_ = null;
        }

        private void OnDestroy()
        {
            Release();
        }

        public void OnClick_ViewAD()
        {
            AnalyticsManager.Instance.SendEvent(Ananlytics.Category_Ads, Ananlytics.Action_FreeGem, Ananlytics.Label_Video, Ananlytics.Value_Count);
            AdsManager.Instance.Show();
        }
    }
}
