/*
 * Shows one material slot in the inventory with its grade stars, icon and owned count, and opens
 * that material's info popup when tapped.
 */
using UnityEngine;
using MyData.Data;
using Revolt3;

namespace UISystem.Inventory
{
	public class uInventoryItem : MonoBehaviour
	{
        [SerializeField]
        uClassStar star_;
        [SerializeField]
        UISprite iconMaterial_;
        [SerializeField]
        UILabel labValueCount_;

        RV3_ItemTable itemTable_;

        public void Set(RV3_ItemTable _table)
        {
            itemTable_ = _table;

            star_.Set(itemTable_.MaterialGrade);
            iconMaterial_.spriteName = itemTable_.MaterialIcon;
            iconMaterial_.MakePixelPerfect();

            int invenCount = GameManager.Instance.UserData.GetInvenCount(itemTable_.ID);
            // Grouped format: 1234 shows as 1,234 in the current culture's grouping.
            labValueCount_.text = invenCount.ToString("#,0");
        }

        public void OnClick_Item()
        {
            // itemTable_ is set only by Set, so the slot must be filled before a tap.
            uPopupInventory_Info.Value val = new uPopupInventory_Info.Value(itemTable_);
            UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_INVENTORY_INFO, val);
        }
	}
}
