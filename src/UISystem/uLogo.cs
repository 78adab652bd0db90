using System.Collections;
using UnityEngine;

namespace UISystem
{
	/// <summary>
	/// Logo screen, the first main screen GameManager opens: shows the logo for logoTime_ seconds,
	/// then hands on to the download screen.
	/// </summary>
	public class uLogo : MainUIBase
	{
		[SerializeField]
		private float logoTime_ = 2.0f;

		public override eMainUI GetUIType()
		{
			return eMainUI.MU_LOGO_DORSAREN;
		}

		public override IEnumerator OnOpen(UIValueBase _value)
		{
			StartCoroutine(CorNext());
			yield return null;
		}

		public override void OnKeyEscape()
		{
		}

		private IEnumerator CorNext()
		{
			yield return new WaitForSeconds(logoTime_);

			// Refused while a main screen switch is still running, so it is asked again each frame.
			while (!UIManager.Instance.OpenMainUI(eMainUI.MU_DOWNLOAD))
			{
				yield return null;
			}
		}
	}
}
