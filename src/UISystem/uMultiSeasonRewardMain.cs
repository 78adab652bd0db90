/*
 * Popup that lists the multiplayer rank reward tables, with one RewardSeasonItem row per table
 * entry. OnOpen fills the rows before the base class opens the popup. OnEnable sets the localized
 * titles each time the object becomes active. Rows made on earlier opens stay in SeasonList and
 * are refilled, so only rows beyond its count are instantiated.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MyData.Data;
using Revolt3;
using Revolt3.UI.Multi;


namespace UISystem
{
	/// <summary>
	/// Season rank reward list popup: one row per rank reward tier, stacked 68 units apart, as
	/// the leader-point list does.
	/// </summary>
	public class uMultiSeasonRewardMain : SubUIBase
	{
		public UILabel					UILabel_Title_REWARDS;
		public UILabel					UILabel_Title_RACE_ENDS_LEADERBOARD_REWARDS;
		public UILabel					UILabel_Title_Done;

		public UIPanel					Panel_List;
		public Transform				Trans_Parent;
		public GameObject				Prefab;
		public List<RewardSeasonItem>	SeasonList = new List<RewardSeasonItem>();

		public override eSubUI GetUIType() { return eSubUI.SU_POPUP_MULTI_SEASON_REWARD_LIST; }

		public override IEnumerator	OnOpen(UIValueBase _value)
		{
			Set();
			return base.OnOpen(_value);
		}

		public void OnClick_Back()
		{
			base.OnBtnClose();
		}

		private void	OnEnable()	{	SetText();	}
		public void		SetText()
		{
			if (UILabel_Title_REWARDS) UILabel_Title_REWARDS.text = GameManager.GetString(Constants.STR.REWARDS);
			if (UILabel_Title_RACE_ENDS_LEADERBOARD_REWARDS) UILabel_Title_RACE_ENDS_LEADERBOARD_REWARDS.text = GameManager.GetString(Constants.STR.RACE_ENDS_LEADERBOARDR_EWARDS);
			if (UILabel_Title_Done) UILabel_Title_Done.text = GameManager.GetString(Constants.STR.Done);
		}

		private void	Set()
		{
			// Puts the list panel one depth above the nearest panel on this object or its parents,
			// so the rows are layered over it.
			Panel_List.depth = GetComponentInParent<UIPanel>().depth + 1;

			RV3_MultiplayRankRewardTable[] Tables = DataManager.GetRV3_MultiplayRankRewardTables();

			for (int i = 0; i < Tables.Length; i++)
			{
				if (i < SeasonList.Count)
				{
					SeasonList[i].Set(Tables[i]);
				}
				else
				{
					GameObject l_go = GameObject.Instantiate(Prefab);
					l_go.SetActive(true);
					l_go.transform.parent = Trans_Parent;
					// New rows are placed by their index: row 0 sits at y 0 and row 2 at y -136.
					l_go.transform.localPosition = new Vector3(0f, -68f * i, 0f);
					l_go.transform.localScale = Constants.Vec3.One;

					RewardSeasonItem l_Item = l_go.GetComponent<RewardSeasonItem>();
					l_Item.Set(Tables[i]);
					SeasonList.Add(l_Item);
				}
			}
		}
	}
}
