/*
 * Shows or hides an exit menu panel: the static Instance points at the most recently awakened
 * component, and the menu starts hidden. Continue hides it again, and Exit calls the game
 * manager's Exit.
 */
using UnityEngine;

namespace UISystem
{
	public class uExitMenu : MonoBehaviour
	{
		[SerializeField] private GameObject objMenu_;

		public static uExitMenu Instance = null;



		public bool activeSelf { get { return objMenu_.activeSelf; } }

#region MonoBehaviour
		void Awake()
		{
			Instance = this;
			SetActive(false);
		}

#endregion

		public void OnClick_Continue()
		{
			SetActive(false);
		}

		public void OnClick_Exit()
		{
			Revolt3.GameManager.Instance.Exit();
		}

		public void SetActive(bool _active)
		{
			objMenu_.SetActive(_active);
		}

		/// <summary>
		/// Flips the menu's current visibility, so repeated cancel presses alternate between
		/// showing and hiding it.
		/// </summary>
		public void Event_CancelBtn()
		{
			objMenu_.SetActive(!objMenu_.activeSelf);
		}
	}
}
