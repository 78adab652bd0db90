/*
 * Shows the player's cars in an NGUI scroll list built from a fixed pool of item widgets. SetSort,
 * SetLimitList and SetGPXCarList each fetch a car list from the user data, store the entry RC
 * value and start the InitItem coroutine. InitItem hides the list behind the loading object,
 * chooses static or wrapped scrolling, resets the scroll position and then fills the items one per
 * frame. When the list is longer than the pool, UIWrapContent recycles items and calls
 * OnInitializeItem with the real list index. Awake must run before any list is set, because it
 * captures the panel position that ScrollReset restores.
 */
using MyData.Data;
using Revolt3;
using Revolt3.Car;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UISystem.Cargo
{
    public class uCargoList : MonoBehaviour
    {
        [SerializeField]
        private UIScrollView scrollView_; // Scroll View.
        [SerializeField]
        private UIPanel panelScroll_; // 스크롤 뷰 그릴 판넬.
        [SerializeField]
        private UIPanel panelArrow_;  // 곡선 화살표 그릴 판넬.
        [SerializeField]
        private UIScrollBar scrollBar_; // 스크롤 바.
        [SerializeField]
        private UIWrapContent wrapContent_; // Wrap Content.
        [SerializeField]
        private GameObject objCargo_;     // 자동차 리스트 오브젝트.
        [SerializeField]
        private GameObject objLoading_;   // 로딩 오브젝트.
        [SerializeField]
        private uCargoItem[] item_ = new uCargoItem[6]; // 자동차 아이템들.

        private Vector3 resetPanelPos_;     // 스크롤 뷰 판넬 원상태 좌표.
        private Vector3 resetPanelOffset_;  // 스크롤 뷰 판넬 원상태 오프셋.

        private List<CarTableData> cargoList_;  // 보유하고 있는 자동차 리스트.

        /// <summary>
        /// -1 is used when no RC value is given, and the value is handed to CheckRC on every filled
        /// item.
        /// </summary>
        private float enterRC_ = -1;

        /// <summary>
        /// Awake sets this and OnDestroy clears it, so it holds the most recently awakened list.
        /// </summary>
        public static uCargoList Instance;
        public DelegateDefault carChangeCallback_;

        #region MonoBehaviour
        private void Awake()
        {
            Instance = this;

            resetPanelPos_ = panelScroll_.cachedTransform.localPosition;
            resetPanelOffset_ = panelScroll_.clipOffset;
        }

        private void OnDestroy()
        {
            Instance = null;
        }
        #endregion MonoBehaviour

        /// <summary>
        /// 리스트 뎁스 지정. - Start()
        /// </summary>
        public void InitPanel()
        {
            // Needs a UIPanel on a parent. The scroll panel goes one above it and the arrow panel
            // ten above, so the arrow draws over the list.
            int depth = GetComponentInParent<UIPanel>().depth;

            panelScroll_.depth = depth + 1;
            panelArrow_.depth = depth + 10;
        }

        /// <summary>
        /// item 초기화.
        /// </summary>
        private IEnumerator InitItem()
        {
            SetLoading(true);
            yield return new WaitForSeconds(0.1f);

            // Example: 4 cars with 6 items turns wrapping off, and scrolling stays on because 4 >
            // 3. 6 cars takes the wrap branch with maxIndex 5.
            if (item_.Length > cargoList_.Count)
            {
                wrapContent_.enabled = false;
                // Clearing the callback stops the disabled wrap content from refilling items from
                // the list.
                wrapContent_.onInitializeItem = null;
                scrollView_.enabled = cargoList_.Count > 3;
            }
            else
            {
                wrapContent_.enabled = true;
                scrollView_.enabled = true;
                wrapContent_.onInitializeItem = OnInitializeItem;
                wrapContent_.maxIndex = cargoList_.Count - 1;
            }

            // ScrollReset reads scrollView_.enabled to show the arrow, so it must come after the
            // branch above.
            ScrollReset();



            for (int i = 0; i < item_.Length; ++i)
            {
                if (i >= cargoList_.Count)
                {
                    item_[i].SetActive(false);
                }
                else
                {
                    item_[i].SetActive(true);
                    item_[i].index_ = -1;
                    item_[i].Init(cargoList_[i], cargoList_[i].CarJointID == GameManager.Instance.UserData.SelectedCarTableData.CarJointID, i);
                    item_[i].CheckRC(enterRC_);

                    // Yielding after each shown item spreads the Init work over several frames
                    // while the loading object is visible.
                    yield return new WaitForEndOfFrame();
                }
            }

            yield return new WaitForEndOfFrame();
            SetLoading(false);
        }

        /// <summary>
        /// wrapIndex is ignored. realIndex indexes cargoList_ directly and stays in range because
        /// maxIndex is Count - 1.
        /// </summary>
        private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
        {
            uCargoItem item = go.GetComponent<uCargoItem>();
            item.Init(cargoList_[realIndex], cargoList_[realIndex].CarJointID == GameManager.Instance.UserData.SelectedCarTableData.CarJointID, realIndex);
            item.CheckRC(enterRC_);
        }









    /************ 외부 클래스에서 사용하는 예를 들어 자동차 선택해서 차량 정보 보여줄 때 사용되는 함수 */

        /// <summary>
        /// 분류 타입 지정.
        /// </summary>
        public void SetSort(eBodyType _type, bool _isGarage = true, float _enterRC = -1)
        {
            enterRC_ = _enterRC;

            cargoList_ = GameManager.Instance.UserData.GetCargoList(_type, _isGarage, _enterRC);
            StartCoroutine(InitItem());
        }

        public void SetLimitList(RV3_LimitGroupTable _table, bool _isGarage = true, float _enterRC = -1)
        {
            enterRC_ = _enterRC;

            cargoList_ = GameManager.Instance.UserData.GetCargoList(_table, _isGarage);
            StartCoroutine(InitItem());
        }

        public void SetGPXCarList(eCarRankType _carRankType, eBodyType _bodyType)
        {
            enterRC_ = -1;

            cargoList_ = GameManager.Instance.UserData.GetCargoList(_carRankType, _bodyType);
            StartCoroutine(InitItem());
        }

        private void ScrollReset()
        {
            // The curved arrow is shown only while the list can scroll.
            panelArrow_.cachedGameObject.SetActive(scrollView_.enabled);

            scrollBar_.value = 0f;
            wrapContent_.SortAlphabetically();

            panelScroll_.cachedTransform.localPosition = resetPanelPos_;
            // Restoring both the position and the clip offset captured in Awake puts the view back
            // at the first item.
            panelScroll_.clipOffset = resetPanelOffset_;
        }

        public int GetCarCount()
        {
            // One of the Set methods must have run first, since cargoList_ is only assigned there.
            return cargoList_.Count;
        }

        public void ChangeCar(int _slot)
        {
            // The popup receives carChangeCallback_, which uCargoMode sets to reload the list
            // after a change.
            uPopupCargo_Change.Value value = new uPopupCargo_Change.Value(_slot, carChangeCallback_);
            UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_CARGO_CHANGE, value);
        }

        public void SetLoading(bool _loading)
        {
            // The list and the loading object are always shown in opposite states.
            objCargo_.SetActive(!_loading);
            objLoading_.SetActive(_loading);
        }
    }
}
