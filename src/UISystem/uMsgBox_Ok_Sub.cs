/*
 * Works like the single-button box but adds a third label. OnOpen copies title, message and
 * sub-message from Value into the labels, and closing passes the stored callback to
 * UIManager.CloseSubUI.
 */
using Revolt3;
using Revolt3.Notice;
using Revolt3.Static;
using System.Collections;
using UnityEngine;

namespace UISystem
{
	/*
	 * 싱글 버튼 메시지 박스
	 * TITLE, MSG, SUB-MSG로 구성.
	 */
	public class uMsgBox_Ok_Sub : SubUIBase
	{
		public class Value : UIValueBase
		{
			public string title_;
			public string msg_;
			public string subMsg_;
			public DelegateDefault onCallBack_; 

			/// <summary>
			/// Without a title argument the title label is set to an empty string on open.
			/// </summary>
			public Value(string _msg, string _subMsg, DelegateDefault _onCallBack = null)
			{
				onCallBack_ = _onCallBack;
				title_	= string.Empty;
				msg_	= _msg;
				subMsg_ = _subMsg;
			}

			public Value(string _title, string _msg, string _subMsg, DelegateDefault _onCallBack = null)
			{
				onCallBack_ = _onCallBack;
				title_	= _title;
				msg_	= _msg;
				subMsg_ = _subMsg;
			}
		}


		[SerializeField]
		private UILabel
			labTitle_,
			labMsg_,
			labSubMsg_;

		private Value myValue_ = null;

		#region INITIALIZE
		public override eSubUI GetUIType() { return eSubUI.SU_MSGBOX_OK_SUB; }

		public override IEnumerator OnOpen(UIValueBase _value)
		{
			this.myValue_ = (Value)_value;

			labTitle_.text  = myValue_.title_;
			labMsg_.text	= myValue_.msg_;
			labSubMsg_.text = myValue_.subMsg_;

			return base.OnOpen(_value);
		}
		#endregion

		#region CALLBACK
		public void OnClick_Ok()
		{
			this.OnBtnClose();
		}

		/// <summary>
		/// Before any OnOpen myValue_ is null and the base close runs; after that the stored
		/// callback, which may be null, is handed to CloseSubUI.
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
