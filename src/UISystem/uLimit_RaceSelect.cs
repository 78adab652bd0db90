/*
 * Group selection popup for limit mode. It fills one RaceSelectItem for each limit group table,
 * reusing existing items and cloning the prefab for the rest, then selects the open group with the
 * most cleared stages.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MyData;
using Revolt3;
using Revolt3.UI.Limit;

namespace UISystem
{
	public class	uLimit_RaceSelect : SubUIBase
	{
		public UIPanel					Panel_List;
		public UIPanel					Panel_Front;
		public Transform				Trans_Parent;
		public GameObject				Prefab;
		public List<RaceSelectItem>		List = new List<RaceSelectItem>();


		public override eSubUI	GetUIType()	{	return eSubUI.SU_POPUP_LIMIT_RACE_SELECT; }

		public override IEnumerator	OnOpen(UIValueBase _value)
		{
			// The coroutine runs on UIManager rather than on this popup, and OnOpen returns
			// without waiting for it.
			UIManager.Instance.StartCoroutine(Set());
			return base.OnOpen(_value);
		}

		public override bool	IsHideParentUI()	{	return true;	}


		private IEnumerator	Set()
		{
			Panel_List.depth = GetComponentInParent<UIPanel>().depth + 1;
			Panel_Front.depth = Panel_List.depth + 1;

			MyData.Data.RV3_LimitGroupTable[] Tables = MyData.Data.DataManager.GetRV3_LimitGroupTables();

			int maxClearCount = 0;
			int selectIndex = 0;
			for (int i = 0; i < Tables.Length; i++)
			{
				if (i < List.Count)
				{
					List[i].Set(Tables[i]);
				}
				else
				{
					GameObject l_go = GameObject.Instantiate(Prefab);
					l_go.SetActive(true);
					l_go.transform.parent = Trans_Parent;
					// New items are laid out left to right, 252 units apart, so index 3 sits at x
					// = 756.
					l_go.transform.localPosition = new Vector3(252f * i, 0f, 0f);
					l_go.transform.localScale = Constants.Vec3.One;

					RaceSelectItem l_Item = l_go.GetComponent<RaceSelectItem>();
					if (l_Item != null)
					{
						l_Item.Set(Tables[i]);
						List.Add(l_Item);
					}

					yield return new WaitForEndOfFrame();
				}

				// The comparison is strictly greater, so on a tie the earlier group stays
				// selected; if no open group has cleared stages, index 0 is selected.
				if (List[i].IsOpen == true &&
					List[i].ClearStageCount > maxClearCount)
				{
					maxClearCount = List[i].ClearStageCount;
					selectIndex = i;
				}

				List[i].SetSelect(false);
			}

			// 최대치 그룹
			List[selectIndex].SetSelect(true);
		}
	}
}
