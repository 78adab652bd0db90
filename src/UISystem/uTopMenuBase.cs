/*
 * A top-menu button that colors its background for on and off states and reports its index to a
 * callback stored by Set.
 */
using UnityEngine;
using UISystem;

namespace UISystem
{
	public class uTopMenuBase : MonoBehaviour
	{
		[SerializeField] protected UISprite	btn_ = null;
		private DelegateCallback<int>		onClick_ = null;
		private int							index_;



		public void Set(int _index, DelegateCallback<int> _onClick)
		{
			index_ = _index;
			onClick_ = _onClick;
		}

		public virtual void SetActive(bool _active)
		{
			if (_active) {
				btn_.color = Values.menuBgOnColor_;
			}
			else {
				btn_.color = Values.menuBgOffColor_;
			}
		}

		public void OnClick_Menu()
		{
			// Set must have run first; the stored index lets one handler serve several buttons.
			onClick_(index_);
		}
	}
}
