/*
 * Profile form that either creates a new account or, in bind mode, binds the current user to an
 * email login. OnOpen stores the passed Value and Init fills the form from it. When the platform
 * ID contains the Facebook constant, Init locks the name, hides the password row, and locks the
 * email if one was given. Confirm runs CheckItem and then CreateUser or BindUser. IsClick_Done
 * blocks repeat presses until validation fails or a reply returns.
 */
using UnityEngine;
using System.Collections;

using Revolt3;
using MyData;
using MyData.Data;
using UISystem.ProfileRegistration;

using UISystem.Option;

namespace UISystem
{
    public class uPopupProfileRegistration : SubUIBase
    {
		#region UNITY_INSPECTOR
		[SerializeField]
		UIInput							userName_						= null;
		[SerializeField]
		UIInput							userEmail_						= null;		
		[SerializeField]
		UIInput							userPassword_					= null;
		[SerializeField]
		UILabel							labAge_							= null;
		[SerializeField]
		uNationInfo						nationInfo_						= null;
		[SerializeField]
		uLanguageInfo					languageInfo_					= null;
		[SerializeField]
		GameObject						goPassword_						= null;

		[SerializeField]
		BoxCollider						coll_userName_					= null;
		[SerializeField]
		BoxCollider						coll_userEmail_					= null;
		#endregion
		Value							myValue_						= null;
		/// <summary>
		/// Set on the first confirm press and cleared on a validation failure, a failed reply or a
		/// successful bind; while it is set, both buttons do nothing.
		/// </summary>
		bool							IsClick_Done					= false;

		public uPopupProfileRegistration() {}

		#region Override
		/// <summary>
		/// Open parameters: platform ID, account id, email, nickname, and whether to bind an
		/// existing user instead of creating one.
		/// </summary>
		public class Value : UIValueBase
		{
			public string pid; 
			public string id_;
			public string email;
			public string nickname;	
			public bool bind_;

			public Value(string _pid, string _id, string _email, string _nickname, bool _bind = false)
			{
				pid = _pid;
				id_ = _id;
				email = _email;
				nickname = _nickname;
				bind_ = _bind;
			}
		}

		public override eSubUI GetUIType()
		{
			return eSubUI.SU_POPUP_PROFILE_REGISTRATION;
		}

		override public IEnumerator OnOpen(UIValueBase _value)
		{	
			myValue_ = (Value)_value;	

			Init();

			return base.OnOpen(_value);
		}

		/// <summary>
		/// In bind mode the parent popup stays visible under this one; otherwise it is hidden.
		/// </summary>
		public override bool IsHideParentUI()
		{
			if(myValue_ != null && myValue_.bind_)
				return false;

			return true;
		}
		#endregion
		#region UI_CONTROL
		void Init()
		{
			userName_.value = myValue_.nickname;
			nationInfo_.Init();
			languageInfo_.Init();

            if (myValue_.pid.Contains(Constants.facebook))
            {
				userEmail_.value = myValue_.email;
				// The Facebook path puts the email into the password field as well; the password
				// row is hidden and CheckItem skips the password check on this path.
				userPassword_.value = myValue_.email;

				coll_userName_.enabled = false;

				// The email collider is disabled only for an email longer than one character;
				// otherwise its current state is left as is.
				if(myValue_.email != null && myValue_.email.Length > 1)
					coll_userEmail_.enabled = false;				

				goPassword_.SetActive(false);
				return; 
			}
			// Both colliders are re-enabled because an earlier Facebook open may have disabled
			// them.
			coll_userName_.enabled = true;
			coll_userEmail_.enabled = true;
			userEmail_.value = myValue_.email;
			goPassword_.SetActive(true);
		}

