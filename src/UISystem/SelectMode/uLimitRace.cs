/*
 * Shows the limited-time mode tile. Below the mode's open level it stays off and shows the
 * required level. Otherwise it turns on and counts down to the next midnight of DateClass.Now,
 * re-arming itself each time the timer finishes. Clicks open the mode only while the on state is
 * active.
 */
using UnityEngine;
using Revolt3;
using Revolt3.UI;
using Revolt3.User;

namespace UISystem.SelectMode
{
    public class uLimitRace : MonoBehaviour
    {
        [SerializeField] private GameObject objOn_;
        [SerializeField] private GameObject objOff_;

        [SerializeField] private Revolt3.UI.uTimer timer_;

        [SerializeField] private UILabel openCondition;

        private Data userData_;

        public void Init()
        {
            userData_ = GameManager.Instance.UserData;

            // Starts in the off state, so the tile stays locked unless the level check below
            // passes.
            SetActive(false);

            MyData.Data.RV3_ModeTable table = MyData.Data.DataManager.GetRV3_ModeTable((int)GameDefinition.eGameModeType.Limit);
            if (userData_.Level >= table.ModeOpenLevel)
            {
                SetInfo();
                // Assigned after the first SetInfo, so each time the timer finishes the next
                // midnight is computed again.
                timer_.onFinished = new DelegateDefault(SetInfo);
            }
            else
            {
                if (openCondition)
                    openCondition.text = string.Format(Revolt3.Constants.STR.OpenConditionLevel, table.ModeOpenLevel);
            }
        }

        void SetInfo()
        {
            SetActive(true);

            System.DateTime now = DateClass.Now;

            System.DateTime endDate = now.AddDays(1.0);

            // Truncating tomorrow's date to 00:00 gives the next midnight; e.g. at 22:30 the end
            // is 00:00, 1.5 hours away.
            endDate = new System.DateTime(endDate.Year, endDate.Month, endDate.Day, 0, 0, 0);
            long ticksLeft = endDate.Ticks - now.Ticks;
            // Ticks are 100 ns, so dividing by 1e7 gives seconds (5400 in the example). The result
            // is added to the real-time clock that the timer counts against.
            timer_.SetEndTime(Time.realtimeSinceStartup + ticksLeft / 1e7f);
        }

        public void OnClick_Mode()
        {
            if (objOn_.activeSelf == true)
            {
                AnalyticsManager.Instance.SendCampain(Revolt3.Constants.Ananlytics.PM_Entry_LimitMode);
                UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_LIMIT_RACE_SELECT);
            }
            else
            {
                UIManager.OpenPopup(Revolt3.Constants.STR.Info, Revolt3.Constants.STR.Msg_NotOpenLimit, null);
            }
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
    }
}
