/*
 * Extends the car info card for mode screens with a rating readout, a no-kit message and a lock
 * overlay.
 */
using MyData.Data;

using Revolt3;
using Revolt3.Car;
using Revolt3.User;

using UnityEngine;

namespace UISystem
{
    public class uItemCarInfo_Mode : uItemCarInfo
    {
        [SerializeField]
        private GameObject objCarState_;
        [SerializeField]
        private GameObject objNoKitMsg_;
        [SerializeField]
        private GameObject objLock_;

        [SerializeField]
        private UILabel labRcValue_;

        protected override void SetKit()
        {
            base.SetKit();

            // The rating shows when the player holds the car's kit or owns the car; otherwise the
            // no-kit message replaces it. The total score is floored, so 987.9 shows as "987".
            if (Revolt3.GameManager.Instance.UserData.GetInvenCount(carTable_.BodyTable.CarKitID) > 0 ||
                Revolt3.GameManager.Instance.UserData.CheckHaveCar(carTable_.CarJointID)) {
                objCarState_.SetActive(true);
                objNoKitMsg_.SetActive(false);

                UIState totalState = carTable_.MajorStatWithReinforce;
                labRcValue_.text = Mathf.FloorToInt(totalState.TotalScore).ToString("0");
            }
            else {
                objCarState_.SetActive(false);
                objNoKitMsg_.SetActive(true);
            }
        }

        public void SetLock(bool _lock)
        {
            // Locking empties the colour texture, showing the gray one; unlocking fills the colour
            // texture again.
            if (_lock) {
                objLock_.SetActive(true);
                carTex_.fillAmount = 0;
            }
            else {
                objLock_.SetActive(false);
                carTex_.fillAmount = 1f;
            }
        }

        /// <summary>
        /// Unity calls Reset when the component is reset in the editor. Here it redraws the card
        /// for the current car table.
        /// </summary>
        private void Reset()
        {
            SetCar(carTable_);
        }


        public void OnClick_Info()
        {
            // Opens the car info popup for the car this card shows.
            uPopupCargo_Info.Value value = new uPopupCargo_Info.Value(carTable_);
            UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_CARGO_INFO, value);
        }

        public override void Release()
        {
            base.Release();
            objCarState_ = null;
            objNoKitMsg_ = null;
            labRcValue_ = null;
        }

    }
}
