using UnityEngine;
using UISystem.Login;

namespace UISystem.Option
{
	/// <summary>
	/// The about page of the option popup: its button opens the terms the player agreed to in the
	/// agreement popup's view mode.
	/// </summary>
	public class uAboutMenu : MonoBehaviour
	{
		public void Init()
		{
		}

		public void OnClick_Terms()
		{
			UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_AGREEMENT, new uPopupAgreement.Value(true));
		}
	}
}
