/*
 * Reward list popup for multiplayer leader points. OnEnable sets the three title labels from
 * localized strings. OnOpen starts Set, which writes one RewardLPItem for each reward table row,
 * reusing items already in LPList and cloning the prefab for the rest.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MyData;
using MyData.Data;
using Revolt3;
using Revolt3.UI.Multi;


namespace UISystem
{
	public class uMultiLPRewardMain : SubUIBase
	{
		public UILabel					UILabel_Title_REWARDS;
		public UILabel					UILabel_Title_LEADER_POINT_REWARDS;
		public UILabel					UILabel_Title_Done;

		public UIPanel					Panel_List;
		public Transform				Trans_Parent;
		public GameObject				Prefab;
		public List<RewardLPItem>		LPList = new List<RewardLPItem>();

		public override eSubUI GetUIType() { return eSubUI.SU_POPUP_MULTI_LP_REWARD_LIST; }

		public override IEnumerator	OnOpen(UIValueBase _value)
		{
			// OnOpen returns at once while Set keeps filling rows over later frames.
			StartCoroutine(Set());
			return base.OnOpen(_value);
		}

		//버튼 클릭
		public void OnClick_Back()
		{
			base.OnBtnClose();
		}

		/// <summary>
		/// The titles are refreshed on every enable, and any label left unassigned is skipped.
		/// </summary>
		private void	OnEnable()	{	SetText();	}
		public void		SetText()
		{
			if (UILabel_Title_REWARDS) UILabel_Title_REWARDS.text = GameManager.GetString(Constants.STR.REWARDS);
			if (UILabel_Title_LEADER_POINT_REWARDS) UILabel_Title_LEADER_POINT_REWARDS.text = GameManager.GetString(Constants.STR.LEADER_POINT_REWARDS);
			if (UILabel_Title_Done) UILabel_Title_Done.text = GameManager.GetString(Constants.STR.Done);
		}

		private IEnumerator	Set()
		{
			// Keeps the list panel one depth above the panel that contains this popup.
			Panel_List.depth = GetComponentInParent<UIPanel>().depth + 1;

			RV3_MultiplayLPRewardTable[] Tables = DataManager.GetRV3_MultiplayLPRewardTables();

			for (int i = 0; i < Tables.Length; i++)
			{
				// 리스트 아이템 오브젝트가 있으면 갱신	// 없으면 만들어서 생성 및 갱신
				if (i < LPList.Count)
				{
					LPList[i].Set(Tables[i]);
				}
				else
				{
					GameObject l_go = GameObject.Instantiate(Prefab);
					l_go.SetActive(true);
					l_go.transform.parent = Trans_Parent;
					// New rows go downward 68 units apart, so row 2 sits at y = -136.
					l_go.transform.localPosition = new Vector3(0f, -68f * i, 0f);
					l_go.transform.localScale = Constants.Vec3.One;

					RewardLPItem l_Item = l_go.GetComponent<RewardLPItem>();
					if (l_Item != null)
					{
						l_Item.Set(Tables[i]);
						LPList.Add(l_Item);
					}
					// 리스트 생성 중간에 타입이 바뀔 수 있으니
					yield return new WaitForEndOfFrame();
				}
			}
		}
	}
}
