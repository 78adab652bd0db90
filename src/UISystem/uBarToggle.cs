/*
 * Drives an on/off switch: Set plays three tweens forward or in reverse, swaps the label between
 * the on and off strings, stores the state and, unless flagged automatic, passes it to the
 * callback given to Init. A click flips the stored state through Set. SetAuto either locks the
 * switch on and disabled under its own label, or re-enables it and restores the state from the
 * saved control option.
 */
using UnityEngine;
using Revolt3;

namespace UISystem
{
    public class uBarToggle : MonoBehaviour
    {
        #region SerializeField
        [SerializeField]
        Btn_NGUIEvent btn_;

        [SerializeField]
        UILabel labMsg_;

        [SerializeField]
        TweenPosition twSwitch_;

        [SerializeField]
        TweenPosition twLab_;

        [SerializeField]
        TweenColor twColor_;
        #endregion

        /// <summary>
        /// Starts false, so the first click turns the switch on.
        /// </summary>
        bool state_;

        DelegateBool onClick_;

        public void Init(DelegateBool _onClick)
        {
            onClick_ = _onClick;
        }

        public void SetAuto(bool _auto)
        {
            if(_auto)
            {
                btn_.Disable();
                // With _auto true the callback stays silent, and the next line replaces the on
                // text that Set just wrote.
                Set(true, true);
                labMsg_.text = GameManager.GetString(Constants.STR.ControllerAuto);
            }
            else
            {
                btn_.Enable();
                // Here _auto is false, so restoring the saved option also calls onClick_ with it.
                Set(GameManager.Instance.OptionInfo.Control.IsAccHold, false);              
            }
        }

        public void Set(bool _state, bool _auto = false)
        {
            if (_state)
            {
                labMsg_.text = GameManager.GetString(Constants.STR.ControllerOn);
                
                twSwitch_.PlayForward();
                twLab_.PlayForward();
                twColor_.PlayForward();
                
            }
            else
            {
                labMsg_.text = GameManager.GetString(Constants.STR.ControllerOff);
                
                twSwitch_.PlayReverse();
                twLab_.PlayReverse();
                twColor_.PlayReverse();
            }

            state_ = _state;

            if (!_auto)
            {
                if (onClick_ != null)
                {
                    onClick_(state_);
                }
            }
        }

        public void Enable()
        {
            btn_.Enable();
        }

        public void Disable()
        {
            btn_.Disable();
        }


        #region OnClick_Item
        public void OnClick_Item()
        {
            Set(!state_);
        }
        #endregion
    }
}
