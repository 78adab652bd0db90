/*
 * Base list of shop cards inside a scroll view, used to pick and scroll to a pack that covers a
 * shortfall. Subclasses fill item_, and Init only raises the scroll panel's depth above its parent
 * panel. SelectMorePrice highlights the chosen card and calls CenterOn, which shifts the clipped
 * panel so that card lands at the panel center.
 */
using Revolt3;
using UnityEngine;

namespace UISystem.Shop
{
    public class uShopItemList : MonoBehaviour
    {
        [SerializeField]
        protected UIScrollView scrollView_;

        [SerializeField]
        protected UIGrid grid_;

        /// <summary>
        /// Filled by subclasses; SelectMorePrice reads item_[0] before its loop, so the array needs
        /// at least one item.
        /// </summary>
        protected uShopItem[] item_;

        public virtual void Init()
        {
            // The scroll panel draws one depth above the enclosing panel so its contents render on
            // top of it.
            this.scrollView_.GetComponent<UIPanel>().depth = this.GetComponentInParent<UIPanel>().depth + 1;
        }

        public int SelectMorePrice(int _morePrice)
        {
            int matchIndex = -1;
            int maxValue = 0;
            int maxIndex = 0;
            int minValue = this.item_[0].GetValue();
            int minIndex = 0;
            for (int i = 0; i < this.item_.Length; i++)
            {
                // excess is how much a pack exceeds the shortfall. A pack matches when 0 <= excess <
                // shortfall, i.e. value is in [more, 2*more). The last such index wins.
                int excess = this.item_[i].GetValue() - _morePrice;
                // The else-if means an item that lowers the minimum is not checked for the
                // maximum. Item 0 only seeds the minimum and can never become maxIndex.
                if (minValue > this.item_[i].GetValue())
                {
                    minValue = this.item_[i].GetValue();
                    minIndex = i;
                }
                else if (this.item_[i].GetValue() > maxValue)
                {
                    maxValue = this.item_[i].GetValue();
                    maxIndex = i;
                }
                if (excess >= 0 && _morePrice > excess)
                {
                    matchIndex = i;
                }
            }
            // A pack in the matching range wins over the min/max fallback.
            if (matchIndex > -1)
            {
                this.item_[matchIndex].SetSelect(true);
                this.CenterOn(this.item_[matchIndex].GetTransform());
                return this.item_[matchIndex].GetValue();
            }
            int pickIndex;
            // With no match, the smallest pack is used if it already exceeds the shortfall,
            // otherwise the largest: for a shortfall of 100 with packs 50, 300 and 500, the
            // minimum 50 is too small, so 500 is picked.
            if (minValue > _morePrice)
            {
                pickIndex = minIndex;
            }
            else
            {
                pickIndex = maxIndex;
            }
            this.item_[pickIndex].SetSelect(true);
            this.CenterOn(this.item_[pickIndex].GetTransform());
            return this.item_[pickIndex].GetValue();
        }

        protected void CenterOn(Transform target)
        {
            Vector3[] worldCorners = this.scrollView_.panel.worldCorners;
            // Corners 0 and 2 are opposite corners of the clip rectangle, so their mean is its
            // center in world space.
            Vector3 panelCenter = (worldCorners[2] + worldCorners[0]) * 0.5f;
            Transform cachedTransform = this.scrollView_.panel.cachedTransform;
            // Both points are converted into the panel's local space so the offset is in the same
            // units as its localPosition.
            Vector3 targetPos = cachedTransform.InverseTransformPoint(target.position);
            Vector3 centerPos = cachedTransform.InverseTransformPoint(panelCenter);
            Vector3 offset = targetPos - centerPos;
            if (!this.scrollView_.canMoveHorizontally)
            {
                offset.x = 0f;
            }
            if (!this.scrollView_.canMoveVertically)
            {
                offset.y = 0f;
            }
            offset.z = 0f;
            // The panel moves by the negated offset, and clipOffset is set to the negated position
            // so the visible window stays in place while the contents shift.
            Vector3 localPosition = cachedTransform.localPosition - offset;
            cachedTransform.localPosition = localPosition;
            this.scrollView_.panel.clipOffset = (localPosition * -1f);
            // The grid then constrains the result within the panel, so cards near either end can
            // stop short of the center.
            this.grid_.ConstrainWithinPanel();
        }
    }
}
