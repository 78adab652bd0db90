/*
 * Fills the multiplayer tile with the token count, fixed texts and a countdown. When MultiMgr
 * holds info, it also shows the player's position and LP and BP totals. Clicking the tile checks
 * the server connection, then logs the entry and calls MultiMgr.SendInfo.
 */
using UnityEngine;
using Revolt3;
using Revolt3.Mode;
using Revolt3.Library;
using static Revolt3.Constants;
using Revolt3.User;

namespace UISystem.SelectMode
{
    public class uMultiplayRace : MonoBehaviour
    {
        [SerializeField] private GameObject objOn_;
        [SerializeField] private GameObject objOff_;

        [SerializeField] private UILabel labTokenCount_;
        [SerializeField] private UILabel labTokenMsg_;

        [SerializeField] private UILabel labNo_;
        [SerializeField] private UILabel labNoValue_;
        [SerializeField] private uAlignCenter centerNo_;

        [SerializeField] private UILabel labPos_;
        [SerializeField] private UILabel labPosValue_;
        [SerializeField] private UILabel labPosUnrank_;

        [SerializeField] private UILabel labRewards_;
        [SerializeField] private UILabel labLPointValue_;
        [SerializeField] private UILabel labBPointValue_;
        [SerializeField] private UILabel labRewardsNodata_;

        [SerializeField] private uTimer timer_;

        [SerializeField] private UILabel labTitle_;

        private Data userData_;

        public void Init()
        {
            userData_ = GameManager.Instance.UserData;

            // Init always turns the tile on, so OnClick_Mode takes the open branch unless
            // SetActive(false) runs afterwards.
            SetActive(true);

            labTitle_.text = GameManager.GetString(STR.Multiplay);

            // With no Token entry in battery, the count label is left empty rather than showing 0.
            if (userData_.MyInfo.battery.ContainsKey(MyData.Data.eTicketType.Token) == true)
                labTokenCount_.text = userData_.MyInfo.battery[MyData.Data.eTicketType.Token].Count.ToString();
            else
                labTokenCount_.text = string.Empty;
            labTokenMsg_.text = "Opens In";

            labNo_.text = GameManager.GetString(STR.NumberNo);
            labNoValue_.text = "0";
            centerNo_.Set();

            // The countdown is a fixed span of 3 h 13 min 45 s and is not derived from any
            // schedule.
            timer_.Set(new System.TimeSpan(3,13,45));

            labPos_.text = STR.POS_comma;
            // The value labels are cleared first, so they stay empty when MultiMgr has no info.
            labPosValue_.text = string.Empty;
            labPosUnrank_.text = "Unranked"; 

            labRewards_.text = GameManager.GetString(STR.Current_Rewards);
            labLPointValue_.text = string.Empty;
            labBPointValue_.text = string.Empty;

            if (Singleton<MultiMgr>.Instance.Info_ != null)
            {
                // "#,0" groups thousands, e.g. 12345 shows as 12,345 under a culture that uses
                // commas.
                labPosValue_.text = Singleton<MultiMgr>.Instance.Info_.MyPos.ToString("#,0");
                labLPointValue_.text = Singleton<MultiMgr>.Instance.Info_.CurrentLP.ToString("#,0");
                labBPointValue_.text = Singleton<MultiMgr>.Instance.Info_.CurrentBP.ToString("#,0");
            }
            labRewardsNodata_.text = "No Data";
        }

        public void SetActive(bool _active)
        {
            if (_active == true)
            {
                objOn_.SetActive(true);
                objOff_.SetActive(false);
            }
            else
            {
                objOn_.SetActive(false);
                objOff_.SetActive(true);
            }
        }

        public void OnClick_Mode()
        {
            if (objOn_.activeSelf == true)
            {
                // Without a server connection, a message box is shown and neither the analytics
                // event nor SendInfo runs.
                if (NetworkManager.Instance.connectServer_ == false)
                {
                    uMsgBox_Ok.Value outValue = new uMsgBox_Ok.Value("Not Connect Server", null);
                    UIManager.Instance.OpenSubUI(eSubUI.SU_MSGBOX_OK, outValue);
                    return;
                }

                AnalyticsManager.Instance.SendCampain(Ananlytics.PM_Entry_MultiMode);
                Singleton<MultiMgr>.Instance.SendInfo();
            }
            else
            {
                // Shows the same not-open message that the limited mode uses.
                UIManager.OpenPopup(STR.Info, STR.Msg_NotOpenLimit, null);
            }
        }
    }
}
