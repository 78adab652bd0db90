/*
 * Two-button confirmation box. The caller's Value holds the formatted title and message, the
 * button-label style, and separate Yes and No callbacks. OnOpen stores it and resets onClickYes_.
 * Every close goes through OnBtnClose, which picks the Yes callback only if OnClick_Yes set the
 * flag and the No callback otherwise.
 */
using System.Collections;
using UnityEngine;

using Revolt3;
using Revolt3.Notice;

namespace UISystem
{
	/*
	 * Yes, No 버튼 메시지 박스
	 */
	public class uMsgBox_YesNo : SubUIBase
    {
        public class Value : UIValueBase
        {
			/// <summary>
			/// Each text is wrapped in its format string once, in a constructor or in SetMsg, so
			/// callers pass plain text.
			/// </summary>
			private readonly string msgForm_ 	  = "[A7A4A4FF]{0}";
			private readonly string titleMsgForm = "[D0CBCBFF]{0}";
			
			public string title_;
            public string msg_;
            public eCautionButtonType buttonType_;
            public DelegateDefault onYesButton_;
            public DelegateDefault onNoButton_;

            /// <summary>
            /// Sets no message; msg_ stays null unless SetMsg is called before the box opens.
            /// </summary>
            public Value(string _title, eCautionButtonType _buttonType, DelegateDefault _onYesButton, DelegateDefault _onNoButton = null)
            {
                buttonType_ = _buttonType;
				onYesButton_ = _onYesButton;
				onNoButton_ = _onNoButton;
				
                title_ 		= string.Format(titleMsgForm, _title);
            }

            public Value(string _title, string _msg, eCautionButtonType _buttonType, DelegateDefault _onYesButton, DelegateDefault _onNoButton = null)
            {
                buttonType_ 	= _buttonType;
                onYesButton_ 	= _onYesButton;
                onNoButton_ 	= _onNoButton;
				
                title_ = string.Format(titleMsgForm, _title);
                msg_   = string.Format(msgForm_, _msg);
			}
			
			public void SetMsg(string _msg)
			{
				msg_ = string.Format(msgForm_, _msg);
			}
        }


        [SerializeField]
		private UILabel
			labTitle_,
            labMsg_,
			labYes_,
			labNo_;

        private Value myValue_ = null;
        private bool onClickYes_ = false;


		#region INITIALIZE
		public override eSubUI GetUIType() { return eSubUI.SU_MSGBOX_YESNO; }

		public override IEnumerator OnOpen(UIValueBase _value)
		{
			myValue_ = (Value)_value;
            // Reset on every open so that a Yes from an earlier showing does not carry over.
            onClickYes_ = false;

			labTitle_.text	= myValue_.title_;
			labMsg_.text	= myValue_.msg_;

			// Any other button type leaves the Yes and No labels unchanged.
			switch (myValue_.buttonType_)
			{
			case eCautionButtonType.YES_NO:
				labYes_.text	= Constants.STR.YES;
				labNo_.text		= Constants.STR.NO;
				break;
			case eCautionButtonType.CONFIRM_CANCLE:
				labYes_.text	= Constants.STR.Confirm;
				labNo_.text		= Constants.STR.Cancel;
				break;
			}

			return base.OnOpen(_value);
		}
		#endregion

		#region CALLBACK
		public void OnClick_Yes()
		{
			onClickYes_ = true;
			OnBtnClose();
		}

		public void OnClick_No()
		{
			OnBtnClose();
		}

		/// <summary>
		/// Any close that gets here without OnClick_Yes, not only the No button, hands over
		/// onNoButton_, which may be null.
		/// </summary>
		public override void OnBtnClose()
		{
			if (onClickYes_)
				UIManager.Instance.CloseSubUI(myValue_.onYesButton_, 1);
			else
				UIManager.Instance.CloseSubUI(myValue_.onNoButton_, 1);
		}
		#endregion
	}
}
