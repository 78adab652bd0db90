/*
 * Fills a fixed pool of inventory item slots from a list of item table rows, showing one slot per
 * row and hiding the rest. Scroll widgets turn on only when there are more than five rows.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UISystem.Inventory
{
    
    public class uMaterialMenu : MonoBehaviour
    {

        #region Inspecotr

        [SerializeField]
        private UIScrollView scrollView_;
        [SerializeField]
        private UIPanel panelScroll_;
        [SerializeField]
        private UIGrid grid_;
        [SerializeField]
        private GameObject objArrowBar_;
        [SerializeField]
        private GameObject objScrollBar_;

        [SerializeField]
        private uInventoryItem[] items_;
        #endregion
        #region Public Function

        public void Set(MyData.Data.eMaterialType _type, List<MyData.Data.RV3_ItemTable> _tables)
        {
            // Sets the scroll panel one depth above the first UIPanel found on this object or its
            // parents, so that it draws over it; for example, a parent depth of 3 gives 4.
            panelScroll_.depth = GetComponentInParent<UIPanel>().depth + 1;
            // With 6 or more rows, the scroll view, arrow bar and scroll bar are all enabled. With
            // 5 or fewer, all three are turned off.
            if (_tables.Count > 5)
            {
                scrollView_.enabled = true;
                objArrowBar_.SetActive(true);
                objScrollBar_.SetActive(true);
            }
            else
            {
                scrollView_.enabled = false;
                objArrowBar_.SetActive(false);
                objScrollBar_.SetActive(false);
            }

            int totalCount = 0;
            for(int i = 0; i < _tables.Count; i++)
            {
                totalCount += Revolt3.GameManager.Instance.UserData.GetInvenCount(_tables[i].ID);
                // items_ needs at least _tables.Count slots or this throws. Slots beyond that are
                // hidden below.
                items_[i].gameObject.SetActive(true);
                items_[i].Set(_tables[i]);
            }
            // Starting at _tables.Count hides slots left over from an earlier, longer call. An
            // empty list hides every slot.
            for(int i = _tables.Count; i < items_.Length; i++)
            {
                items_[i].gameObject.SetActive(false);
            }
        }
        public void SetActive(bool _active)
        {
            gameObject.SetActive(_active);
        }
        #endregion
    }

}
