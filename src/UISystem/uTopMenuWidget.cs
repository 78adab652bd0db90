/*
 * Extends the top-menu button so that switching state also recolors an inner widget with its own
 * on and off colors.
 */
using UnityEngine;

namespace UISystem
{
	public class uTopMenuWidget : uTopMenuBase
	{
		[SerializeField] protected UIWidget widget_ = null;



		public override void SetActive(bool _active)
		{
			base.SetActive(_active);
			if (_active) {
				widget_.color = Values.menuInOnColor_;
			}
			else {
				widget_.color = Values.menuInOffColor_;
			}
		}
	}
}
