/*
 * Shows one matchmaking slot, either as a joined player's picture, flag and name or as a status
 * text, by switching between the uUserName view and the description label.
 */
using UnityEngine;

namespace Revolt3.UI.Multi
{
			public class uMatchingPlayer : MonoBehaviour
			{
						public uUserName		Info;
						public UILabel			Label_Desc;


						/// <summary>
						/// Same as Waiting except for the status string shown.
						/// </summary>
						public void Unavailable()
						{
									 if(Info)
									 {
												Info.Hide();
									 }

									 // 表示名.
									 if(Label_Desc)
									 {
												Label_Desc.gameObject.SetActive(true);
												Label_Desc.text = GameManager.GetString(Constants.STR.UNAVAILBLE);
									 }

						}


						public void Waiting()
						{
									 if(Info)
									 {
												Info.Hide();
									 }

									 // 表示名.
									 if(Label_Desc)
									 {
												Label_Desc.gameObject.SetActive(true);
												Label_Desc.text = GameManager.GetString(Constants.STR.WAITING);
									 }
						}

						/// <summary>
						/// Hides the status label so that only the player's picture, flag and name
						/// are shown.
						/// </summary>
						public void Set(string pic_url, string _NationFlag, string _Name)
						{
									 // 表示名.
									 if(Label_Desc)
									 {
												Label_Desc.gameObject.SetActive(false);
									 }

									 if (Info)
									 {
												Info.Set(pic_url, _NationFlag, _Name, false);
									 }

						}

			}

}
