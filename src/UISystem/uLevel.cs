using MyData.Data;
using UnityEngine;

namespace UISystem
{
	/// <summary>
	/// The player's level and the exp bar within it (exp over the level's NextEXP).
	/// </summary>
	public class uLevel : MonoBehaviour
	{
		[SerializeField] private UILabel labLevel_;
		[SerializeField] private UILabel labExp_;
		[SerializeField] private UIProgressBar barExp_;

		public void Set(int _level, float _exp)
		{
			labLevel_.text = _level.ToString();

			RV3_UserLevelUpTable table = DataManager.GetRV3_UserLevelUpTable(_level);
			int next = table != null ? table.NextEXP : 0;

			barExp_.value = next > 0 ? Mathf.Clamp01(_exp / next) : 1f;
			labExp_.text = Values.MakeString(((int)_exp).ToString("#,0"), " / ", next.ToString("#,0"));
		}
	}
}
