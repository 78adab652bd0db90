/*
 * Shows the standard drawing item, whose single draw is free while draws remain for the day and no
 * cooldown is running. Set fills the shared labels through the base, then CalcRemainTime chooses
 * between a paid layout with a running countdown and a free layout that shows the remaining count.
 * CorTimer runs on GameManager and redraws the countdown from refreshTime_. When it expires,
 * ResetCount refills the count if it is used up and calls Set again, which stops the previous
 * timer and decides the mode anew.
 */
using UnityEngine;
using System.Collections;
using MyData.Data;
using Revolt3;

namespace UISystem.ExclusiveItems
{
	public class uItemStandard : uItemBase
	{
        [SerializeField]
        GameObject objFreeCount_;
        [SerializeField]
        uWidgetWithLabel wwlFreeCount_;
        [SerializeField]
        GameObject objFreeTimer_;
        [SerializeField]
        uTimer freeTimer_;
        [SerializeField]
        GameObject objFree_;

        /// <summary>
        /// Moment the free draw unlocks; CorTimer compares DateClass.Now against it every 0.25 s.
        /// </summary>
        System.DateTime refreshTime_;
        System.TimeSpan refreshCheckTimer_;
        /// <summary>
        /// Kept so that CalcRemainTime can stop the countdown started by an earlier Set.
        /// </summary>
        Coroutine timer_;

        public override void Set ()
		{
            myType_ = eDrawingType.Normal;

            base.Set ();

            // True means the free draw is locked: the price is shown and freeGacha_ stays false,
            // so the base's OnClick_Buy1 checks the balance.
            if (CalcRemainTime())
            {
                freeGacha_ = false;

                objFreeCount_.SetActive(false);
                objFreeTimer_.SetActive(true);

                BtnBuy1_.NormalImg = "BtnSet01_N";
                BtnBuy1_.PressImg = "BtnSet01_H";
                BtnBuy1_.DisableImg = "BtnSet01_H";

                BtnBuy1_.Enable();

                objFree_.SetActive(false);

                wwlPrice1_.gameObject.SetActive(true);
                SetPrice(wwlPrice1_, iconAsset1_, myTable_.BasicDrawingPriceType, basicPrice_);
            }
            else
            {
                freeGacha_ = true;

                objFreeTimer_.SetActive(false);
                objFreeCount_.SetActive(true);

                // Shows the draws left over the daily limit. For example, standardCount_ 2 and
                // FreeDrawingDailyCount 5 read 2/5.
                wwlFreeCount_.text_ = Values.MakeString(new string[] { GameManager.Instance.UserData.exclusiveItemInfo_.standardCount_.ToString(), "/", myTable_.FreeDrawingDailyCount.ToString() });

                BtnBuy1_.NormalImg = "BtnSet02_N";
                BtnBuy1_.PressImg = "BtnSet02_H";
                BtnBuy1_.DisableImg = "BtnSet02_H";
                BtnBuy1_.Enable();

                wwlPrice1_.gameObject.SetActive(false);
                objFree_.SetActive(true);
            }
		}

        /// <summary>
        /// Returns true while the free draw is locked, either because the cooldown from the last
        /// free draw has not ended or because no draws are left today.
        /// </summary>
        bool CalcRemainTime()
        {
            Debug.Log("GachaTime(Standard) : " + GameManager.Instance.UserData.exclusiveItemInfo_.refreshTime_Standard_ + ", NowTime : " + DateClass.Now);
            
            System.DateTime local = DateClass.Now;

            // A timer from an earlier Set is stopped, so only one runs.
            if (timer_ != null)
                GameManager.Instance.StopCoroutine(timer_);

            // Only the dates are compared, so a stored refresh time on any earlier day refills the
            // daily count and frees the draw.
            System.DateTime refreshTines_ = new System.DateTime(GameManager.Instance.UserData.exclusiveItemInfo_.refreshTime_Standard_.Year, GameManager.Instance.UserData.exclusiveItemInfo_.refreshTime_Standard_.Month, GameManager.Instance.UserData.exclusiveItemInfo_.refreshTime_Standard_.Day);
            System.DateTime local_ = new System.DateTime(local.Year, local.Month, local.Day);

            if (System.DateTime.Compare(refreshTines_, local_) < 0)
            {
                GameManager.Instance.UserData.exclusiveItemInfo_.standardCount_ = myTable_.FreeDrawingDailyCount;
                return false;
            }

            refreshTime_ = GameManager.Instance.UserData.exclusiveItemInfo_.refreshTime_Standard_.AddMinutes(myTable_.FreeDrawingTime);

            // Time left in the cooldown. For example, a last draw at 9:00 with FreeDrawingTime 60
            // gives 10:00, so at 9:45 fifteen minutes remain.
            System.TimeSpan startTimer = refreshTime_ - local;

            if (GameManager.Instance.UserData.exclusiveItemInfo_.standardCount_ > 0 && startTimer.TotalSeconds > 0)
            {
                timer_ = GameManager.Instance.StartCoroutine(CorTimer());
                return true;
            }
            else
            {
                if (GameManager.Instance.UserData.exclusiveItemInfo_.standardCount_ < 1)
                {
                    // No draws left: the timer targets midnight of the next calendar day. For
                    // example, 23:10 gives 00:00 of the following day.
                    System.DateTime nextDay = local.AddDays(1);
                    refreshTime_ = new System.DateTime(nextDay.Year, nextDay.Month, nextDay.Day, 0, 0, 0);
                    timer_ = GameManager.Instance.StartCoroutine(CorTimer());
                    return true;
                }
            }
            
            // Reached when the cooldown is over and draws remain, so the draw is free.
            return false;
        }

        void ResetCount()
        {
            if (GameManager.Instance.UserData.exclusiveItemInfo_.standardCount_ < 1)
            {
                GameManager.Instance.UserData.exclusiveItemInfo_.standardCount_ = myTable_.FreeDrawingDailyCount;
            }
            
            Set();
        }

        IEnumerator CorTimer()
        {
            while (true)
            {
                // Ends once the item's objects are destroyed, since GameManager keeps running the
                // coroutine.
                if (objFreeCount_ == null)
                    yield break;

                refreshCheckTimer_ = refreshTime_ - DateClass.Now;
                
                if (refreshCheckTimer_.TotalSeconds < 0)
                {
                    ResetCount();
                    yield break;
                }

                freeTimer_.Set(refreshCheckTimer_);

                yield return new WaitForSeconds(0.25f);
            }
        }
	}
}
