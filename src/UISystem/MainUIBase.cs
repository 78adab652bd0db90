/*
 * Base for main UI screens. Pressing close asks UIManager to close one main UI. Escape does not
 * close the screen: it goes to the exit menu's cancel button.
 */
using UnityEngine;
using SystemAccessSpace;

namespace UISystem
{
    public class MainUIBase : UIBase
    {
        public virtual eMainUI GetUIType()
        {
            return eMainUI.MU_NONE;
        }
		
		public override void OnBtnClose()
        {
            UIManager.Instance.CloseMainUI(1);
        }

        public override void OnKeyEscape()
        {
            uExitMenu.Instance.Event_CancelBtn();
        }
    }

    public class OpenSubUIValue
    {
        /// <summary>
        /// Pairs a sub UI kind with an optional value for its OnOpen. The value defaults to null.
        /// </summary>
        public OpenSubUIValue(eSubUI _subUI, UIValueBase _value = null)
        {
            subUI_      = _subUI;
            subUIValue_ = _value;
        }

        public eSubUI         subUI_;
        public UIValueBase    subUIValue_;
    }
}
