using System.Collections;
using Revolt3;
using UISystem.Customize;
using UnityEngine;

namespace UISystem
{
	/// <summary>
	/// Customize screen: the selected car's decal and part rows (uSetCustomize).
	/// </summary>
	public class uCustomize : MainUIBase
	{
		[SerializeField] private uSetCustomize setCustomize_;

		public override eMainUI GetUIType()
		{
			return eMainUI.MU_CUSTOMIZE;
		}

		public override IEnumerator OnOpen(UIValueBase _value)
		{
			// Finds the bars and refreshes the car info, which calls uSetCustomize.Init for this screen.
			LobbyManager.Instance.OutGameUISetting();

			GameManager.Instance.ShowLoading(false);
			yield return null;
		}

		/// <summary>
		/// A previewed decal that is not applied is dropped (the rows go back to the applied one)
		/// before the callback runs.
		/// </summary>
		public void CheckCustomize(DelegateDefault _callback)
		{
			if (setCustomize_.IsChanged)
			{
				setCustomize_.Init();
			}

			if (_callback != null)
				_callback();
		}

		public override void OnBtnClose()
		{
			CheckCustomize(() => { UIManager.Instance.OpenMainUI(eMainUI.MU_LOBBY); });
		}

		public override void OnKeyEscape()
		{
			OnBtnClose();
		}
	}
}
