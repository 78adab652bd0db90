/*
 * This dialog is shown for an owned car picked by the joint ID in NewCarValue. It fills the
 * new-car scenario text with the car's name and upper-cased body type, and reports the owned car
 * count as an achievement. On close, it sets the value's callback to open the showroom. It then
 * closes through the UI manager, passing an OpenSubUIValue that names the new-car effect popup and
 * carries the same value.
 */
using System.Collections;
using UnityEngine;
using Revolt3;

namespace UISystem
{
    public class uScenario_NewCar : SubUIBase
    {
        [SerializeField] private UILabel name_;
        [SerializeField] private UILabel talk_;

        MyData.Data.RV3_ScenarioTable scenarioData_;
        NewCarValue myValue_;

        public override eSubUI GetUIType()
        {
            return eSubUI.SU_SCENARIO_NEWCAR;
        }

        public override IEnumerator OnOpen(UIValueBase _value)
        {
            myValue_ = (NewCarValue)_value;

            GameManager.Instance.IsAutoNewCarOff = true;

            var carTable = GameManager.Instance.UserData.GetHaveCarTable(myValue_.jointID_);
            scenarioData_ = MyData.Data.DataManager.GetRV3_ScenarioTable(Constants.ScenarioID_NewCar, 1);

            name_.text = scenarioData_.CharName.ToString();
            // The scenario talk text is a format string: {0} receives the car body name and {1}
            // the body type in upper case.
            talk_.text = string.Format(scenarioData_.Talk, GameManager.GetString(carTable.BodyTable.CarBodyName), carTable.BodyTable.BodyType.ToString().ToUpper());

            NativeServiceMgr.Instance.SetAchieve_Car(GameManager.Instance.UserData.CarTableDataList.Count);

            return base.OnOpen(_value);
        }

        #region UI_Event

        public void OnClick_Yes()
        {
            this.OnBtnClose();
        }

        public override void OnBtnClose()
        {
            // The callback is overwritten here, so any callback given to the NewCarValue
            // constructor is replaced before the effect popup receives the value.
            myValue_.callback_ = () =>
            {
                UIManager.Instance.OpenMainUI(eMainUI.MU_SHOWROOM, myValue_);
            };

            var effectValue = new OpenSubUIValue(eSubUI.SU_EFFECT_NEWCAR, myValue_);

            UIManager.Instance.CloseSubUI(1, effectValue);
        }

        #endregion
    }

    public class NewCarValue : UIValueBase
    {
        public bool isNewCar_;
        public int jointID_;
        public DelegateDefault callback_;

        public NewCarValue(bool _isNewCar, int _jointID, DelegateDefault _callback = null)
        {
            isNewCar_ = _isNewCar;
            jointID_ = _jointID;
            callback_ = _callback;
        }
    }
}
