/*
 * Runs onClickEvents_ from the toggle base on release or on press, as eventTriggerType_ selects.
 * Btn_Base_Toggle flips its state before calling PressUp, so press-up handlers run after the flip
 * and press-down handlers run before it; ETT_NONE runs neither.
 */
using UnityEngine;
using System.Collections.Generic;

namespace UISystem
{
	// Toggle된 상태를 항상 Enable/Disable Image로 유지한다.
	// press 시 enable/disable된 상태가 송신된다.
	public class Btn_NGUIEvent_Toggle : Btn_Base_Toggle
	{
		public enum eEventTriggerType
		{
			ETT_NONE = 0,
			ETT_PRESS_UP,
			ETT_PRESS_DOWN,
		};
		
		[SerializeField]	
		private eEventTriggerType	eventTriggerType_			= eEventTriggerType.ETT_PRESS_UP;

		[SerializeField][HideInInspector]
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
