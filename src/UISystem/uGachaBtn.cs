/*
 * Drives the exclusive item gacha button and decides whether a free draw is available.
 * SetFreeGachaBtn cancels pending invokes, asks CheckFreeGacha, and shows either the free marker
 * or the normal background. CheckFreeGacha requires a server connection, then runs the standard
 * check and the premium check. Both checks read refresh times and counts from the user's exclusive
 * item info, may refill a count on a new day, and schedule a later SetFreeGachaBtn through the
 * static instance. The two time functions compute the seconds left for display without changing
 * any state.
 */
using System;
using UnityEngine;
using Revolt3;
using MyData.Data;

namespace UISystem
{
    public class uGachaBtn : MonoBehaviour
    {
        [SerializeField] private GameObject objFree_;
        [SerializeField] private GameObject objBg_;

        /// <summary>
        /// Set in Awake and cleared in OnDestroy; the static checks schedule refreshes through it
        /// and skip scheduling while it is null.
        /// </summary>
        private static uGachaBtn instance_ = null;

        private void Awake()
        {
            instance_ = this;
        }

        private void OnDestroy()
        {
            CancelInvoke();
            instance_ = null;
        }

        /// <summary>
        /// Reflects the result of the last SetFreeGachaBtn call through the free marker's active
        /// flag.
        /// </summary>
        public bool IsFreeGacha_
        {
            get { return objFree_.activeSelf; }
        }

        #region OnClick

        public void OnClick_Gacha()
        {
            AnalyticsManager.Instance.SendCampain(Constants.Ananlytics.PM_Entry_ExclusiveItem);

            UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_EXCLUSIVE_ITEMS);
        }
        #endregion

        public void SetFreeGachaBtn()
        {
            // Drops refreshes scheduled by earlier calls, since the checks below schedule new
            // ones.
            CancelInvoke();

            var isFreeGacha = CheckFreeGacha();

            objFree_.SetActive(isFreeGacha);
            objBg_.SetActive(!isFreeGacha);
        }

        public static bool CheckFreeGacha()
        {
            // 네트워크 연결이 안되면 무료 뽑기를 표시하지 않는다.
            if(Revolt3.NetworkManager.Instance.connectServer_ == false)
                return false;

            // Short-circuits: when CheckStandard returns true, CheckPremium does not run, so that
            // call neither refills nor schedules anything for premium.
            return CheckStandard() || CheckPremium();
        }

        #region 스틱과 시간을 보여주기 위한 함수들.
        /// <summary>
        /// Returns the seconds until the standard free draw, or 0 when a draw is available or user
        /// data is missing. Example: refresh at 10:00, FreeDrawingTime 120 minutes, now 11:30 and a
        /// count of 2 gives 1800; with a count of 0 it returns the seconds until midnight.
        /// </summary>
        public static long FreeStandartGachaTime()
        {
            if(GameManager.Instance.UserData == null)
                return 0;

            if(GameManager.Instance.UserData.exclusiveItemInfo_ == null)
                return 0;

            RV3_DrawingTable data   = Constants.GetMyGachaTable(eDrawingType.Normal);
            DateTime now            = DateClass.Now;
            DateTime refreshDay     = new DateTime(GameManager.Instance.UserData.exclusiveItemInfo_.refreshTime_Standard_.Year,
                                             GameManager.Instance.UserData.exclusiveItemInfo_.refreshTime_Standard_.Month,
                                             GameManager.Instance.UserData.exclusiveItemInfo_.refreshTime_Standard_.Day);

            DateTime today          = new DateTime(now.Year, now.Month, now.Day);

            // Compares dates only; a refresh day before today means a new day, so a free draw is
            // available.
            if(DateTime.Compare(refreshDay, today) < 0)
                return 0;

            DateTime nextFreeTime   = GameManager.Instance.UserData.exclusiveItemInfo_.refreshTime_Standard_.AddMinutes(data.FreeDrawingTime); 
            TimeSpan untilFree      = nextFreeTime - now;
            
            if(GameManager.Instance.UserData.exclusiveItemInfo_.standardCount_ > 0 && untilFree.TotalSeconds > 0)
                return (long)untilFree.TotalSeconds;

            if(GameManager.Instance.UserData.exclusiveItemInfo_.standardCount_ < 1)
                return (long)(today.AddDays(1) - now).TotalSeconds;

            return 0;
        }

