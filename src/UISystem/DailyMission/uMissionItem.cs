using UnityEngine;
using Revolt3;

namespace UISystem.DailyMission
{
	/// <summary>
	/// One mission row: the text, progress as count/goal, the reward, and the cleared mark.
	/// </summary>
	public class uMissionItem : MonoBehaviour
	{
		[SerializeField] private UILabel	labDesc_;
		[SerializeField] private UILabel	labCount_;
		[SerializeField] private UISprite	iconReward_;
		[SerializeField] private UILabel	labReward_;
		[SerializeField] private GameObject	objClear_;

		public void Set(MissionInfo _info)
		{
			labDesc_.text = _info.desc;
			labCount_.text = Values.MakeString(_info.count.ToString(), "/", _info.goal.ToString());

			iconReward_.spriteName = Constants.GetRewardTypeIcon(_info.rewardType);
			labReward_.text = _info.rewardValue.ToString("#,0");

			objClear_.SetActive(_info.clear);
		}
	}
}
