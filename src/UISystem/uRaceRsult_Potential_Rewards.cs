/*
 * Reveals the first random reward of a race as a card flip, then lets the player continue. In
 * campaign or limit mode with no random reward, the screen moves on at once without animating.
 * OnClick_Continue and MoveNext both go to the level rewards on success and to the finish screen
 * on failure.
 */
using UnityEngine;
using System.Collections;
using UISystem.Popup;
using Revolt3.Library;
using MyData.Data;
using Revolt3;
using Revolt3.UI.Card;
using Revolt3.Mode;
using LitJson;
using Boomlagoon.JSON;

namespace UISystem
{
	public class uRaceRsult_Potential_Rewards : SubUIBase
	{
		UIRaceRsultValue Value_;

		[SerializeField] Main Reward;
		[SerializeField] GameObject ContinueBtn;

		public override eSubUI GetUIType () { return eSubUI.SU_RACE_RESULT_POTENTIAL_REWARDS; }

		#region COROUTINE
		public override IEnumerator OnOpen(UIValueBase _value)
		{
			if(ContinueBtn) { ContinueBtn.SetActive(false); }

			Value_		= (UIRaceRsultValue)_value;

			bool l_PlayAni = true;

			Reward.VisibleBack();
			// Only campaign and limit modes put a reward on the card; in other modes the card
			// still flips, with no reward set here.
			if(Value_.GameMode_ == eGameMode.CAMPAIGN || Value_.GameMode_ == eGameMode.LIMIT)
			{
				if(CampaignMgr.Instance.Result.RndReward.Count > 0)
				{
					ResultReward	l_Reward = CampaignMgr.Instance.Result.RndReward[0];
					Reward.Set(l_Reward.Type, l_Reward.Index, l_Reward.Value);
				}
				else
				{
					StartCoroutine(MoveNext());
					l_PlayAni = false;
				}
			}

			if(l_PlayAni)
			{
				StartCoroutine(StartAni());
			}

			yield return null;
		}
		#endregion

		public override void OnKeyEscape() { uExitMenu.Instance.Event_CancelBtn();	}

		IEnumerator StartAni()
		{
			// Waits one second, then flips the card face-up; the Continue button appears only when
			// FinishRotation fires at the end of the tween.
			yield return new WaitForSeconds(1.0f);

			Reward.EnableBtn(false);
			Reward.Set(true);
			Reward.StartTweenRotation(0.5f, true, FinishRotation);
		}

		void FinishRotation()
		{
			if(ContinueBtn) { ContinueBtn.SetActive(true); }
		}
		#region [ BUTTON EVENTS ]
		public void OnClick_Continue()
		{
			if(Value_.IsSuccess)
			{
				CampaignMgr.Instance.OpenRaceResult_LevelRewards(Value_);
			}
			else
			{
				UIManager.Instance.CloseSubUI(1, new OpenSubUIValue(eSubUI.SU_RACE_RESULT_FINISH, Value_));
			}
		}

		#endregion

		#region [ COROUFUNCTION ]
		/// <summary>
		/// Repeats the open or close call once per frame until it returns true, then stops.
		/// </summary>
		IEnumerator MoveNext()
		{
			bool l_Retry = true;
			while(l_Retry)
			{
				if(Value_.IsSuccess)
				{
					if(CampaignMgr.Instance.OpenRaceResult_LevelRewards(Value_))
					{
						l_Retry = false;
					}
				}
				else
				{
					if(UIManager.Instance.CloseSubUI(1, new OpenSubUIValue(eSubUI.SU_RACE_RESULT_FINISH, Value_)))
					{
						l_Retry = false;
					}
				}

				yield return new WaitForEndOfFrame();
			}

		}
		#endregion
	}
}
