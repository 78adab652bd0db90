/*
 * Popup that sends the text in its name label to the network manager as a new nickname and then
 * closes.
 */
using UnityEngine;
using System.Collections;

using Revolt3;
using MyData.Data;

namespace UISystem
{
    public class uPopupNameSetting : SubUIBase
    {
		#region UNITY_INSPECTOR
		[SerializeField]
		UILabel							labNameBox_						= null;
		[SerializeField]
		GameObject						objSaveBtn_						= null;
		[SerializeField]
		GameObject						objCancleBtn_					= null;
		#endregion
		public uPopupNameSetting() {}

		public override eSubUI GetUIType()
		{
			return eSubUI.SU_POPUP_NAMESETTING;
		}

		override public IEnumerator OnOpen(UIValueBase _value)
		{
			SetButton();

			return base.OnOpen(_value);
		}

		public void SetButton()
		{
			// An empty label shows only the cancel button; any text shows only the save button, so
			// a blank name cannot be sent from here.
			if(labNameBox_.text.Length > 0)
			{
				objSaveBtn_.SetActive(true);
				objCancleBtn_.SetActive(false);
			}
			else
			{
				objSaveBtn_.SetActive(false);
				objCancleBtn_.SetActive(true);
			}
		}

		#region INPUT 
		public void	OnClick_Save()
		{
			NetworkManager.Instance.NickChange(labNameBox_.text);
			OnBtnClose();
		}
		#endregion
	}

}
