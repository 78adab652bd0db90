/*
 * When opened, this popup hands its level selector a callback that forwards each chosen index to
 * the value panel, then continues with the base opening.
 */
using MyData.Data;
using System.Collections;
using UISystem.VIP;
using UnityEngine;

namespace UISystem
{
	public class uPopupVip : SubUIBase
	{
		[SerializeField] private uSelectVipLv selectVip_;
		[SerializeField] private uSetVipValue setVipValue_;

		public override eSubUI GetUIType()
		{
			return eSubUI.SU_POPUP_VIP;
		}

		public override IEnumerator OnOpen(UIValueBase _value)
		{
			selectVip_.Set(SelectVipInfo);

            return base.OnOpen(_value);
		}

        void SelectVipInfo(int _index)
        {
            setVipValue_.Set(_index);
        }
    }
}
