using UnityEngine;

namespace UISystem
{
	/// <summary>
	/// The waiting overlay shown while the game waits on the server or a load; it starts hidden.
	/// </summary>
	public class uWating : MonoBehaviour
	{
		[SerializeField] private GameObject objWating_;

		public static uWating Instance = null;

		public bool activeSelf { get { return objWating_.activeSelf; } }

		void Awake()
		{
			Instance = this;
			SetActive(false);
		}

		public void SetActive(bool _active)
		{
			objWating_.SetActive(_active);
		}
	}
}
