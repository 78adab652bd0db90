using System.Collections;
using Revolt3.Mode;
using Revolt3.UI.Card;
using UnityEngine;

namespace UISystem.Popup
{
	/// <summary>
	/// Box rewards of a won race: one card per box reward, turned face up, then on to the next
	/// result screen in the order of uRaceRsult_Success_Failed (random reward, lottery, level).
	/// </summary>
	public class uRaceRsult_Box_Rewards : SubUIBase
	{
		[SerializeField] Main[] Reward = new Main[3];
		[SerializeField] GameObject ContinueBtn;

		UIRaceRsultValue Value_;

		public override eSubUI GetUIType() { return eSubUI.SU_RACE_RESULT_BOX_REWARDS; }

		public override IEnumerator OnOpen(UIValueBase _value)
		{
			Value_ = (UIRaceRsultValue)_value;

			if (ContinueBtn) { ContinueBtn.SetActive(false); }

			var boxReward = CampaignMgr.Instance.Result.BoxReward;
			for (int i = 0; i < Reward.Length; ++i)
			{
				bool isUsed = i < boxReward.Count;
				Reward[i].gameObject.SetActive(isUsed);
				if (isUsed)
				{
					Reward[i].Set(boxReward[i].Type, boxReward[i].Index, boxReward[i].Value);
					Reward[i].VisibleBack();
				}
			}

			StartCoroutine(StartAni());
			yield return null;
		}

		public override void OnKeyEscape() { uExitMenu.Instance.Event_CancelBtn(); }

		IEnumerator StartAni()
		{
			yield return new WaitForSeconds(1.0f);

			for (int i = 0; i < Reward.Length; ++i)
			{
				if (Reward[i].gameObject.activeSelf)
					Reward[i].StartTweenRotation(0.5f, true);
			}

			// Both halves of the flip take 0.5 s.
			yield return new WaitForSeconds(1.0f);

			if (ContinueBtn) { ContinueBtn.SetActive(true); }
		}

		public void OnClick_Continue()
		{
			var result = CampaignMgr.Instance.Result;
			if (result.RndReward.Count > 0)
			{
				UIManager.Instance.CloseSubUI(1, new OpenSubUIValue(eSubUI.SU_RACE_RESULT_POTENTIAL_REWARDS, Value_));
			}
			else if (result.LotteryReward.Reward.Count >= 3)
			{
				UIManager.Instance.CloseSubUI(1, new OpenSubUIValue(eSubUI.SU_RACE_RESULT_POTENTIAL_REWARDS2, Value_));
			}
			else
			{
				CampaignMgr.Instance.OpenRaceResult_LevelRewards(Value_);
			}
		}
	}
}
