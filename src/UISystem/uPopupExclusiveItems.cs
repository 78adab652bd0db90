using System.Collections;
using UISystem.ExclusiveItems;
using UnityEngine;

namespace UISystem
{
    /*
     * 익스클루시브 아이템(뽑기) 팝업
     */
    /// <summary>
    /// The three draw slots: standard, premium and VIP. Each slot reads its own table and the
    /// player's free draws; a draw opens the result popup from the slot.
    /// </summary>
    public class uPopupExclusiveItems : SubUIBase
    {
        [SerializeField]
        private uItemStandard standard_;
        [SerializeField]
        private uItemPremium premium_;
        [SerializeField]
        private uItemVip vip_;

        public override eSubUI GetUIType() { return eSubUI.SU_POPUP_EXCLUSIVE_ITEMS; }

        public override IEnumerator OnOpen(UIValueBase _value)
        {
            standard_.Set();
            premium_.Set();
            vip_.Set();

            return base.OnOpen(_value);
        }

        public void OnClick_Back()
        {
            OnBtnClose();
        }
    }
}
