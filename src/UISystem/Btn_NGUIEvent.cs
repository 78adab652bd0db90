/*
 * Adds a click action to Btn_Base. onClickEvents_ runs on release or on press, as
 * eventTriggerType_ selects, after the base hook. OnAwake fills an empty NormalImg from the sprite
 * shown at start.
 */
using UnityEngine;
using System.Collections.Generic;

namespace UISystem
{
	// Click 이벤트를 수행하는 가장 일반적인 버튼
	// onClickEvents_ 에 클릭이벤트를 넣을 수 있다.
	public class Btn_NGUIEvent : Btn_Base
	{
		public enum eEventTriggerType
		{
			ETT_NONE = 0,
			ETT_PRESS_UP,
			ETT_PRESS_DOWN,
		};

		[SerializeField]	private eEventTriggerType	eventTriggerType_		= eEventTriggerType.ETT_PRESS_UP;

		[HideInInspector]	[SerializeField]
		private List<EventDelegate>	onClickEvents_			= new List<EventDelegate>();
		
		protected override void OnAwake()
		{
			if(BtnImg != null) {
				// Without this, release and Enable would have no sprite name to restore.
				if(NormalImg == null || NormalImg.Equals(string.Empty)) {
					NormalImg = BtnImg.spriteName;
				}
			}
		}

		private void OnEnable()
		{
		}
		
		public List<EventDelegate>	OnClickEvents { get { return onClickEvents_; } }

		public override void PressUp()
		{
			if(eventTriggerType_ == eEventTriggerType.ETT_PRESS_UP) {
				base.PressUp();	
				EventDelegate.Execute(onClickEvents_);
			}
		}

		public override void PressDown()
		{
			if(eventTriggerType_ == eEventTriggerType.ETT_PRESS_DOWN) {
				base.PressDown();
				EventDelegate.Execute(onClickEvents_);
			}
		}
	}
}
