/*
 * Opens mainUI_ on release, replacing the inherited PressUp, so onClickEvents_ and
 * eventTriggerType_ are ignored.
 */
using UnityEngine;

namespace UISystem
{
	// 메인메뉴 UI 열기 버튼
	public class Btn_OpenMainUI : Btn_NGUIEvent
	{
		[SerializeField]	private eMainUI	mainUI_	= eMainUI.MU_TITLE;

		public override void PressUp()
		{
			UIManager.Instance.OpenMainUI(mainUI_);
		}
	}
}
