/*
 * Horizontal VIP level picker. Set fills one item per VIP table row, finds the row that matches
 * the user's level, jumps the scroll panel to it and reports that level. After that, whenever
 * centering lands on a child, the callback reports that child's level and updates the exp display.
 */
using MyData.Data;
using Revolt3;
using UnityEngine;

namespace UISystem.VIP
{
    public class uSelectVipLv : MonoBehaviour
    {
        [SerializeField]
        private UIPanel panelScroll_;

        [SerializeField]
        private UIPanel panelArrow_;

        [SerializeField]
        private UIScrollView scrollView_;

        [SerializeField]
        private UIGrid grid_;

        [SerializeField]
        private UICenterOnChild centerOn_;

        [SerializeField]
        private uVipItem[] item_;

        [SerializeField]
        private uVipExp vipExp_;

        private RV3_VIPTable[] vipTables_;

        private int startIndex_;

        private DelegateInt selectCallback_;

        public void Set(DelegateInt _selectCallback)
        {
            this.selectCallback_ = _selectCallback;
            int depth = base.GetComponentInParent<UIPanel>().depth;
            // The scroll panel sits one depth above the parent and the arrows one above that.
            this.panelScroll_.depth = depth + 1;
            this.panelArrow_.depth = depth + 2;
            this.vipTables_ = DataManager.GetRV3_VIPTables();
            for (int i = 0; i < this.item_.Length; i++)
            {
                // Item i uses table row i, so the table needs at least as many rows as there are
                // items.
                this.item_[i].Set(i, this.vipTables_[i]);
                // startIndex_ stays 0 if no row matches, and with duplicate levels the last match
                // wins.
                if (this.vipTables_[i].VIPLevel == GameManager.Instance.UserData.MyInfo.vip_level)
                {
                    this.startIndex_ = i;
                }
            }
            this.StartLevel();
        }

        private void StartLevel()
        {
            float x = this.item_[this.startIndex_].transform.localPosition.x;
            // The panel moves left by the item's x and clipOffset is set to x, so the clip window
            // lands on that item: an item at x 400 gives position -400 and offset 400.
            this.panelScroll_.cachedTransform.localPosition = new Vector3(x * -1f, 0f, 0f);
            this.panelScroll_.clipOffset = new Vector2(x, 0f);
            this.vipExp_.Set(this.vipTables_[this.startIndex_]);
            this.selectCallback_(this.vipTables_[this.startIndex_].VIPLevel);
            // The center callback is hooked only after the first jump, so the start level is
            // reported here rather than through centering.
            this.centerOn_.onCenter = new UICenterOnChild.OnCenterCallback(this.OnCenterCallback);
        }

        private void OnCenterCallback(GameObject obj)
        {
            int index = obj.GetComponent<uVipItem>().index_;
            this.vipExp_.Set(this.vipTables_[index]);
            this.selectCallback_(this.vipTables_[index].VIPLevel);
        }
    }
}