		/// <summary>
		/// Checks the email, then (for non-Facebook accounts) the password, a non-empty name, and
		/// each filter word. The first failure shows an error box, clears IsClick_Done and returns
		/// false.
		/// </summary>
		bool CheckItem()
		{
			if(!Constants.CheckEmail(userEmail_.value))
			{
				uMsgBox_Ok.Value _value = new uMsgBox_Ok.Value(Constants.STR.Error, Constants.STR.Invalid_Email, null);
				UIManager.Instance.OpenSubUI(eSubUI.SU_MSGBOX_OK, _value);
				IsClick_Done = false;

				return false;
			}

            if (myValue_.pid.Contains(Constants.facebook))
                return true;

			if(!Constants.CheckPassword(userPassword_.value))
			{
				uMsgBox_Ok.Value _value = new uMsgBox_Ok.Value(Constants.STR.Error, Constants.STR.Invalid_Password, null);
				UIManager.Instance.OpenSubUI(eSubUI.SU_MSGBOX_OK, _value);
				IsClick_Done = false;

				return false;
			}

			if(1 > userName_.value.Length)
			{
				uMsgBox_Ok.Value _value = new uMsgBox_Ok.Value(Constants.STR.Error, Constants.STR.Invalid_Character, null);
				UIManager.Instance.OpenSubUI(eSubUI.SU_MSGBOX_OK, _value);
				IsClick_Done = false;

				return false;
			}

			RV3_FilterLanguage[] filterLanguages = DataManager.GetRV3_FilterLanguages();
			string nickName = userName_.value;
			for(int i=0;i<filterLanguages.Length;++i)
			{
				// Uses a plain substring match, so a listed word anywhere in the name rejects it.
				if(nickName.Contains(filterLanguages[i].FilterLanguage))
				{
					uMsgBox_Ok.Value _value = new uMsgBox_Ok.Value(Constants.STR.Error, Constants.STR.Invalid_Character, null);
					UIManager.Instance.OpenSubUI(eSubUI.SU_MSGBOX_OK, _value);
					IsClick_Done = false;
					return false;
				}
			}

			return true;
		}

		void CreateUser()
		{
            string id;
			// A Facebook account is created with the passed id; any other account uses the typed
			// email as its login id.
			if (myValue_.pid.Contains(Constants.facebook))
                id = myValue_.id_;
			else
                id = userEmail_.value;

			GameManager.Instance.ShowLoading(true);

            NetworkManager.Instance.CreateUser(id, userPassword_.value, myValue_.pid, userName_.value, nationInfo_.MyNation.ToString(), userEmail_.value, delegate
			(NetworkManager.HttpResult _err){
				if(_err == NetworkManager.HttpResult.Success)
				{
					AnalyticsManager.Instance.SendEvent(Constants.Ananlytics.Category_Game, Constants.Ananlytics.Action_Login, Constants.Ananlytics.Label_Ralvanex, Constants.Ananlytics.Value_Count);

					// On success, stores the first-login flag, saves the chosen language, closes
					// all sub UIs and loads the lobby. Loading stays shown and IsClick_Done stays
					// set.
					PlayerPrefs.SetInt("FirstLogin", 1);
					DataManager.SetMyLanguage(languageInfo_.myLanguage_);
					UIManager.Instance.CloseSubUIAll();
					uLoadLobby.Instance.LoadObjects();
				}
				else
				{
					GameManager.Instance.ShowLoading(false);
					UIManager.OpenErrorPopup(_err, null);
                    IsClick_Done = false;
				}
			});
		}		

		void BindUser()
		{
			// Binds with the typed email, password, name and nation; on success, it opens the
			// my-info popup through the sub UI close call.
			NetworkManager.Instance.PlatformBind(Constants.wegoi, 1, userEmail_.value, userPassword_.value, userName_.value, nationInfo_.MyNation.ToString(), delegate 
				(NetworkManager.HttpResult _err, string _errMsg) {

					if(_err == NetworkManager.HttpResult.Success)
					{
						IsClick_Done = false;
						DataManager.SetMyLanguage(languageInfo_.myLanguage_);
						OpenSubUIValue _value = new OpenSubUIValue(eSubUI.SU_POPUP_MYINFO);
						UIManager.Instance.CloseSubUI(2, _value);
					}
					else
					{
						UIManager.OpenErrorPopup(_err, null);
						IsClick_Done = false;
					}
				}
			);
		}
		#endregion
		#region INPUT 
		public void	OnClick_Yes()
		{
			if(IsClick_Done)
				return;
			// Set before validation, so a second press while a request is pending is ignored.
			IsClick_Done = true;
			if(CheckItem())
			{
				if(myValue_.bind_)
					BindUser();
				else
					CreateUser();
			}
		}

		public void	OnClick_No()
		{
			// Cancel is also ignored while a request is pending.
			if(IsClick_Done)
				return;
			OnBtnClose();
		}
		#endregion
	}
}
