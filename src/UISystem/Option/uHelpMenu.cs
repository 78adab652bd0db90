/*
 * Switches help pages. Each uHelpItem is given its index and a callback into OnClick_Item, which
 * moves the selection bar onto that item and shows the matching entry of menu_, so item_ and menu_
 * must be in the same order.
 */
using UnityEngine;

namespace UISystem.Option
{
    public class uHelpMenu : MonoBehaviour
    {
        [SerializeField] private UIPanel panelScroll_;
        [SerializeField] private UIScrollBar scrollBar_;
        [SerializeField] private Transform traSelectBar_;
        [SerializeField] private uHelpItem[] item_;
        [SerializeField] private GameObject[] menu_;

        private int selectNum_ = 0;
        private Vector3 selectPos_ = new Vector3(52f, 1f, 0f);

        void OnEnable()
        {
            OnClick_Item(0);
            scrollBar_.value = 0f;
        }

        public void Init()
        {
            panelScroll_.depth = GetComponentInParent<UIPanel>().depth + 1;

            for (int n = 0; n < item_.Length; ++n)
            {
                item_[n].index_ = n;
                item_[n].onClick_ = new DelegateInt(OnClick_Item);
            }

            OnClick_Item(0);
        }

        public void SetActive(bool _active)
        {
        }

        /// <summary>
        /// Hides the page shown last unless it is the one requested, then shows the new page. The
        /// bar is reparented first, so selectPos_ acts as an offset from the clicked item.
        /// </summary>
        void OnClick_Item(int _index)
        {
            traSelectBar_.parent = item_[_index].transform;
            traSelectBar_.localPosition = selectPos_;

            if (selectNum_ != _index)
            {
                menu_[selectNum_].SetActive(false);
            }

            menu_[_index].SetActive(true);

            selectNum_ = _index;
        }
    }
}
