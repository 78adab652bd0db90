/*
 * Opens the SU_POPUP_SHOP_BPAM sub popup when clicked.
 */
using UnityEngine;

namespace UISystem.Lobby
{
    public class uBpAmBtn : MonoBehaviour
    {
        public void OnClick_Btn()
        {
            UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_SHOP_BPAM);
        }
    }
}
