/*
 * Runs the onClickEvents_ list of NGUI event delegates when Btn_Base_Active reports a press: on
 * release for ETT_PRESS_UP, on press for ETT_PRESS_DOWN, and never for ETT_NONE. The list is
 * hidden from the inspector's default view and exposed through OnClickEvents.
 */
using UnityEngine;
using System.Collections.Generic;

namespace UISystem
{
	// Click 이벤트를 수행하며 자체적인 이펙트도 가지고 있는 버튼의 다이나믹 버전
	public class Btn_Active_NGUIEvent : Btn_Base_Active
	{
		public enum eEventTriggerType
		{
			ETT_NONE = 0,
			ETT_PRESS_UP,
			ETT_PRESS_DOWN,
		};

		[SerializeField]
		private eEventTriggerType	eventTriggerType_		= eEventTriggerType.ETT_PRESS_UP;

		[HideInInspector]	[SerializeField]
		private List<EventDelegate>	onClickEvents_			= new List<EventDelegate>();

		public List<EventDelegate>	OnClickEvents { get { return onClickEvents_; } }

		public override void PressUp()
		{
			if(eventTriggerType_ == eEventTriggerType.ETT_PRESS_UP) {
				EventDelegate.Execute(onClickEvents_);
			}
		}

		public override void PressDown()
		{
			if(eventTriggerType_ == eEventTriggerType.ETT_PRESS_DOWN) {
				EventDelegate.Execute(onClickEvents_);
			}
		}
	}
}
