/*
 * Shows one car entry in the cargo list: Init binds a car table row and index, and Set draws the
 * new, locked and upgrade-hint state and records whether the user owns the car. CheckRC can swap
 * the car display for a placeholder that shows the required RC value. Clicks either ask uCargoList
 * to switch to this owned car or open the car info popup. CheckRC, Reset and both click handlers
 * read carTable_, so Init must run first.
 */
using Revolt3;
using Revolt3.Car;
using UnityEngine;

namespace UISystem.Cargo
{
    public class uCargoItem : MonoBehaviour
    {
        [SerializeField]
        private UISprite bg_;

        [SerializeField]
        private GameObject objSelect_;

        [SerializeField]
        private GameObject objLock_;

        [SerializeField]
        private Btn_NGUIEvent_ScrollView btnCarInfo_;

        [SerializeField]
        private uItemCarInfo_Cargo myCar_;

        [SerializeField]
        private GameObject objNew_;

        //생성될 경우 리롤 유도하기 위해 차량 대신 노출할 껍데기 오브젝트
        [SerializeField]
        private GameObject objUpgradeCar_;

        //차량 생성조건 rc값 노출 텍스트
        [SerializeField]
        private UILabel labEnterRcValue_;

        private int carJointID_;

        private bool haveCar_;

        private CarTableData carTable_;

        public int index_ = -1;

        public DelegateInt changeCar_;

        public void Init(CarTableData _table, bool _select, int _index)
        {
            // Repeating an index returns at once, so a different table or selection for that same
            // index is ignored; Reset is the path that redraws without this guard.
            if (index_ == _index)
            {
                return;
            }

            index_ = _index;
            carTable_ = _table;

            Set(_index);

            SetSelect(_select);
        }

        private void Set(int _index)
        {
            myCar_.SetUpdate(uUpgrade.CheckUpgrade(carTable_));

            myCar_.SetCar(carTable_);

            //최근 획득한 차량인지
            if (carTable_.NewCar_)
            {
                objNew_.SetActive(true);
                // A new car never shows the selection marker, and SetSelect keeps it hidden for as
                // long as the new badge is active.
                objSelect_.SetActive(false);
            }
            else
            {
                objNew_.SetActive(false);
            }

            if (GameManager.Instance.UserData.CheckHaveCar(carTable_.JointTable.ID))
            {
                objLock_.SetActive(false);
                // The joint ID is stored only for owned cars; for a locked car the old value
                // stays, but OnClick_CarSelect returns early because haveCar_ is false.
                carJointID_ = carTable_.JointTable.ID;
                haveCar_ = true;
            }
            else
            {
                objLock_.SetActive(true);
                haveCar_ = false;
            }
        }

        private void SetSelect(bool _select)
        {
            if (objNew_.activeSelf == true)
            {
                objSelect_.SetActive(false);
                return;
            }

            objSelect_.SetActive(_select);
        }

        public void SetActive(bool _active)
        {
            gameObject.SetActive(_active);
        }

        public void CheckRC(float _enterRC)
        {
            // Strict comparison: with a score of 95 and _enterRC of 100, the placeholder shows
            // "100" and the car info is hidden. A score of exactly 100 shows the car.
            bool isUpgradeCarActivate = carTable_.MajorStatWithReinforce.TotalScore < _enterRC;

            //차량 rc가 지정된 rc보다 작으면 차량 대신 가려진 화면을 노출
            if (isUpgradeCarActivate)
            {
                //생성 조건 rc값 노출
                labEnterRcValue_.text = _enterRC.ToString();
            }

            objUpgradeCar_.SetActive(isUpgradeCarActivate);
            myCar_.SetActiveCarInfo(!isUpgradeCarActivate);
        }

        #region click

        public void OnClick_CarSelect()
        {
            if(haveCar_ == false)
            {
                return;
            }

            // Clicking the entry that is already selected does nothing.
            if(objSelect_.activeSelf == true)
            {
                return;
            }

            uCargoList.Instance.ChangeCar(carJointID_);
        }

        public void OnClick_CarInfo()
        {
            uPopupCargo_Info.Value _value = new uPopupCargo_Info.Value(carTable_);
            UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_CARGO_INFO, _value);
        }
        #endregion

        public void Reset()
        {
            // Only redraws the data; the selection marker is not re-evaluated.
            Set(index_);
        }
    }
}
