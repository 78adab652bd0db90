/*
 * Popup with one material's details. OnOpen expects the nested Value, which carries the item table
 * row. It hands that row to the name label, the material info view and the find-material list,
 * then lets the base class open the popup.
 */
using System.Collections;
using MyData.Data;
using UISystem.Inventory;
using UnityEngine;

namespace UISystem
{
    /*
     * 재료 정보 팝업
     */
    /// <summary>
    /// One material: its icon, type, grade and owned count, and where to get it.
    /// </summary>
    public class uPopupInventory_Info : SubUIBase
    {
        public class Value : UIValueBase
        {
            public RV3_ItemTable itemTable_;

            public Value(RV3_ItemTable _itemTable)
            {
                itemTable_ = _itemTable;
            }
        }

        [SerializeField]
        private UILabel labName_;
        [SerializeField]
        private uMaterialInfo materialInfo_;
        [SerializeField]
        private uFindMaterialList findList_;

        public override eSubUI GetUIType() { return eSubUI.SU_POPUP_INVENTORY_INFO; }

        public override IEnumerator OnOpen(UIValueBase _value)
        {
            // This is a direct cast, so any other UIValueBase throws InvalidCastException.
            Value value = (Value)_value;

            labName_.text = Revolt3.GameManager.GetString(value.itemTable_.MaterialName);
            materialInfo_.Set(value.itemTable_);
            findList_.Set(value.itemTable_);

            return base.OnOpen(_value);
        }

        public void OnClick_Back()
        {
            OnBtnClose();
        }
    }
}
