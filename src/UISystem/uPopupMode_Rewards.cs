/*
 * Shows a GP rewards list. OnOpen shows one of two header titles depending on whether the race day
 * type is Daily, then starts the Set coroutine. Set picks the reward table rows that match both
 * the current GP car rank and the day type. It fills existing uRewardItem rows first, then creates
 * new ones from the prefab, one per frame, stacked 68 units apart. OnEnable fills the static label
 * texts.
 */
using UnityEngine;
using UISystem;
using System.Collections;
using System.Collections.Generic;
using MyData.Data;
using UISystem.Mode;
using Revolt3;
using Revolt3.Mode;

namespace UISystem
{
	public class uPopupMode_Rewards : SubUIBase {
		
		[SerializeField]
		private UILabel labTitleRewards_;
		[SerializeField]
		private UILabel labTitle_RaceEnds_;
		[SerializeField]
		private UILabel labTitle_DailyPos_;
		[SerializeField]
		private UILabel labDone_;
		[SerializeField]
		private UIPanel panelScroll_;
		[SerializeField]
		private Transform traParent_;
		[SerializeField]
		private GameObject prefab_;

		/// <summary>
		/// Rows created on earlier opens are kept here and refilled by index in later runs of Set.
		/// </summary>
		public List<uRewardItem> items_ = new List<uRewardItem>();

		public class Value : UIValueBase {
			public eGPType mode_;
			public eRaceDayType type_;

			public Value(eRaceDayType _type, eGPType _mode) {
				this.type_ = _type;
				this.mode_ = _mode;
			}
		}
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public uPopupMode_Rewards()
		{
		}

		/// <summary>
		/// UIタイプ取得
		/// </summary>
		public override eSubUI GetUIType()
		{
			return eSubUI.SU_POPUP_MODE_REWARDS;
		}

		/// <summary>
		/// Openアニメーション終了時
		/// </summary>
		public override IEnumerator OnOpen(UIValueBase _value)
		{
			Value _param = (Value)_value;
			if (_param.type_ == eRaceDayType.Daily)
			{
				labTitle_RaceEnds_.cachedGameObject.SetActive(false);
				labTitle_DailyPos_.cachedGameObject.SetActive(true);
			}
			else
			{
				labTitle_RaceEnds_.cachedGameObject.SetActive(true);
				labTitle_DailyPos_.cachedGameObject.SetActive(false);
			}

			// The coroutine keeps running after OnOpen returns, so new rows appear over several
			// frames.
			StartCoroutine(Set(_param.type_, _param.mode_));
			
			return base.OnOpen(_value);
		}

		void OnEnable()
		{
			labTitleRewards_.text = GameManager.GetString(Constants.STR.REWARDS);
			labTitle_RaceEnds_.text = GameManager.GetString(Constants.STR.RACE_ENDS_LEADERBOARDR_EWARDS);
			labTitle_DailyPos_.text = GameManager.GetString(Constants.STR.Daily_Pos_Comma_Rewards);
			labDone_.text = GameManager.GetString(Constants.STR.Done);
		}

		IEnumerator Set(eRaceDayType _type, eGPType _mode)
		{
			// Puts the scroll panel one depth above the parent panel so it draws on top of it.
			panelScroll_.depth = GetComponentInParent<UIPanel>().depth + 1;
			RV3_WGPRewardTable[] _wgpReward = DataManager.GetRV3_WGPRewardTables();
			// Counts the matching rows. It serves both as the index into items_ and as the slot
			// for vertical placement.
			int _itemIndex = 0;
			for (int i = 0; i < _wgpReward.Length; i++)
			{
				if (_wgpReward[i].RankType == GPMgr.Instance.curGpxCarRank && _wgpReward[i].RaceDayType == _type)
				{
					if (_itemIndex < items_.Count)
					{
						// A reused row keeps the position it got when it was created.
						items_[_itemIndex++].Set(_wgpReward[i]);
					}
					else 
					{
						
						GameObject _objItem = GameObject.Instantiate(prefab_);
						_objItem.SetActive(true);
						_objItem.transform.parent = traParent_;
						// y is -68 times the slot, so the third matching row (slot 2) sits at
						// -136. The post-increment moves the slot on for the next row.
						_objItem.transform.localPosition = new Vector3(0, -(68 * _itemIndex++), 0);
						_objItem.transform.localScale = Constants.Vec3.One;
						uRewardItem l_Item = _objItem.GetComponent<uRewardItem>();
						// Without a uRewardItem component the object stays in the scene but is not
						// pooled. The slot has already advanced, so the next row is placed one
						// step lower.
						if (l_Item != null)
						{
							l_Item.Set(_wgpReward[i]);
							items_.Add(l_Item);
						}
						// Only a newly created row waits for the end of the frame. Reused rows are
						// filled without yielding.
						yield return new WaitForEndOfFrame();
					}
				}
			}
		}

	}
}
