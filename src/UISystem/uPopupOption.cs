/*
 * Options popup that pairs each top-menu tab with a content panel and shows one pair at a time.
 * Opening registers SetButton as every tab's callback with the tab's own index, initialises the
 * four sub menus, and fills the player ID and version labels. It also picks the lobby or race
 * background and starts on tab 0. Closing during a race resets the control state of the stage UI
 * and of the local player.
 */
using UnityEngine;
using System.Collections;

using Revolt3;
using Revolt3.Library;

using UISystem.Option;

using MyData.Data;

namespace UISystem
{
    public class uPopupOption : SubUIBase
    {
		#region UNITY_INSPECTOR
		[SerializeField]
		GameObject						objBgOutGame_					= null;
		[SerializeField]
		GameObject						objBgInGame_					= null;

		[SerializeField]
		UILabel							labID_							= null;
		[SerializeField]
		UILabel							labVer_							= null;

		[SerializeField]
		uTopMenuBase[]					topMenu_						= null;
		[SerializeField]
		GameObject[]					objMenu_						= null;

		[SerializeField]
		uOptionMenu						optionMenu_						= null;
		[SerializeField]
		uControlMenu					controlMenu_					= null;
		[SerializeField]
		uAboutMenu						aboutMenu_						= null;
		[SerializeField]
		uHelpMenu						helpMenu_						= null;
		#endregion
		public uPopupOption() { }

		public override eSubUI GetUIType()
		{
			return eSubUI.SU_POPUP_OPTION;
		}

		override public IEnumerator OnOpen(UIValueBase _value)
		{
			for(int i=0;i<topMenu_.Length;++i)
				topMenu_[i].Set(i, new DelegateCallback<int>(SetButton));

			optionMenu_.Init();
			controlMenu_.Init();
			aboutMenu_.Init();
			helpMenu_.Init();

			labID_.text = Values.MakeString(new string[]{Constants.STR.PlayerID, " ", GameManager.Instance.UserData.MyID});
			// The version is shown as game.high.low, with " A" appended when the network manager
			// reports the connection is not live; for example, 1.2.3 becomes "1.2.3 A".
			labVer_.text = NetworkManager.Instance.IsLive() ? string.Format("{0}.{1}.{2}", Constants.LocalGameVersion, Constants.LocalHighVersion, Constants.LocalLowVersion) : string.Format("{0}.{1}.{2} A", Constants.LocalGameVersion, Constants.LocalHighVersion, Constants.LocalLowVersion);

			// The out-of-game background shows only when no race mode is set and the in-game one
			// otherwise, so exactly one is active.
			objBgOutGame_.SetActive(GameManager.Instance.CurrentRaceMode == ePlayType.None);
			objBgInGame_.SetActive(!(GameManager.Instance.CurrentRaceMode == ePlayType.None));

			SetButton(0);

			return base.OnOpen(_value);
		}			

		public override IEnumerator OnClose()
		{
			if(GameManager.Instance.CurrentRaceMode != ePlayType.None)
			{
				uStage.UI.ResetControl();
				Singleton<PlayerManager>.Instance.LocalPlayer.ResetControl();
			}

			return base.OnClose();
		}

		public void SetButton(int _onButtonIndex)
		{			
			// Loops over the content panels, not the tabs; the i < topMenu_.Length guard lets
			// objMenu_ hold panels that have no matching tab.
			for(int i=0;i<objMenu_.Length;++i)
			{
				if(i == _onButtonIndex)
				{
					if(i < topMenu_.Length)	
						topMenu_[i].SetActive(true);	
					objMenu_[i].SetActive(true);

				}
				else
				{
					if(i < topMenu_.Length)	
						topMenu_[i].SetActive(false);	
					objMenu_[i].SetActive(false);
				}
			}
		}

		#region INPUT 
		public void	OnClick_Caution()
		{
		}

		public void	OnClick_CautionOk()
		{
		}

		/// <summary>
		/// Shows panel index 3 through the same switching path the tabs use.
		/// </summary>
		public void	OnClick_HelpMenu()
		{
			SetButton(3);
		}

		public void	OnClick_Logout()
		{
			GameManager.Instance.UserLogout();
		}

		public void	OnClick_Coupon()
		{
			UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_COUPON);
		}

		public void	OnClick_NameSetting()
		{
			UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_NAMESETTING);
		}

		public void	OnClick_Bind()
		{
			// Opens registration in bind mode with empty id and email and the current nickname;
			// bind mode keeps this popup visible underneath.
			UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_PROFILE_REGISTRATION, new uPopupProfileRegistration.Value(Constants.wegoi, string.Empty, string.Empty, GameManager.Instance.UserData.Nickname, true));
		}
		#endregion
		void OnDestroy()
		{
			Release();
		}

		/// <summary>
		/// Drops the control and about menu references; called from OnDestroy.
		/// </summary>
		public void Release()
		{
			controlMenu_ = null;	
			aboutMenu_ = null;
		}
	}
}
