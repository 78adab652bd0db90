using UnityEngine;

namespace UISystem
{
	/// <summary>
	/// A VIP level badge: the level number, with the badge of each level (objLevel_ indexed by
	/// level) shown alone.
	/// </summary>
	public class uVipSet : MonoBehaviour
	{
		[SerializeField] private UILabel		labLevel_;
		[SerializeField] private GameObject[]	objLevel_;

		public void Set(int _level)
		{
			labLevel_.text = _level.ToString();
			for (int i = 0; i < objLevel_.Length; ++i)
			{
				objLevel_[i].SetActive(i == _level);
			}
		}
	}
}
