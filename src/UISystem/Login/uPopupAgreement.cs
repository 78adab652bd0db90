/*
 * Shows the agreement popup. OnOpen casts the passed value to Value and gives its view-mode flag
 * to the serialized uAgreement before the base open runs. Escape goes to the same cancel handler
 * as the agreement's own cancel button.
 */
using System.Collections;
using UnityEngine;

namespace UISystem.Login
{
    /*
     * 약관보기 팝업
     */
    public class uPopupAgreement : SubUIBase
    {
        public class Value : UIValueBase
        {
            public bool viewMode_;

            public Value(bool _viewMode)
            {
                viewMode_ = _viewMode;
            }
        }

        [SerializeField]
        private uAgreement agreement_;

        #region INITIALIZE
        public override eSubUI GetUIType() { return eSubUI.SU_POPUP_AGREEMENT; }

        public override IEnumerator OnOpen(UIValueBase _value)
        {
            Value value = (Value)_value;

            agreement_.SetViewMode(value.viewMode_);

            return base.OnOpen(_value);
        }
        #endregion

        #region EVENT
        /// <summary>
        /// Escape calls uAgreement.OnClick_Cancel rather than closing here, so both ways out share
        /// one path.
        /// </summary>
        public override void OnKeyEscape()
        {
            agreement_.OnClick_Cancel();
        }
        #endregion

        #region FUNCTION
        public override bool IsHideParentUI()
        {
            return true;
        }
        #endregion
    }
}
