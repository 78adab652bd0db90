/*
 * Shows the premium drawing item, whose single draw is free when the daily count and cooldown
 * allow it and paid otherwise. Set fills the shared labels through the base, then CalcRemainTime
 * picks the mode and, while the free draw is locked, starts CorTimer on GameManager. CorTimer
 * counts down to refreshTime_. When it expires, ResetCount refills the count if it is used up and
 * calls Set again, which stops the old timer and decides the mode anew.
 */
using UnityEngine;
using System.Collections;
using MyData.Data;
using Revolt3;

namespace UISystem.ExclusiveItems
{
	public class uItemPremium : uItemBase
	{
        [SerializeField]
        GameObject objFreeTimer_;
        [SerializeField]
        GameObject objFreeMsg_;
        [SerializeField]
        uTimer freeTimer_;
        [SerializeField]
        GameObject objFree_;

        /// <summary>
        /// Moment the free draw unlocks again; CorTimer reads it on every tick.
        /// </summary>
        System.DateTime refreshTime_;
        System.TimeSpan refreshCheckTimer_;
        /// <summary>
        /// Handle of the countdown coroutine, kept so the next CalcRemainTime can stop it.
        /// </summary>
        Coroutine timer_;
        
        public override void Set ()
		{
            myType_ = eDrawingType.Premium;

            base.Set ();

            // True means the free draw is locked: the paid price is shown and freeGacha_ stays
            // false, so OnClick_Buy1 in the base checks the balance.
            if (CalcRemainTime())
            {
                freeGacha_ = false;
                objFreeTimer_.SetActive(true);
                objFreeMsg_.SetActive(false);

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
                // With freeGacha_ true, OnClick_Buy1 skips the balance checks and sends a free
                // request.
                freeGacha_ = true;

                objFreeTimer_.SetActive(false);
                objFreeMsg_.SetActive(true);

                BtnBuy1_.NormalImg = "BtnSet02_N";
                BtnBuy1_.PressImg = "BtnSet02_H";
                BtnBuy1_.DisableImg = "BtnSet02_H";

                BtnBuy1_.Enable();

                wwlPrice1_.gameObject.SetActive(false);
                objFree_.SetActive(true);
            }
		}

        /// <summary>
        /// Returns true while the free draw is locked. Example: last free draw at 10:00 today,
        /// FreeDrawingTime 30 and two draws left give refreshTime_ 10:30. At 10:20 it returns true
        /// with ten minutes on the timer; at 10:40 it returns false.
        /// </summary>
        bool CalcRemainTime()
        {
            Debug.Log("GachaTime(Premium) : " + GameManager.Instance.UserData.exclusiveItemInfo_.refreshTine_Premium_ + ", NowTime : " + DateClass.Now);
            
            System.DateTime local = DateClass.Now;

            // A timer from an earlier Set is stopped, so only one runs.
            if (timer_ != null)
                GameManager.Instance.StopCoroutine(timer_);

            // Only the calendar dates are compared, so a stored time on any earlier day counts as
            // a new day.
            System.DateTime refreshTines_ = new System.DateTime(GameManager.Instance.UserData.exclusiveItemInfo_.refreshTine_Premium_.Year, GameManager.Instance.UserData.exclusiveItemInfo_.refreshTine_Premium_.Month, GameManager.Instance.UserData.exclusiveItemInfo_.refreshTine_Premium_.Day);
            System.DateTime local_ = new System.DateTime(local.Year, local.Month, local.Day);

            if (System.DateTime.Compare(refreshTines_, local_) < 0)
            {
                //무료 가챠 횟수 초기화
                GameManager.Instance.UserData.exclusiveItemInfo_.premiumCount_ = myTable_.FreeDrawingDailyCount;
                return false;
            }
            else
            {
                refreshTime_ = GameManager.Instance.UserData.exclusiveItemInfo_.refreshTine_Premium_.AddMinutes(myTable_.FreeDrawingTime);


                if ((refreshTime_ - local).TotalSeconds > 0 && GameManager.Instance.UserData.exclusiveItemInfo_.premiumCount_ > 0)
                {
                     timer_ = GameManager.Instance.StartCoroutine(CorTimer());
                    return true;
                }
                else
                {
                    if (GameManager.Instance.UserData.exclusiveItemInfo_.premiumCount_ < 1)
                    {
                        // With no free draws left, the wait runs until midnight at the start of
                        // tomorrow.
                        refreshTime_ = local_.AddDays(1);
        
                          timer_ = GameManager.Instance.StartCoroutine(CorTimer());
                        return true;
                    }
                }
            }
            // Reached when the cooldown has passed and draws remain, so the free draw is offered.
            return false;
        }

        void ResetCount()
        {
            if (GameManager.Instance.UserData.exclusiveItemInfo_.premiumCount_ < 1)
            {
                GameManager.Instance.UserData.exclusiveItemInfo_.premiumCount_ = myTable_.FreeDrawingDailyCount;
            }

            Set();
        }

        IEnumerator CorTimer()
        {
            while (true)
            {
                // The coroutine runs on GameManager, so it ends itself once this item's objects
                // are destroyed rather than outliving them.
                if (objFreeTimer_ == null)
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
