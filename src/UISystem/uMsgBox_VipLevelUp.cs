/*
 * Announces a VIP level change. OnOpen puts the old and new levels from Value into two labels
 * using the same VipLv format, and a button opens the VIP popup.
 */
using Revolt3;
using System.Collections;
using UnityEngine;

using Revolt3.Notice;

namespace UISystem
{
    /*
     * VIP 레벨업 메시지 박스
     */
    public class uMsgBox_VipLevelUp : SubUIBase
    {
        public class Value : UIValueBase
        {
            public int oldLv_;
            public int newLv_;

            public Value(int _oldLv, int _newLv)
            {
                oldLv_ = _oldLv;
                newLv_ = _newLv;
            }
        }


        [SerializeField]
        private UILabel labOldLv_, labNewLv_;


        #region INITIALIZE
        public override eSubUI GetUIType() { return eSubUI.SU_MSGBOX_VIP_LEVELUP; }

        public override IEnumerator OnOpen(UIValueBase _value)
        {
            Value value = (Value)_value;

            // Both labels use the same format and differ only in the number, e.g. 3 and 4.
            labOldLv_.text = string.Format(Constants.STR.VipLv, value.oldLv_);
            labNewLv_.text = string.Format(Constants.STR.VipLv, value.newLv_);

            return base.OnOpen(_value);
        }
        #endregion

        /*
         * CALLBACK METHODS
         */

        /// <summary>
        /// VIP 팝업 열기
        /// </summary>
        public void OnClick_OpenVip()
        {
            // No close call is made here before the VIP popup is opened.
            UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_VIP);
        }
    }
}
