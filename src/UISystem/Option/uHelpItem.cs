/*
 * On click, passes its index_ to the onClick_ callback that uHelpMenu.Init assigns.
 */
using UnityEngine;

namespace UISystem.Option
{
    public class uHelpItem : MonoBehaviour
    {
        public int index_;
        public DelegateInt onClick_;

        public void OnClick_Item()
        {
            onClick_(index_);
        }
    }
}
