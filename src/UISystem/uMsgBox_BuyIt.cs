/*
 * Asks the player to confirm a purchase before it happens. The caller builds a Value with the
 * price text, the currency, the kind of purchase and a callback. OnOpen keeps it in myValue_,
 * picks the message from the kind of purchase and the icon from the currency, and shows the price
 * string as given. Yes closes the box through UIManager and hands over the stored callback; No
 * takes the base close path without it.
 */
using Revolt3;
using System.Collections;
using UnityEngine;

using MyData.Data;
using Revolt3.Notice;

namespace UISystem
{
    /*
     * 구매를 할 때 정말로 구매를 할 것인지에 대한 확인을 해주는 메시지 박스
     */
    public class uMsgBox_BuyIt : SubUIBase
    {
        public class Value : UIValueBase
        {
            public enum eType
            {
                Gem,		//젬 구매
                Coin,		//코인 구매
                Car,		//차량 구매
                Item,       //아이템 구매
            }

            public string name_ = string.Empty;
            public string price_;
            public eType type_;
            public eCostType costType_;
            public DelegateDefault onYesButton_;

            public Value(string _price, eCostType _costType, eType _type, DelegateDefault _onYesButton)
            {
                price_ = _price;
                costType_ = _costType;
                type_ = _type;
                onYesButton_ = _onYesButton;
            }
            /// <summary>
            /// Used for Car and Item purchases, whose message is formatted with the name; the
            /// shorter constructor leaves name_ empty.
            /// </summary>
            public Value(string _name, string _price, eCostType _costType, eType _type, DelegateDefault _onYesButton)
            {
                name_ = _name;
                price_ = _price;
                costType_ = _costType;
                type_ = _type;
                onYesButton_ = _onYesButton;
            }
        }

        [SerializeField]
        private UILabel labTitle_;

        [SerializeField]
        private UILabel labMsg_;

        [SerializeField]
        private uWidgetWithLabel wwlPrice_;

        [SerializeField]
        private UISprite icon_;

        [SerializeField]
        private UILabel labYes_, labNo_;

        private Value myValue_ = null;

        #region INITIALIZE
        public override eSubUI GetUIType() { return eSubUI.SU_MSGBOX_BUYIT; }

        public override IEnumerator OnOpen(UIValueBase _value)
        {
            myValue_ = (Value)_value;

            labTitle_.text = GameManager.GetString(Constants.STR.BuyIt);
            labYes_.text = Constants.STR.Confirm;
            labNo_.text = Constants.STR.Cancel;

            // Coin and Gem use fixed messages, and Car and Item share the Car format with name_
            // filled in. Any other eType leaves labMsg_ with the text it already had.
            if (myValue_.type_ == Value.eType.Coin)
            {
                labMsg_.text = Constants.STR.BuyIt_Msg_Coin;
            }
            else if (myValue_.type_ == Value.eType.Gem)
            {
                labMsg_.text = Constants.STR.BuyIt_Msg_Gem;
            }
            else if (myValue_.type_ == Value.eType.Car || myValue_.type_ == Value.eType.Item)
            {
                labMsg_.text = string.Format(Constants.STR.BuyIt_Msg_Car, myValue_.name_);
            }

            // The icon follows the currency paid, not the item bought: a car paid in coins shows
            // the coin icon. A cost type other than Coin, Gem or BP hides the icon object.
            if (myValue_.costType_ == eCostType.Coin)
            {
                icon_.spriteName = "icon-coin";
            }
            else if (myValue_.costType_ == eCostType.Gem)
            {
                icon_.spriteName = "icon-jem";
            }
            else if (myValue_.costType_ == eCostType.BP)
            {
                icon_.spriteName = "icon-bp";
            }
            else
            {
                icon_.cachedGameObject.SetActive(false);
            }
            // price_ is shown exactly as passed, so any digit grouping must already be in the
            // string.
            wwlPrice_.text_ = myValue_.price_;

            return base.OnOpen(_value);
        }
        #endregion

        #region CALLBACK
        public void OnClick_Yes()
        {
            // onYesButton_ is not called here; it is handed to CloseSubUI.
            UIManager.Instance.CloseSubUI(myValue_.onYesButton_, 1);
        }

        public void OnClick_No()
        {
            OnBtnClose();
        }
        #endregion
    }
}
