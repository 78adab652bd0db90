/*
 * Login terms screen with two agreement lists, each of which must be checked before the player
 * continues. Start fills both lists, layers their panels above the parent panel, clears both
 * checks and resizes the label colliders 0.1 s later. In view mode, set by SetViewMode, the agree,
 * collect and cancel buttons are hidden and OK simply closes the screen. Otherwise OK needs both
 * checks: it closes the screen and opens the social login popup, or it shows an error. Cancel asks
 * before quitting the app.
 */
using UnityEngine;
using Revolt3;

namespace UISystem.Login
{
	public class uAgreement : MonoBehaviour
    {
        /// <summary>
        /// true면 메뉴에서 볼 수 있는 이용약관
        /// false면 터치해서 들어오는 이용약관 팝업
        /// </summary>
        bool policyViewMode_ = false;
        
        [SerializeField]
        GameObject objBtnAgree_;
        [SerializeField]
        GameObject objBtnCollect_;
        [SerializeField]
        GameObject objBtnCancel_;

        [SerializeField]
        UIPanel[] Panel_List = new UIPanel[2];
        [SerializeField]
        UIPanel[] Panel_TopArrow = new UIPanel[2];
        [SerializeField]
        UIPanel[] Panel_BottomArrow = new UIPanel[2];

        [SerializeField]
        UILabel[] Label_Desc1 = new UILabel[20];
        [SerializeField]
        UILabel[] Label_Desc2 = new UILabel[20];
        
        [SerializeField]
        GameObject[] goCheck = new GameObject[2];
        
        void Start()
        {
            for (int i = 0; i < 20; i++)
            {
                Label_Desc1[i].text = Constants.STR.GetAgreeDesc(i);
            }

            for (int i = 0; i < 20; i++)
            {
                Label_Desc2[i].text = Constants.STR.GetCollectDesc(i);
            }

            // Deferred by 0.1 s so the colliders are resized only after the new label texts are
            // set.
            Invoke("ResizeCollider", 0.1f);

            UIPanel parentPanel_ = GetComponentInParent<UIPanel>();

            // Used when no parent panel is found.
            int depth_ = 201;

            if (parentPanel_ != null)
            {
                depth_ = parentPanel_.depth + 1;
            }

            // Example: a parent depth of 10 puts the lists at 11 and 12, the top arrows at 13 and
            // 14 and the bottom arrows at 15 and 16.
            for (int i = 0; i < 2; i++)
            {
                goCheck[i].SetActive(false);
                Panel_List[i].depth = depth_ + i;
                Panel_TopArrow[i].depth = depth_ + i + 2;
                Panel_BottomArrow[i].depth = depth_ + i + 4;
            }
        }

        public void SetViewMode(bool _viewMode)
        {
            policyViewMode_ = _viewMode;

            objBtnAgree_.SetActive(!policyViewMode_);
            objBtnCollect_.SetActive(!policyViewMode_);
            objBtnCancel_.SetActive(!policyViewMode_);
        }

        void ResizeCollider()
        {
            for (int i = 0; i < 20; i++)
            {
                Label_Desc1[i].ResizeCollider();
            }

            for (int i = 0; i < 10; i++)
            {
                Label_Desc2[i].ResizeCollider();
            }
        }

        public void OnClick_Agree()
        {
            // Each tap toggles the first agreement check that OnClick_OK needs.
            goCheck[0].SetActive(!goCheck[0].activeSelf);
        }

        public void OnClick_Collect()
        {
            // Each tap toggles the second agreement check that OnClick_OK needs.
            goCheck[1].SetActive(!goCheck[1].activeSelf);
        }
        
        public void OnClick_Cancel()
        {
            // In view mode there is no Cancel button: the back key closes the terms as OK does.
            if (policyViewMode_)
            {
                OnClick_OK();
                return;
            }

            // Only the confirm button of the dialog calls Callback_Exit; the cancel side has no
            // callback.
            uMsgBox_YesNo.Value val = new uMsgBox_YesNo.Value(string.Empty, eCautionButtonType.CONFIRM_CANCLE, Callback_Exit, null);
            val.SetMsg(Constants.STR.Msg_ExitGame);

            UIManager.Instance.OpenSubUI(eSubUI.SU_MSGBOX_YESNO, val);
        }

        public void Callback_Exit()
        {
            Application.Quit();
        }

        public void OnClick_OK()
        {
            if (policyViewMode_)
            {
                UIManager.Instance.CloseSubUI(1, null);
            }
            else
            {
                // Both checks must be on; if either is off, an error message is shown and the
                // screen stays open.
                if (goCheck[0].activeSelf == true && goCheck[1].activeSelf == true)
                {
                    OpenSubUIValue snsPopupVal_ = new OpenSubUIValue(eSubUI.SU_POPUP_LOGIN_SNS, null);

                    // The login popup is passed to CloseSubUI and opened as this screen closes.
                    UIManager.Instance.CloseSubUI(1, snsPopupVal_);
                }
                else
                {
                    uMsgBox_Ok.Value msgBoxVal_ = new uMsgBox_Ok.Value(Constants.STR.ErrorMsg_DoNotAgree);
                    UIManager.Instance.OpenSubUI(eSubUI.SU_MSGBOX_OK, msgBoxVal_);
                }
            }
		}
	}
}
