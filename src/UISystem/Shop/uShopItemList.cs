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

        protected uShopItem[] item_;

        public virtual void Init()
        {
            this.scrollView_.GetComponent<UIPanel>().depth = this.GetComponentInParent<UIPanel>().depth + 1;
        }

        /// <summary>
        /// Picks the pack that best covers a shortfall of _morePrice. It highlights the pack,
        /// centres it and returns its value. item_ must be non-empty.
        /// </summary>
        public int SelectMorePrice(int _morePrice)
        {
            int num = -1;
            int num2 = 0;
            int num3 = 0;
            int num4 = this.item_[0].GetValue();
            int num5 = 0;
            for (int i = 0; i < this.item_.Length; i++)
            {
                // num6 is how much a pack exceeds the shortfall. A pack matches when 0 <= excess <
                // shortfall, i.e. value is in [more, 2*more). The last such index wins.
                int num6 = this.item_[i].GetValue() - _morePrice;
                // The else-if means an item that lowers the minimum is not checked for the
                // maximum. Item 0 only seeds the minimum and can never become num3.
                if (num4 > this.item_[i].GetValue())
                {
                    num4 = this.item_[i].GetValue();
                    num5 = i;
                }
                else if (this.item_[i].GetValue() > num2)
                {
                    num2 = this.item_[i].GetValue();
                    num3 = i;
                }
                if (num6 >= 0 && _morePrice > num6)
                {
                    num = i;
                }
            }
            if (num > -1)
            {
                this.item_[num].SetSelect(true);
                this.CenterOn(this.item_[num].GetTransform());
                return this.item_[num].GetValue();
            }
            int num7;
            // When no pack matches, the cheapest pack is used if even it exceeds the shortfall;
            // otherwise the largest pack is used. For example, with a shortfall of 100 and packs
            // 300 and 500, the 300 pack is chosen.
            if (num4 > _morePrice)
            {
                num7 = num5;
            }
            else
            {
                num7 = num3;
            }
            this.item_[num7].SetSelect(true);
            this.CenterOn(this.item_[num7].GetTransform());
            return this.item_[num7].GetValue();
        }

        /// <summary>
        /// Scrolls instantly, with no spring, so the target sits at the panel centre. The panel is
        /// moved and its clipOffset is shifted by the opposite amount to keep the clip region in
        /// place.
        /// </summary>
        protected void CenterOn(Transform target)
        {
            Vector3[] worldCorners = this.scrollView_.panel.worldCorners;
            Vector3 vector = (worldCorners[2] + worldCorners[0]) * 0.5f;
            Transform cachedTransform = this.scrollView_.panel.cachedTransform;
            Vector3 vector2 = cachedTransform.InverseTransformPoint(target.position);
            Vector3 b = cachedTransform.InverseTransformPoint(vector);
            Vector3 a = vector2 - b;
            if (!this.scrollView_.canMoveHorizontally)
            {
                a.x = 0f;
            }
            if (!this.scrollView_.canMoveVertically)
            {
                a.y = 0f;
            }
            // Scrolling is kept in the panel plane. Depth never changes.
            a.z = 0f;
            Vector3 localPosition = cachedTransform.localPosition - a;
            cachedTransform.localPosition = localPosition;
            this.scrollView_.panel.clipOffset = (localPosition * -1f);
            // Pulls the content back inside the panel bounds when centring would scroll past the
            // first or last item.
            this.grid_.ConstrainWithinPanel();
        }
    }
}
