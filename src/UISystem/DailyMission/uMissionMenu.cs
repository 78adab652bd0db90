/*
 * Fills a tab's mission list with the entries of MissionInfo.List whose type matches the
 * subclass's Type, reusing earlier rows, adding rows from the prefab only when more are needed,
 * hiding the leftovers and then laying out the grid.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UISystem.DailyMission
{
	/// <summary>
	/// A tab's mission list: one row per mission of the tab's type, reusing the rows made before.
	/// </summary>
	public abstract class uMissionMenu : MonoBehaviour
	{
		[SerializeField] private UIGrid		grid_;
		[SerializeField] private GameObject	objPrefab_;

		/// <summary>
		/// The row pool only grows; rows are hidden, never destroyed.
		/// </summary>
		private List<uMissionItem> items_ = new List<uMissionItem>();

		protected abstract MissionInfo.eTYPE Type { get; }

		public void Set()
		{
			int index = 0;
			foreach (MissionInfo info in MissionInfo.List)
			{
				if (info.type != Type)
					continue;

				// For example, three existing rows and a fourth matching mission make one new row.
				if (index >= items_.Count)
				{
					Transform trans = Instantiate(objPrefab_).transform;
					trans.parent = grid_.transform;
					trans.localScale = Values.vector3One_;
					items_.Add(trans.GetComponent<uMissionItem>());
				}
				items_[index].gameObject.SetActive(true);
				items_[index].Set(info);
				index++;
			}
			// Rows past the last match stay hidden until a later Set needs them.
			for (int i = index; i < items_.Count; i++)
			{
				items_[i].gameObject.SetActive(false);
			}
			grid_.Reposition();
		}
	}
}
