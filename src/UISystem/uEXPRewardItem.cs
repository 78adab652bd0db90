using MyData.Data;
using UnityEngine;

namespace UISystem
{
	/// <summary>
	/// One line of what the next level brings: a text (an opened system, a chapter) or a reward.
	/// </summary>
	public class uEXPRewardItem : MonoBehaviour
	{
		[SerializeField] private UILabel labText_;
		[SerializeField] private uReward reward_;

		public void Set(string _text)
		{
			gameObject.SetActive(true);
			labText_.gameObject.SetActive(true);
			labText_.text = _text;
			reward_.Hide();
		}

		public void Set(eRewardType _type, int _value)
		{
			gameObject.SetActive(true);
			labText_.gameObject.SetActive(false);
			reward_.Set(_type, _value);
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}
	}
}
