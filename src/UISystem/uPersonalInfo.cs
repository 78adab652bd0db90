/*
 * Writes a player's name and a two-digit level into labels and sets the level ring to the
 * experience fraction.
 */
using UnityEngine;

namespace UISystem
{
	public class uPersonalInfo : MonoBehaviour
	{
		[SerializeField] private MyUITexture	labFlag_;
		[SerializeField] private UILabel		labName_;
		[SerializeField] private UILabel		labLevel_;
		[SerializeField] private UISprite		levelRing_;

		public void Set(string _name, string _nation, int _level, float _nowExp, float _maxExp)
		{
			labName_.text = _name;
			labLevel_.text = string.Format("{0:00}", _level);
			// InverseLerp gives nowExp / maxExp clamped to 0..1, e.g. 30 of 120 fills a quarter of
			// the ring.
			levelRing_.fillAmount = Mathf.InverseLerp(0.0f, _maxExp, _nowExp);
		}
	}
}
