/*
 * Shows one reward as an icon picked from the reward type and a formatted amount. Set stores the
 * amount and must run before PlayAniEF. The count-up starts only while the object is active in the
 * hierarchy, because a coroutine can't start on an inactive object.
 */
using System.Collections;
using MyData.Data;
using UnityEngine;

namespace UISystem
{
	/// <summary>
	/// One reward amount: the reward type's icon and its value. PlayAniEF counts the value up from
	/// zero with the effect shown.
	/// </summary>
	public class uReward : MonoBehaviour
	{
		[SerializeField] private UISprite icon_;
		[SerializeField] private UILabel labValue_;
		[SerializeField] private GameObject objEF_;
		[SerializeField] private float aniTime_ = 0.5f;

		private int value_;

		public void Set(eRewardType _type, int _value, bool _isIcon = true)
		{
			gameObject.SetActive(true);
			value_ = _value;

			icon_.gameObject.SetActive(_isIcon);
			icon_.spriteName = GetIcon(_type);
			// The "#,0" format groups thousands and drops decimals, so 12345 shows as 12,345 under
			// a comma-grouping culture.
			labValue_.text = _value.ToString("#,0");
			if (objEF_) objEF_.SetActive(false);
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}

		public void PlayAniEF()
		{
			if (gameObject.activeInHierarchy)
				StartCoroutine(CorAniEF());
		}

		private IEnumerator CorAniEF()
		{
			if (objEF_) objEF_.SetActive(true);

			float time = 0f;
			while (time < aniTime_)
			{
				// The count grows linearly with elapsed time: with value_ 1000 and aniTime_ 0.5,
				// the label shows 400 after 0.2 seconds. The exact value is written after the loop
				// because time seldom lands on aniTime_.
				labValue_.text = ((int)(value_ * (time / aniTime_))).ToString("#,0");
				yield return null;
				time += Time.deltaTime;
			}
			labValue_.text = value_.ToString("#,0");

			if (objEF_) objEF_.SetActive(false);
		}

		private static string GetIcon(eRewardType _type)
		{
			switch (_type)
			{
				case eRewardType.Coin:	return "icon-coin";
				case eRewardType.Gem:	return "icon-jem";
				case eRewardType.BP:	return "icon-bp";
				case eRewardType.LP:	return "icon-lp";
				case eRewardType.XP:	return "icon-xp";
				default:				return "icon-item";
			}
		}
	}
}
