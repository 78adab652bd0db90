using MyData.Data;
using Revolt3;
using UnityEngine;

namespace UISystem.Mode
{
	/// <summary>
	/// One row of the WGP reward list: the rank range and the reward it pays.
	/// </summary>
	public class uRewardItem : MonoBehaviour
	{
		[SerializeField] private UILabel	labRank_;
		[SerializeField] private UISprite	iconReward_;
		[SerializeField] private UILabel	labReward_;

		public void Set(RV3_WGPRewardTable _table)
		{
			gameObject.SetActive(true);

			// A single rank reads "3", a range "4 - 10".
			if (_table.RankStart == _table.RankEnd)
				labRank_.text = _table.RankStart.ToString("#,0");
			else
				labRank_.text = Values.MakeString(_table.RankStart.ToString("#,0"), " - ", _table.RankEnd.ToString("#,0"));

			iconReward_.spriteName = Constants.GetRewardTypeIcon(_table.RewardType1);
			labReward_.text = _table.RewardValue1.ToString("#,0");
		}
	}
}
