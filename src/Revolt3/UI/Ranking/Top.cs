/*
 * Holds the ranking screen's car-class tab and period sub-tab selection and publishes it through
 * the static Ins, Type and SubType, which fall back to None and Today when no instance exists. Tab
 * clicks pass through OnClick_Tab or OnClick_RankingTab, which ignore the tab already selected,
 * and then send a request through NetworkManager. Only a successful reply in ReceiveRankingList
 * commits the new selection. It then tells the Main list to update, recolors both tab rows, and
 * sets the leaderboard title and the car rank selector. A failed reply opens an error popup and
 * leaves the selection unchanged.
 */
using UnityEngine;
using UISystem;

namespace Revolt3.UI.Ranking
{
    public class Top : MonoBehaviour
    {
		[System.Serializable]
		public class TabBtn
		{
			public UISprite BG;
			public UILabel	Title;
			public UISprite	Icon;

			/// <summary>
			/// The pressed state uses the OnPess colors and the released state the OnRelease
			/// colors; the icon shares the title's color, and unassigned parts are skipped.
			/// </summary>
			public void	OnPess(bool _IsPess)
			{
				if (_IsPess) {
					if (BG != null) BG.color = Constants.Col.OnPessBG;
					if (Title != null) Title.color = Constants.Col.OnPessTitle;
					if (Icon != null) Icon.color = Constants.Col.OnPessTitle;
				}
				else {
					if (BG != null) BG.color = Constants.Col.OnReleaseBG; 
					if (Title != null) Title.color = Constants.Col.OnReleaseTitle;
					if (Icon != null) Icon.color = Constants.Col.OnReleaseTitle;
				}
			}

			public void	SetActive(bool _IsVisible)
			{
				if (BG != null) BG.gameObject.SetActive(_IsVisible);
			}
		}

		public static Top	Ins = null;

		[SerializeField] UILabel					Label_LearderboardTitle;
		[SerializeField] Main						rankListMain;
		[SerializeField] uSelectCarRank				rankSelectBtn;
		/// <summary>
		/// Indexed by enum value minus one, so the tab whose enum value is 1 is Tab[0]; the
		/// highlight loops in ReceiveRankingList rely on this.
		/// </summary>
		[SerializeField] TabBtn[]					Tab = new TabBtn[3];
		[SerializeField] TabBtn[]					SubTab = new TabBtn[3];

		public eTAB_TYPE		Type_ = eTAB_TYPE.None;
		public eRANK_TYPE		SubType_ = eRANK_TYPE.Today;

		public static eTAB_TYPE		Type
		{
			get
			{
				if (Ins == null) return eTAB_TYPE.None;
				return Ins.Type_;
			}
		}
		public static eRANK_TYPE		SubType
		{
			get
			{
				if (Ins == null) return eRANK_TYPE.Today;
				return Ins.SubType_;
			}
		}
		private void OnDestory()
		{
			Ins = null;
		}

		// ===========================
		//           Message
		// ===========================

		private void Start()
		{
			Ins = this;
			// The period always starts at Today when the screen starts, whatever value was
			// serialized.
			Ins.SubType_ = eRANK_TYPE.Today;
		}

		// ===========================
		//           Tab
		// ===========================

		private void	OnClick_Tab(int _Index)
		{
			// 선택중인 탭은 무시
			if ((int)Type_ == _Index) return;

			SendRankingList((eTAB_TYPE)_Index, SubType_);
		}

		public void	ReceiveRankingList(NetworkManager.HttpResult _err, int _Index, int _SubIndex, bool bForceUpdate)
		{
			if (_err == NetworkManager.HttpResult.Success)
			{
				Type_ = (eTAB_TYPE)_Index;
				SubType_ = (eRANK_TYPE)_SubIndex;

				// Main compares its own copy of the selection with Top.Type and Top.SubType, so
				// those are updated first, just above.
				if (rankListMain != null)
				{
					rankListMain.ManualUpdate(bForceUpdate);
				}

				for (int i = 0; i < Tab.Length; i++)
				{
					// Every tab that does not match Type_ - 1 is released, so at most one tab
					// stays pressed.
					if (i == (int)Type_ - 1)
					{
						Tab[i].OnPess(true);
					}
					else
					{
						Tab[i].OnPess(false);
					}
				}

				for (int i = 0; i < SubTab.Length; i++)
				{
					if (i == (int)SubType_ - 1)
					{
						SubTab[i].OnPess(true);
					}
					else
					{
						SubTab[i].OnPess(false);
					}
				}

				// The title label is left as it is for the Multi tab.
				if (Type_ != eTAB_TYPE.Multi)
				{
					if (SubType_ == eRANK_TYPE.Today)
					{
						if (Label_LearderboardTitle != null)
						{
							Label_LearderboardTitle.text = Constants.STR.TODAY_RANKING;
						}
					}
					else if (SubType_ == eRANK_TYPE.Season)
					{
						if (Label_LearderboardTitle != null)
						{
							Label_LearderboardTitle.text = Constants.STR.SEASON_RANKING;
						}
					}
					else
					{
						if (Label_LearderboardTitle != null)
						{
							Label_LearderboardTitle.text = Constants.STR.TOP_100_RANKING;
						}
					}
				}

				if (rankSelectBtn != null)
				{
					// Any other tab type leaves the selector label unchanged.
					switch (Type_)
					{
					case eTAB_TYPE.B_CLASS:
						rankSelectBtn.SetSelectedLabel(MyData.Data.eCarRankType.B);
						break;
					case eTAB_TYPE.C_CLASS:
						rankSelectBtn.SetSelectedLabel(MyData.Data.eCarRankType.C);
						break;
					case eTAB_TYPE.D_CLASS:
						rankSelectBtn.SetSelectedLabel(MyData.Data.eCarRankType.D);
						break;
					}
				}
			}
			else
			{
				UISystem.UIManager.OpenErrorPopup(_err);
			}
		}

		private void		SendRankingList(eTAB_TYPE _carKind, eRANK_TYPE _RankingType)
		{
			bool bForceUpdate = false;

			// Choosing Top does not send Top itself: the request keeps the current period and sets
			// the force flag, so Main rebuilds its list even when its selection looks unchanged.
			if (_RankingType == eRANK_TYPE.Top)
			{
				_RankingType = SubType_;
				bForceUpdate = true;
			}

			// 우선순위에 따른 갱신 Get
			NetworkManager.Instance.SendRankingList(_carKind, _RankingType, bForceUpdate, ReceiveRankingList);
		}

		public void		OnClick_B_ClassTab()
		{
			OnClick_Tab((int)eTAB_TYPE.B_CLASS);
		}

		public void		OnClick_C_ClassTab()
		{
			OnClick_Tab((int)eTAB_TYPE.C_CLASS);
		}

		public void		OnClick_D_ClassTab()
		{
			OnClick_Tab((int)eTAB_TYPE.D_CLASS);
		}

		// ===========================
		//           Sub Tab
		// ===========================

		public void		OnClick_TodayRakingTab()
		{
			OnClick_RankingTab((int)eRANK_TYPE.Today);
		}

		public void		OnClick_SeasonRakingTab()
		{
			OnClick_RankingTab((int)eRANK_TYPE.Season);
		}

		public void		OnClick_TopRakingTab()
		{
			OnClick_RankingTab((int)eRANK_TYPE.Top);
		}

		private void		OnClick_RankingTab(int _Index)
		{
			// 선택중인 탭은 무시
			if ((int)SubType_ == _Index) return;

			SendRankingList(Type_, (eRANK_TYPE)_Index);
		}
    }
}
