/*
 * Shows a scrolling leaderboard built from GameManager.Instance.UserData.RankList, taking the tab
 * and period to show from the static Top.Type and Top.SubType. Start launches InitList, which
 * clears old rows, clones seven row objects one frame at a time and sets bInitialized when it
 * finishes. Later refresh requests come through ManualUpdate, which waits in TryRefreshList until
 * that flag is set. RefreshList then copies the selection and restarts MakeList, which reuses or
 * adds rows, hides leftovers and springs the panel toward the player's own row.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UISystem;


namespace Revolt3.UI.Ranking
{
	public class Main : MonoBehaviour
	{
		public UILabel Label_Title_Pos;
		public UILabel Label_Title_Player;
		public UILabel Label_Title_Level;
		public UILabel Label_Title_leaderPoint;
		public UIPanel Panel_List;
		public UIPanel Panel_DownArrow;
		public Transform List_Parent;
		public GameObject ItemPrefab;

		public List<Item> List = new List<Item>();
		public eTAB_TYPE		Type_ = eTAB_TYPE.None;
		public eRANK_TYPE		SubType_ = eRANK_TYPE.Today;

		/// <summary>
		/// Set only at the end of InitList; TryRefreshList polls it so that MakeList never runs
		/// against a half-built list.
		/// </summary>
		bool bInitialized = false;

		private void	Start()
		{
			StartCoroutine(InitList());
			SetTitle();
			// The list panel is drawn one depth above the enclosing panel and the down arrow two
			// above, so the arrow stays on top of the rows.
			int _Depth = GetComponentInParent<UIPanel>().depth;
			if (Panel_List)
			{
				Panel_List.depth = _Depth + 1;
			}
			if (Panel_DownArrow)
			{
				Panel_DownArrow.depth = _Depth + 2;
			}
		}
		
		private void		SetTitle()
		{
			SetTitleLabel(SubType_ == eRANK_TYPE.Season ? eUI_Mode.WGP_SEASON : eUI_Mode.WGP_TODAY);
		}

		private void		RefreshList()
		{
			Type_ = Top.Type;
			SubType_ = Top.SubType;
			SetTitleLabel(SubType_ == eRANK_TYPE.Season ? eUI_Mode.WGP_SEASON : eUI_Mode.WGP_TODAY);
			// Started by name, so StopCoroutine finds a MakeList pass that is still running.
			StopCoroutine("MakeList");
			StartCoroutine("MakeList");
		}

		/// <summary>
		/// Rows are placed by hand at cellHeight * -i, so with a cellHeight of 80 row 3 sits at y =
		/// -240.
		/// </summary>
		private IEnumerator	MakeList()
		{
			UIGrid _uiGrid = List_Parent.GetComponent<UIGrid>();

			Panel_List.depth = GetComponentInParent<UIPanel>().depth + 1;

			// Index of the row flagged IsMe; if several rows are flagged the last one wins, and if
			// none is, it stays 0.
			int l_MySlot = 0;
			for (int i = 0; i < GameManager.Instance.UserData.RankList.Count; i++)
			{
				if (GameManager.Instance.UserData.RankList[i].IsMe == true)
				{
					l_MySlot = i;
				}

				// 리스트 아이템 오브젝트가 있으면 갱신	// 없으면 만들어서 생성 및 갱신
				if (i < List.Count)
				{
					List[i].Set(Type_, SubType_, GameManager.Instance.UserData.RankList[i]);

					List[i].transform.localPosition = new Vector3(0.0f, _uiGrid.cellHeight * -i, 0.0f);
				}
				else
				{
					GameObject l_go = GameObject.Instantiate(ItemPrefab);
					l_go.SetActive(true);
					l_go.transform.parent = List_Parent;
					l_go.transform.localPosition = new Vector3(0.0f, _uiGrid.cellHeight * -i, 0.0f);
					l_go.transform.localScale = Constants.Vec3.One;

					Item l_Item = l_go.GetComponent<Item>();
					if (l_Item != null)
					{
						l_Item.Set(Type_, SubType_, GameManager.Instance.UserData.RankList[i]);
						List.Add(l_Item);
					}
				}

				// 리스트 생성 중간에 타입이 바뀔 수 있으니
				yield return new WaitForEndOfFrame();
			}

			// 사용하지 않는 아이템 숨김
			for (int i = GameManager.Instance.UserData.RankList.Count; i < List.Count; i++)
			{
				List[i].Hide();
			}

			// Scrolls so the player's row has three rows above it, clamped at the top: with
			// cellHeight 80 and slot 10, fY = 80 * 7 = 560, while slots 0 to 3 give 0.
			float fY = _uiGrid.cellHeight * (l_MySlot - 3);
			if (fY < 0) fY = 0;
			SpringPanel.Begin(Panel_List.gameObject, new Vector3(-7f, fY, 0f), 20f);
		}

		// 강제로 업데이트 리스트(강제 갱신 상황이 아니더라도 랭킹표는 갱신을 보장하기 위함)
		public void ManualUpdate(bool bForceUpdate)
		{
			// 랭킹선택에 변경사항이 있을때
			if ((Type_ != Top.Type ||
				SubType_ != Top.SubType) || bForceUpdate)
			{
				// Refreshes only when Top's selection differs from what this list last drew,
				// unless forced; the coroutine puts the work off until initialization has
				// finished.
				StartCoroutine(TryRefreshList());
			}
		}
		private void SetTitleLabel(eUI_Mode mode)
		{
			if (mode == eUI_Mode.WGP_SEASON)
			{
				transform.FindChild("Sprite_BG/group_today").gameObject.SetActive(false);
				transform.FindChild("Sprite_BG/group_season").gameObject.SetActive(true);
			}
			else if (mode == eUI_Mode.WGP_TODAY)
			{
				transform.FindChild("Sprite_BG/group_today").gameObject.SetActive(true);
				transform.FindChild("Sprite_BG/group_season").gameObject.SetActive(false);
			}
		}

		private IEnumerator	InitList()
		{
			// The template is moved far off-screen before it is cloned and is deactivated after
			// the loop, which keeps it out of view among the rows.
			ItemPrefab.transform.localPosition = Vector3.up * 10000.0f;

			// 리스트 비우기
			List<GameObject> goRemove = new List<GameObject>();
			foreach (var listItem in List)
			{
				goRemove.Add(listItem.gameObject);
			}
			List.Clear();
			foreach (var go in goRemove)
			{
				GameObject.DestroyImmediate(go);
			}
			yield return null;	// GetComponent<UIGrid>().cellHeight에서 개체 참조 유지오류로 한프레임 대기

			// 정해진 최대갯수만큼 생성하여 리스트 칸 채우기
			for (int i = 0; i < 7; i++)
			{
				GameObject l_go = GameObject.Instantiate(ItemPrefab);
				l_go.SetActive(true);
				l_go.name = string.Format("Slot0{0}", i + 1);
				l_go.transform.parent = List_Parent;
				l_go.transform.localPosition = Vector3.zero;
				l_go.transform.localScale = Constants.Vec3.One;

				Item l_Item = l_go.GetComponent<Item>();
				if (l_Item != null)
				{
					// Slots beyond the current rank count are created but left unset until
					// MakeList fills them.
					if (i < GameManager.Instance.UserData.RankList.Count)
					{
						l_Item.Set(Type_, SubType_, GameManager.Instance.UserData.RankList[i]);
					}
					List.Add(l_Item);
				}

				yield return null;	// 앱이 무거워 지는 것 방지(참조 오류 방지)
			}

			ItemPrefab.SetActive(false);

			// Every clone was placed at zero, so the grid's Reposition is what lays them out.
			List_Parent.GetComponent<UIGrid>().Reposition();
			bInitialized = true;
		}

		private IEnumerator	TryRefreshList()
		{
			while (!bInitialized)
			{
				// Polls every 0.1 seconds, so a refresh requested before InitList finishes is
				// delayed rather than dropped.
				yield return new WaitForSeconds(0.1f);
			}

			RefreshList();
		}
    }
}
