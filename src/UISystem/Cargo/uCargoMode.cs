/*
 * Drives the cargo list for one screen mode. Each SetSort overload records a mode. All but the
 * Limit overload install a CarSort_ delegate on the body-type selector; when a type is chosen,
 * that delegate refills the list and writes the car count as two digits. Init wires the list panel
 * and change callback, then calls Reset. Reset loads the limit list directly, loads the GPX list,
 * or replays the selector's current type so its delegate runs. A SetSort overload should be called
 * before Init so Reset sees the intended mode.
 */
using MyData.Data;
using Revolt3;
using Revolt3.Library;
using Revolt3.Mode;
using UnityEngine;

namespace UISystem.Cargo
{
    public class uCargoMode : MonoBehaviour
    {
        [SerializeField]
        private UILabel labCarCount_;
        [SerializeField]
        private GameObject objCargo_;
        [SerializeField]
        private GameObject objLoading_;

        public uSelectSortType carSortType_;
        public uCargoList cargoList_;

        public eSortType sortType_;
        private RV3_LimitGroupTable limitTable_;
        /// <summary>
        /// -1 means no RC value is applied to the list.
        /// </summary>
        private float enterRc_ = -1;

        public enum eSortType
        {
            None,
            RC,
            Limit,
            WGP,
        }

        public void SetSort()
        {
            sortType_ = eSortType.None;
            carSortType_.CarSort_ = delegate ()
            {
                // false is passed for _isGarage, and no RC value is passed, so the list's default
                // of -1 is used.
                cargoList_.SetSort(uSelectSortType.selectType_, false);
                // "00" pads the count, so 7 cars shows as "07".
                labCarCount_.text = cargoList_.GetCarCount().ToString("00");
            };
        }

        public void SetSort(float _enterRC)
        {
            sortType_ = eSortType.RC;
            enterRc_ = _enterRC;
            carSortType_.CarSort_ = delegate ()
            {
                cargoList_.SetSort(uSelectSortType.selectType_, false, enterRc_);
                labCarCount_.text = cargoList_.GetCarCount().ToString("00");
            };
        }

        public void SetSort(RV3_LimitGroupTable _limitTable, float _enterRC)
        {
            sortType_ = eSortType.Limit;
            enterRc_ = _enterRC;
            limitTable_ = _limitTable;
            // In Limit mode the selector is hidden and has no delegate; the list is loaded by
            // Reset from limitTable_ instead.
            carSortType_.gameObject.SetActive(false);
            carSortType_.CarSort_ = null;
        }

        public void SetSort_WGP()
        {
            sortType_ = eSortType.WGP;
            enterRc_ = -1;
            carSortType_.CarSort_ = delegate ()
            {
                cargoList_.SetGPXCarList(Singleton<GPMgr>.Instance.curGpxCarRank, uSelectSortType.selectType_);
                labCarCount_.text = cargoList_.GetCarCount().ToString("00");
            };
        }

        public void Init()
        {
            cargoList_.InitPanel();
            // After a car change through the popup, ChangeCar hides the loading object and reloads
            // the list in the same mode.
            cargoList_.carChangeCallback_ = ChangeCar;
            Reset();
        }

        public void Close()
        {
            // Clears the NewCar_ flag on every recently bought car, then empties that list.
            if (GameManager.Instance.UserData.buyNewCarTableData.Count > 0)
            {
                for (int i = 0; i < GameManager.Instance.UserData.buyNewCarTableData.Count; ++i)
                {
                    GameManager.Instance.UserData.buyNewCarTableData[i].NewCar_ = false;
                }
                GameManager.Instance.UserData.buyNewCarTableData.Clear();
            }
        }

        private void ChangeCar()
        {
            cargoList_.SetLoading(false);
            Reset();
        }

        private void Reset()
        {
            if (sortType_ == eSortType.Limit)
            {
                carSortType_.gameObject.SetActive(false);
                cargoList_.SetLimitList(limitTable_, false, enterRc_);
                labCarCount_.text = cargoList_.GetCarCount().ToString("00");
            }
            else if (sortType_ == eSortType.WGP)
            {
                // Uses the static selector type as it stands, without replaying the selector.
                cargoList_.SetGPXCarList(Singleton<GPMgr>.Instance.curGpxCarRank, uSelectSortType.selectType_);
            }
            else
            {
                // Re-applies the static selectType_, which calls the installed CarSort_ delegate
                // and so refills the list.
                carSortType_.SetType();
            }
        }
    }
}