        /// <summary>
        /// Requires UserData and its exclusiveItemInfo_ to be set, because it reads them without
        /// checks.
        /// </summary>
        private static bool CheckStandard()
        {
            RV3_DrawingTable data   = Constants.GetMyGachaTable(eDrawingType.Normal);
            DateTime now            = DateClass.Now;
            DateTime refreshDay     = new DateTime(GameManager.Instance.UserData.exclusiveItemInfo_.refreshTime_Standard_.Year,
                                             GameManager.Instance.UserData.exclusiveItemInfo_.refreshTime_Standard_.Month,
                                             GameManager.Instance.UserData.exclusiveItemInfo_.refreshTime_Standard_.Day);

            DateTime today          = new DateTime(now.Year,
                                           now.Month,
                                           now.Day);

            // A new day refills standardCount_ to the table's daily count and reports the draw as
            // available without scheduling anything.
            if(DateTime.Compare(refreshDay, today) < 0)
            {
                GameManager.Instance.UserData.exclusiveItemInfo_.standardCount_ = data.FreeDrawingDailyCount;
                return true;
            }

            DateTime nextFreeTime   = GameManager.Instance.UserData.exclusiveItemInfo_.refreshTime_Standard_.AddMinutes(data.FreeDrawingTime); 
            TimeSpan untilFree      = nextFreeTime - now;

            // Draws remain but the cooldown is still running, so a refresh is scheduled for when
            // the cooldown ends (1800 seconds in the example above).
            if(GameManager.Instance.UserData.exclusiveItemInfo_.standardCount_ > 0 && untilFree.TotalSeconds > 0)
            {
                if(instance_ != null)
                    instance_.Invoke("SetFreeGachaBtn", (float)untilFree.TotalSeconds);

                return false;
            }

            // No draws are left, so the refresh is scheduled for midnight, when the date
            // comparison above will refill the count.
            if(GameManager.Instance.UserData.exclusiveItemInfo_.standardCount_ < 1)
            {
                TimeSpan untilMidnight = today.AddDays(1) - now;
              
                if(instance_ != null)
                    instance_.Invoke("SetFreeGachaBtn", (float)untilMidnight.TotalSeconds);

                return false;
            }

            // Reached only with draws left and the cooldown over, meaning untilFree is at or below
            // zero.
            return true;
        }


        /// <summary>
        /// Follows the same steps as FreeStandartGachaTime, using the premium refresh time and
        /// premiumCount_.
        /// </summary>
        public static long FreePremiumGachaTime()
        {
            if(GameManager.Instance.UserData == null)
                return 0;

            if(GameManager.Instance.UserData.exclusiveItemInfo_ == null)
                return 0;
            
            RV3_DrawingTable data   = Constants.GetMyGachaTable(eDrawingType.Premium);
            DateTime refreshDay     = new DateTime(GameManager.Instance.UserData.exclusiveItemInfo_.refreshTine_Premium_.Year,
                                             GameManager.Instance.UserData.exclusiveItemInfo_.refreshTine_Premium_.Month,
                                             GameManager.Instance.UserData.exclusiveItemInfo_.refreshTine_Premium_.Day);

            DateTime now            = DateClass.Now;
            DateTime today          = new DateTime(now.Year,
                                           now.Month,
                                           now.Day);
            if(DateTime.Compare(refreshDay, today) < 0)
                return 0;

            DateTime nextFreeTime   = GameManager.Instance.UserData.exclusiveItemInfo_.refreshTine_Premium_.AddMinutes(data.FreeDrawingTime);
            TimeSpan untilFree      = nextFreeTime - now;

            if(GameManager.Instance.UserData.exclusiveItemInfo_.premiumCount_ > 0 && untilFree.TotalSeconds > 0)
                return (long)untilFree.TotalSeconds;

            if(GameManager.Instance.UserData.exclusiveItemInfo_.premiumCount_ < 1)
                return (long)(today.AddDays(1) - now).TotalSeconds;
           
            return 0;
        }

        /// <summary>
        /// Also refills premiumCount_ on a new day. While blocked it returns false and schedules a
        /// refresh for the end of the premium cooldown; the midnight reschedule depends on
        /// standardCount_.
        /// </summary>
        private static bool CheckPremium()
        {
            RV3_DrawingTable data   = Constants.GetMyGachaTable(eDrawingType.Premium);
            DateTime refreshDay     = new DateTime(GameManager.Instance.UserData.exclusiveItemInfo_.refreshTine_Premium_.Year,
                                             GameManager.Instance.UserData.exclusiveItemInfo_.refreshTine_Premium_.Month,
                                             GameManager.Instance.UserData.exclusiveItemInfo_.refreshTine_Premium_.Day);

            DateTime now            = DateClass.Now;
            DateTime today          = new DateTime(now.Year,
                                           now.Month,
                                           now.Day);
         
            if(DateTime.Compare(refreshDay, today) < 0)
            {
                // The new-day refill mirrors CheckStandard, using the premium table's daily count.
                GameManager.Instance.UserData.exclusiveItemInfo_.premiumCount_ = data.FreeDrawingDailyCount;
                return true;
            }

            DateTime nextFreeTime   = GameManager.Instance.UserData.exclusiveItemInfo_.refreshTine_Premium_.AddMinutes(data.FreeDrawingTime);
            TimeSpan untilFree      = nextFreeTime - now;

            // Unlike CheckStandard, a running cooldown blocks the draw even when the count is
            // zero. With a count of 0 and the cooldown over, untilFree is negative, and the
            // cooldown reschedule below is skipped because it needs premiumCount_ above 0.
            if(untilFree.TotalSeconds > 0 || GameManager.Instance.UserData.exclusiveItemInfo_.premiumCount_ < 1)
            {
                if(GameManager.Instance.UserData.exclusiveItemInfo_.standardCount_ > 0)
                {
                    TimeSpan untilMidnight = today.AddDays(1) - now;

                    if(instance_ != null)
                        instance_.Invoke("SetFreeGachaBtn", (float)untilMidnight.TotalSeconds);
                }

                if(GameManager.Instance.UserData.exclusiveItemInfo_.premiumCount_ > 0 && instance_ != null)
                    instance_.Invoke("SetFreeGachaBtn", (float)untilFree.TotalSeconds);

                return false;
            }

            return true;
        }
        #endregion
    }
}
