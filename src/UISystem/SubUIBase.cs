/*
 * Base for sub UI screens. Close and escape both end up asking UIManager to close one sub UI,
 * passing null.
 */
using UnityEngine;
using SystemAccessSpace;

namespace UISystem
{
    public class SubUIBase : UIBase
    {
        public virtual eSubUI GetUIType()
        {
            return eSubUI.SU_NONE;
        }

        public override void OnBtnClose()
        {
            UIManager.Instance.CloseSubUI(1,null );
        }

        public override void OnKeyEscape()
        {
            // 単にクローズさせるだけ。他の対応不要
            OnBtnClose();
        }

        /// <summary>
        /// Hidden in the Inspector so it is not edited there; starts at 0.
        /// </summary>
        [HideInInspector]
        public int SubUIIndex_ = 0;
    }
}
