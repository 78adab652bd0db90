/*
 * Shows a signature card popup: OnOpen picks the card back sprite from the requested card type and
 * pre-fills the name input with the user's nickname, and SetButton enables the confirm button only
 * while the name label holds text.
 */
using MyData.Data;
using Revolt3;
using static Revolt3.Constants;
using Revolt3.Defines;
using UISystem.Shop;
using UnityEngine;

namespace UISystem
{
	public class uPopupSignature : SubUIBase
	{
		[SerializeField]
		private GameObject objCardCoin_;
        [SerializeField]
        private UISprite cardBg_;
		[SerializeField]
		private UILabel labBtn_;
		[SerializeField]
		private UIInput inputName_;
        [SerializeField]
        private Btn_NGUIEvent btn_;
        [SerializeField]
        private UILabel labNameBox_;

        private Value myValue_;

        public class Value : UIValueBase
        {
            public enum eCardType
            {
                Gold,
                Silver,
                White
            }
            public eCardType type_;

            public Value(eCardType _type)
            {
                type_ = _type;
            }
        }

        public override eSubUI GetUIType()
        {
            return eSubUI.SU_POPUP_SIGNATURE;
        }

        public override System.Collections.IEnumerator OnOpen(UIValueBase _value)
        {
            myValue_ = (Value)_value;

            // White and Silver have their own backs; Gold and any other value fall through to the
            // gold back.
            if (myValue_.type_ == Value.eCardType.White)
            {
                cardBg_.spriteName = "card_back_white";
            }
            else if (myValue_.type_ == Value.eCardType.Silver)
            {
                cardBg_.spriteName = "card_back_silver";
            }
            else
            {
                cardBg_.spriteName = "card_back_gold";
            }
            
            // SetButton reads labNameBox_, not this input, so the button state follows whatever
            // that label shows.
            inputName_.value = GameManager.Instance.UserData.Nickname;
            

            return base.OnOpen(_value);
        }

        public void SetButton()
        {
            // An empty string disables the button; a single character is enough to enable it.
            if(labNameBox_.text.Length >0)
            {
                btn_.BtnActive(true);
            }
            else
            {
                btn_.BtnActive(false);
            }
            
        } 
    }
}
