using UnityEngine;

namespace UISystem.DailyMission
{
	/// <summary>
	/// Tab button whose icon and label (a uWidgetWithLabel) change colour with the tab state.
	/// </summary>
	public class uTopMenuWwl : uTopMenuBase
	{
		[SerializeField] protected uWidgetWithLabel wwl_ = null;

		public override void SetActive(bool _active)
		{
			base.SetActive(_active);
			if (_active) {
				wwl_.widget_.color = Values.menuInOnColor_;
				wwl_.labLabel_.color = Values.menuInOnColor_;
			}
			else {
				wwl_.widget_.color = Values.menuInOffColor_;
				wwl_.labLabel_.color = Values.menuInOffColor_;
			}
		}
	}
}
