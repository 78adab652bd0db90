/*
 * Shows a fixed connection-error box that takes no input; Ok asks UIManager to close sub UIs with
 * an argument of 2, where the other boxes here pass 1.
 */
using Revolt3;
using System.Collections;
using UnityEngine;

using Revolt3.Notice;

namespace UISystem
{
    /*
	 * Connection 메시지 박스
	 */
    public class uMsgBox_ConnectionError : SubUIBase
    {
        #region INITIALIZE
        public override eSubUI GetUIType() { return eSubUI.SU_MSGBOX_CONNECTION_ERROR; }

        public override IEnumerator OnOpen(UIValueBase _value)
        {
            return base.OnOpen(_value);
        }
        #endregion

        #region CALLBACK
        public void OnClick_Ok()
        {
            UIManager.Instance.CloseSubUI(2);
        }
        #endregion
    }
}
