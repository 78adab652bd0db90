using System.Collections;
using System.Collections.Generic;
using MyData.Data;
using UISystem.Inventory;
using UnityEngine;

namespace UISystem
{
    /*
     * 인벤토리 팝업
     */
    /// <summary>
    /// The material inventory: one tab per material type (iron, rubber, carbon, plastic,
    /// titanium, in serialized order) over one material list.
    /// </summary>
    public class uPopupInventory : SubUIBase
    {
        [SerializeField]
        private uTopMenuBase[] menu_;
        [SerializeField]
        private uMaterialMenu materialMenu_;

        private int menuIndex_ = 0;

        public override eSubUI GetUIType() { return eSubUI.SU_POPUP_INVENTORY; }

        public override IEnumerator OnOpen(UIValueBase _value)
        {
            for (int i = 0; i < menu_.Length; ++i)
            {
                menu_[i].Set(i, SelectMenu);
            }
            SelectMenu(0);

            return base.OnOpen(_value);
        }

        /// <summary>
        /// Back from the info popup the counts are read again.
        /// </summary>
        public override IEnumerator OnReopen()
        {
            SelectMenu(menuIndex_);
            return base.OnReopen();
        }

        /// <summary>
        /// Tab i lists the items of material type i + 1; pieces (type 0) are car kits and are not
        /// listed here.
        /// </summary>
        public void SelectMenu(int _index)
        {
            menuIndex_ = _index;
            for (int i = 0; i < menu_.Length; ++i)
            {
                menu_[i].SetActive(i == _index);
            }

            eMaterialType type = (eMaterialType)(_index + 1);
            List<RV3_ItemTable> tables = new List<RV3_ItemTable>();
            foreach (RV3_ItemTable table in DataManager.GetRV3_ItemTables())
            {
                if (table.MaterialType == type)
                {
                    tables.Add(table);
                }
            }
            materialMenu_.Set(type, tables);
        }

        public void OnClick_Back()
        {
            OnBtnClose();
        }
    }
}
