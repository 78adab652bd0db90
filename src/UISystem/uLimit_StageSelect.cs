/*
 * Stage list popup for one limit group; it shows the cleared count against
 * Constants.Limit.MaxStageCount and fills that many uStageItem slots.
 */
using UnityEngine;
using System.Collections.Generic;
using MyData;
using MyData.Data;
using Revolt3;
using UISystem.LimitStageSelect;

namespace UISystem
{
	public class	uLimit_StageSelect : SubUIBase
	{
		public class	Value : UIValueBase
		{
			public RV3_LimitGroupTable					Table_;
			public int									ClearCount_;

			public Value(RV3_LimitGroupTable _Table, int _ClearCount)
			{
				Table_ = _Table;
				ClearCount_ = _ClearCount;
			}
		}

		[SerializeField] UILabel					Label_ChapterName;
		[SerializeField] UILabel					Label_ClearCount;
		[SerializeField] List<uStageItem>			List = new List<uStageItem>();

		private Value								Value_;

		public override eSubUI	GetUIType()	{	return eSubUI.SU_POPUP_LIMIT_STAGE_SELECT; }

		public override System.Collections.IEnumerator	OnOpen(UIValueBase _value)
		{
			// The cast needs the caller to open this popup with a uLimit_StageSelect.Value.
			Value_ = (Value)_value;

			// 제목
			Label_ChapterName.text = GameManager.GetString(Value_.Table_.GroupString);

			// 클리어 갯수
			Label_ClearCount.text = Value_.ClearCount_.ToString("0") + " / " + Constants.Limit.MaxStageCount.ToString("0");

			// 일곱개 칸 채우기
			for (int i = 0; i < Constants.Limit.MaxStageCount; i++)
			{
				// Stage IDs run on from the group's StartID, so slot i gets StartID + i, and List
				// must hold at least MaxStageCount items.
				List[i].Set(Value_.Table_, i, Value_.Table_.StartID + i);
			}
			return base.OnOpen(_value);
		}

		public override bool	IsHideParentUI()	{	return true;	}
	}
}
