/*
 * Single-button message box. The caller's Value supplies a title, a message and an optional
 * callback, and OnOpen copies the texts into the labels. Every close, whether from Ok or any other
 * caller of OnBtnClose, hands the callback to UIManager.CloseSubUI.
 */
using System.Collections;
using UnityEngine;

using Revolt3.Notice;

namespace UISystem
{
    /*
	 * 싱글 버튼 메시지 박스
	 */
    public class uMsgBox_Ok : SubUIBase
    {
        public class Value : UIValueBase
        {
            public string title_;
            public string msg_;
            public DelegateDefault onCallBack_;

            /// <summary>
            /// Without a title argument the title label is set to an empty string on open.
            /// </summary>
            public Value(string _msg, DelegateDefault _onCallBack = null)
            {
                onCallBack_ = _onCallBack;
                title_ = string.Empty;
                msg_ = _msg;
            }

            public Value(string _title, string _msg, DelegateDefault _onCallBack = null)
            {
                onCallBack_ = _onCallBack;
                title_ = _title;
                msg_ = _msg;
            }
        }


        [SerializeField]
        private UILabel labTitle_;

        [SerializeField]
        private UILabel labMsg_;

        [SerializeField]
        private UILabel labOk_;

        private Value myValue_ = null;

        #region INITIALIZE
        public override eSubUI GetUIType() { return eSubUI.SU_MSGBOX_OK; }

        public override IEnumerator OnOpen(UIValueBase _value)
        {
            myValue_ = (Value)_value;

            labTitle_.text = myValue_.title_;
            labMsg_.text = myValue_.msg_;

            return base.OnOpen(_value);
        }
        #endregion

        #region CALLBACK
        public void OnClick_Ok()
        {
            OnBtnClose();
        }

        /// <summary>
        /// The base close runs only while no value is stored, that is before the first OnOpen.
        /// After that the stored callback, which may be null, goes to CloseSubUI.
        /// </summary>
        public override void OnBtnClose()
        {
            if (myValue_ != null)
                UIManager.Instance.CloseSubUI(myValue_.onCallBack_, 1);
            else
                base.OnBtnClose();
        }
        #endregion
    }
}
