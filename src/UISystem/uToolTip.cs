/*
 * Shows a random tip string from the tip table, repeating every 10 seconds after PlayToolTip is
 * first called, until the component is destroyed.
 */
using UnityEngine;
using MyData.Data;
using Revolt3;

namespace UISystem
{
	public class uToolTip : MonoBehaviour
	{
		[SerializeField] private UILabel labTooltip_;
		
		void Awake()
		{
			labTooltip_.text = string.Empty;
		}

		void OnDestroy()
		{
			CancelInvoke();
		}

		public void PlayToolTip()
		{
			SetToolTip();
			// Invoke by name schedules this same method again, which makes a repeating loop that
			// CancelInvoke in OnDestroy stops.
			Invoke("PlayToolTip", 10.0f);
		}

		private void SetToolTip()
		{
			int l_stringID;
			var l_tipTables = DataManager.GetRV3_TipTables();	

			// A missing or empty table, or a non-positive string ID, leaves the previous text in
			// place.
			if(null != l_tipTables && l_tipTables.Length > 0)
			{
				int l_tipIndex = Random.Range(0, l_tipTables.Length);

				l_stringID = l_tipTables[l_tipIndex].TipStringID;

				if(l_stringID > 0)
				{
					labTooltip_.text = Revolt3.GameManager.GetString(l_stringID);
				}
			}
		}
	}
}
