/*
 * A sub UI with no behaviour of its own beyond reporting its SU_POPUP_MOREGAMES type.
 */
using UnityEngine;

namespace UISystem
{
	public class uPopupMoreGames : SubUIBase {
		public override eSubUI GetUIType(){ return eSubUI.SU_POPUP_MOREGAMES; }
	}
}
