/*
 * Daily mission popup with tabs. OnOpen lifts the arrow panel above the parent panel, binds each
 * tab to SelectMenu with its index, and shows the first tab right away. It also requests the
 * mission list and fills the challenge and event menus when the reply arrives.
 */
using Revolt3;
using System.Collections;
using UISystem.DailyMission;
using UnityEngine;

namespace UISystem
{
	/*
	 * 데일리 미션 팝업
	 */
	public class uPopupDailyMission : SubUIBase
	{
		[SerializeField]
		private UIPanel panelArrow_ = null;

		[SerializeField]
		private UIScrollBar scrollBar_ = null;

		[SerializeField]
		private uTopMenuWwl[] menu_ = null;

		[SerializeField]
		private GameObject[] objMenu_ = null;

		[SerializeField]
		private uDailyMenu challengeMenu_ = null;

		[SerializeField]
		private uEventMenu eventMenu_ = null; 

		#region INITIALIZE
		public override eSubUI GetUIType() { return eSubUI.SU_POPUP_DAILYMISSION; }

		public override IEnumerator OnOpen(UIValueBase _value)
		{
			int depth = NGUITools.FindInParents<UIPanel>(gameObject).depth;
			// A depth two above the enclosing panel keeps the arrows drawn on top of it.
			panelArrow_.depth = depth + 2;

			for (int i = 0; i < menu_.Length; i++)
			{
				menu_[i].Set(i, SelectMenu);
			}

			NetworkManager.Instance.GetMissionList(() => 
			{
				challengeMenu_.Set();
				eventMenu_.Set();
			});
			
			SelectMenu(0);

			return base.OnOpen(_value);
		}
		#endregion

		#region CALLBACK
		/// <summary>
		/// menu_ and objMenu_ are parallel, so tab i shows page i and objMenu_ needs at least as
		/// many entries as menu_. Each switch resets the scroll bar to the start.
		/// </summary>
		public void SelectMenu(int _index)
		{
			for (int i = 0; i < menu_.Length; i++)
			{
				if (i == _index)
				{
					menu_[i].SetActive(true);
					objMenu_[i].SetActive(true);
				}
				else
				{
					menu_[i].SetActive(false);
					objMenu_[i].SetActive(false);
				}
			}

			scrollBar_.value = 0f;
		}
		#endregion
	}
}
