/*
 * Fills the result screen's sub challenge panel from the current campaign stage table and the
 * campaign manager's result. Set must run first. Each Play method then only starts the count-up of
 * one uReward.
 */
using MyData.Data;
using Revolt3;
using Revolt3.Mode;
using UnityEngine;

namespace UISystem
{
	/// <summary>
	/// The stage's two sub challenges on the result screen, the reward of each one met, and the
	/// total of the main and sub rewards.
	/// </summary>
	public class uSubChallengeMain : MonoBehaviour
	{
		[SerializeField] private UILabel[] labChallenge_ = new UILabel[2];
		[SerializeField] private GameObject[] objClear_ = new GameObject[2];
		[SerializeField] private uReward[] subReward_ = new uReward[2];
		[SerializeField] private uReward totalReward_;

		public void Set()
		{
			CampaignMgr.ResultInfo result = CampaignMgr.Instance.Result;
			RV3_CampaignModeTable table = GameManager.Instance.GetCurrentCampaignModeTable();

			eStageClearSubType[] types = { table.StageClearSubType1, table.StageClearSubType2 };
			int[] values = { table.StageClearSubValue1, table.StageClearSubValue2 };

			for (int i = 0; i < 2; ++i)
			{
				labChallenge_[i].text = Values.MakeString(types[i].ToString(), " ", values[i].ToString());

				// A challenge counts as met when the result holds a sub reward of the same sub
				// type. The first match is used, and an unmet challenge hides its reward slot.
				ResultReward reward = result.SubReward.Find(_r => _r.SubType == types[i]);
				objClear_[i].SetActive(reward != null);
				if (reward != null)
					subReward_[i].Set(reward.Type, reward.Value);
				else
					subReward_[i].Hide();
			}

			// The total uses the first main reward's type and falls back to coins when there is no
			// main reward.
			eRewardType totalType = result.MainReward.Count > 0 ? result.MainReward[0].Type : eRewardType.Coin;
			totalReward_.Set(totalType, result.TotalRewardValue);
		}

		public void PlaySubChallenge1()
		{
			subReward_[0].PlayAniEF();
		}

		public void PlaySubChallenge2()
		{
			subReward_[1].PlayAniEF();
		}

		public void PlayTotalRewardAniEF()
		{
			totalReward_.PlayAniEF();
		}
	}
}
