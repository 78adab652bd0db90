/*
 * Lifts the player-info popup's scroll panel and arrow bar one and two depths above the parent
 * panel on open, so both draw on top.
 */
using UnityEngine;
using Revolt3;
using MyData.Data;
using UISystem;
using System.Collections;

namespace UISystem
{
	public class uPopupMyInfo : SubUIBase
	{
		[SerializeField]
		private UIPanel PopupScroll;
		[SerializeField]
		private UIPanel PopupScrollArrowBar;

		public uPopupMyInfo()
		{
		}

		public override eSubUI GetUIType()
		{
			return eSubUI.SU_POPUP_MYINFO;
		}

		public override IEnumerator OnOpen(UIValueBase _value)
		{
			// UIPanelセット
			int depth = GetComponentInParent<UIPanel>().depth;
			PopupScroll.depth = depth + 1;
			PopupScrollArrowBar.depth = depth + 2;
			return base.OnOpen(_value);
		}

		public void Release()
		{
		}

		void OnDestroy()
		{
			// Release has an empty body.
			Release();
		}
	}
}
