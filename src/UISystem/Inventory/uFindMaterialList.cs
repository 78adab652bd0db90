/*
 * Fills the four condition rows that tell where a material can be obtained, and layers its scroll
 * and arrow panels above the enclosing panel.
 */
using UnityEngine;
using MyData.Data;

namespace UISystem.Inventory
{
	public class uFindMaterialList : MonoBehaviour
	{
        [SerializeField]
        UIPanel panelScroll_;
        [SerializeField]
        UIPanel panelArrow_;

        [SerializeField]
        uConditionItem[] item_;
        
        public void Set(RV3_ItemTable _itemTable)
        {
            // The list sits one above the parent panel's depth and the arrows two above, so the
            // arrows draw over the list. item_ needs at least four entries.
            int currDepth = GetComponentInParent<UIPanel>().depth;
            
            panelScroll_.depth = currDepth + 1;
            panelArrow_.depth = currDepth + 2;

            item_[0].Set(_itemTable.GetCondition1, _itemTable.DetailCondition1);
            item_[1].Set(_itemTable.GetCondition2, _itemTable.DetailCondition2);
            item_[2].Set(_itemTable.GetCondition3, _itemTable.DetailCondition3);
            item_[3].Set(_itemTable.GetCondition4, _itemTable.DetailCondition4);
        }
        
	}
}
