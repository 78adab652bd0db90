/*
 * Switches a social login button between its logged-in and logged-out looks: logged in shows the
 * logged-in text, disables the button event and sets the "checkOn" sprite, and logged out does the
 * reverse.
 */
using UnityEngine;

namespace UISystem.UserInfo
{
	/**
		@brief		ソーシャルボタンクラス
	*/
    public class uSocialBtn : MonoBehaviour
	{
		[SerializeField]
		private UILabel		labMsgLogin_;				//!< コメント
		[SerializeField]
		private UISprite	iconCheck_;					//!< チェックアイコン
		[SerializeField]	
		private Btn_Active_NGUIEvent btnEvent_;			//!< ボタンイベント
		#region ApplicationInterface
		#endregion
		#region Public
		public void SetActive( bool _active ) { gameObject.SetActive(_active); }

		/// <summary>
		/// Picks one of two private parameterless overloads; despite sharing the name, they are
		/// separate methods.
		/// </summary>
		public void SetLogin( bool _login  )
		{
			if(_login)
			{
				SetLogin();
			}
			else
			{
				SetNotLogin();
			}
		}
		#endregion
		#region Private
		private void SetLogin()
		{
			labMsgLogin_.text		= Revolt3.Constants.STR.Social_LoggedIn;
			// Disabled only in the logged-in state; SetNotLogin enables it again.
			btnEvent_.Disable();
			iconCheck_.spriteName	= "checkOn";
		}
		private void SetNotLogin()
		{
			labMsgLogin_.text		= Revolt3.Constants.STR.Social_NotLoggedIn;
			btnEvent_.Enable();
			iconCheck_.spriteName	= "checkOff";
		}
		#endregion
	}
}
