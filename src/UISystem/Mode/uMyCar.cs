/*
 * Shows either the selected car or an upgrade prompt with the required rating for a mode entry,
 * and redraws whenever the selected car changes. The entry rating and an optional limit group are
 * stored first, then read by SetCar, which the car-change event also calls.
 */
using Revolt3;
using Revolt3.Car;
using Revolt3.User;


using UnityEngine;

namespace UISystem.Mode
{
    public class uMyCar : MonoBehaviour
    {
        [SerializeField]
        private UILabel labTitle_;
        [SerializeField]
        private UILabel labSelect_;
        [SerializeField]
        private uItemCarInfo_Mode myCar_;
        [SerializeField]
        private GameObject objUpgrade_;
        [SerializeField]
        private UILabel labEnterRc_;

        private float enterRc_;
        private MyData.Data.RV3_LimitGroupTable limitTable_;
        
        public void Set(float _enterRc)
        {
            this.enterRc_ = _enterRc;
            SetCar();
        }

        public void Set(float _enterRc, MyData.Data.RV3_LimitGroupTable _limitTable)
        {
            // The limit group is stored before delegating so that SetCar sees it. The
            // single-argument Set keeps whatever limit group was stored before.
            limitTable_ = _limitTable;
            
            Set(_enterRc);
        }

        private void SetCar()
        {
            // Outside campaign entry, a required rating above the car's total score swaps the car
            // card for the upgrade prompt. The requirement is rounded up, so 1234.2 shows as
            // "1235".
            if (!GameManager.Instance.IsCampaignEnter && enterRc_ > Revolt3.GameManager.Instance.UserData.SelectedCarTableData.MajorStatWithReinforce.TotalScore) {
                myCar_.gameObject.SetActive(false);
                objUpgrade_.SetActive(true);
                labEnterRc_.text = Mathf.CeilToInt(enterRc_).ToString();
            }
            else {
                objUpgrade_.SetActive(false);
                myCar_.gameObject.SetActive(true);
                myCar_.SetCar(Revolt3.GameManager.Instance.UserData.SelectedCarTableData);
                // With a limit group, the car card is locked when the car doesn't meet it.
                if (limitTable_ != null) {
                    myCar_.SetLock(!Constants.GetLimitModeOpenState(limitTable_, GameManager.Instance.UserData.SelectedCarTableData));
                }
            }
        }

        
        public void OnClick_CarSelect()
        {
            if(limitTable_ == null) {
                UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_CARGO, null);
            }
            else {
                uPopupCargo.Value value = new uPopupCargo.Value();
                value.limitGroup_ = limitTable_;
                UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_CARGO, value);
            }
        }

        void Start()
        {
            // Subscribed here and removed in OnDestroy, so the event keeps no handler for a
            // destroyed component.
            GameManager.Instance.UserData.onChangeSelectedMyCar += SetCar;
        }
        void OnDestroy()
        {
            GameManager.Instance.UserData.onChangeSelectedMyCar -= SetCar;
        }
    }
}
