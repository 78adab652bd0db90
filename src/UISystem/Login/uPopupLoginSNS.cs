using System.Collections;
using Revolt3;
using UnityEngine;

namespace UISystem.Login
{
    /*
     * SNS 로그인 선택 팝업
     */
    /// <summary>
    /// The login choices: guest (this device), Facebook, or an email account. A known player is
    /// logged in and the lobby loads; a player the server does not know goes to the profile
    /// registration popup.
    /// </summary>
    public class uPopupLoginSNS : SubUIBase
    {
        [SerializeField]
        private UIInput userEmail_;
        [SerializeField]
        private UIInput userPassword_;

        /// <summary>
        /// Blocks repeat taps while a login is pending; every failure path resets it.
        /// </summary>
        private bool isLogin_ = false;

        #region INITIALIZE
        public override eSubUI GetUIType() { return eSubUI.SU_POPUP_LOGIN_SNS; }

        public override bool IsHideParentUI()
        {
            return true;
        }
        #endregion

        #region INPUT
        public void OnClick_Guest()
        {
            if (isLogin_)
                return;
            isLogin_ = true;

            Login(Constants.guest, SystemInfo.deviceUniqueIdentifier, string.Empty, string.Empty);
        }

        public void OnClick_Facebook()
        {
            if (isLogin_)
                return;
            isLogin_ = true;

            FaceBookMgr.Ins.Login(delegate (bool _ok)
            {
                if (_ok)
                {
                    Login(Constants.facebook, FaceBookMgr.UserID, string.Empty, string.Empty);
                }
                else
                {
                    isLogin_ = false;
                    UIManager.OpenErrorPopup(NetworkManager.HttpResult.ERR_NETWORK);
                }
            });
        }

        public void OnClick_Email()
        {
            if (isLogin_)
                return;

            if (!Constants.CheckEmail(userEmail_.value))
            {
                UIManager.Instance.OpenSubUI(eSubUI.SU_MSGBOX_OK, new uMsgBox_Ok.Value(Constants.STR.Error, Constants.STR.Invalid_Email, null));
                return;
            }

            isLogin_ = true;
            Login(Constants.wegoi, userEmail_.value, userPassword_.value, userEmail_.value);
        }

        /// <summary>
        /// Escape asks whether to quit, as the agreement's cancel does: there is no screen to go
        /// back to before login.
        /// </summary>
        public override void OnKeyEscape()
        {
            uMsgBox_YesNo.Value val = new uMsgBox_YesNo.Value(string.Empty, eCautionButtonType.CONFIRM_CANCLE, Callback_Exit, null);
            val.SetMsg(Constants.STR.Msg_ExitGame);

            UIManager.Instance.OpenSubUI(eSubUI.SU_MSGBOX_YESNO, val);
        }

        public void Callback_Exit()
        {
            Application.Quit();
        }
        #endregion

        #region LOGIN
        void Login(string _pid, string _id, string _password, string _email)
        {
            GameManager.Instance.ShowLoading(true);

            NetworkManager.Instance.Login(_pid, _id, _password, delegate (NetworkManager.HttpResult _err)
            {
                if (_err == NetworkManager.HttpResult.Success)
                {
                    AnalyticsManager.Instance.SendEvent(Constants.Ananlytics.Category_Game, Constants.Ananlytics.Action_Login, Constants.Ananlytics.Label_Ralvanex, Constants.Ananlytics.Value_Count);

                    // The terms were agreed before this popup opened, so they are not asked again.
                    PlayerPrefs.SetInt("FirstLogin", 1);
                    UIManager.Instance.CloseSubUIAll();
                    uLoadLobby.Instance.LoadObjects();
                }
                else if (_err == NetworkManager.HttpResult.ERR_NOT_FOUND_USER)
                {
                    // A new player: the registration popup creates the account and loads the lobby.
                    // A Facebook player registers with the name and email of the Facebook profile.
                    GameManager.Instance.ShowLoading(false);
                    isLogin_ = false;

                    if (_pid == Constants.facebook)
                        FaceBookMgr.Ins.LoadProfile(delegate { OpenRegistration(_pid, _id, FaceBookMgr.UserEmail, FaceBookMgr.UserName); });
                    else
                        OpenRegistration(_pid, _id, _email, string.Empty);
                }
                else
                {
                    GameManager.Instance.ShowLoading(false);
                    isLogin_ = false;
                    UIManager.OpenErrorPopup(_err);
                }
            });
        }

        void OpenRegistration(string _pid, string _id, string _email, string _nickname)
        {
            uPopupProfileRegistration.Value value = new uPopupProfileRegistration.Value(_pid, _id, _email, _nickname);
            UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_PROFILE_REGISTRATION, value);
        }
        #endregion
    }
}
