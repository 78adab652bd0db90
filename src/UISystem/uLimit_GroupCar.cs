/*
 * Popup listing the cars allowed in one limit-mode group; it takes the group row from its Value
 * and writes one car into each slot.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MyData;
using MyData.Data;
using Revolt3.UI.Limit;

namespace UISystem
{
	public class	uLimit_GroupCar : SubUIBase
	{
		public class	Value : UIValueBase
		{
			public RV3_LimitGroupTable					Table_;

			public Value(RV3_LimitGroupTable _Table)
			{
				Table_ = _Table;
			}
		}

		[SerializeField] UILabel					Lable_Title;

		[SerializeField] GameObject				go4Parent;
		[SerializeField] GameObject				go6Parent;

		[SerializeField] List<GroupCarItem>		List4 = new List<GroupCarItem>();
		[SerializeField] List<GroupCarItem>		List6 = new List<GroupCarItem>();
		private Value							Value_;

		public override eSubUI	GetUIType()	{	return eSubUI.SU_POPUP_LIMIT_GROUP_CAR; }

		public override IEnumerator	OnOpen(UIValueBase _value)
		{
			Value_ = (Value)_value;
			RV3_LimitGroupTable Tbl = Value_.Table_;
			// The title comes from the group's string key.
			Lable_Title.text = Revolt3.GameManager.GetString(Tbl.GroupString);

			// An EnterCar5 of -1 marks a four-car group, which uses the four-slot layout; any
			// other value uses the six-slot layout and reads all six entries, so List4 needs four
			// items and List6 needs six.
			if (Tbl.EnterCar5 == -1)
			{
				go4Parent.SetActive(true);
				go6Parent.SetActive(false);

				List4[0].Set(Tbl.EnterCar1);
				List4[1].Set(Tbl.EnterCar2);
				List4[2].Set(Tbl.EnterCar3);
				List4[3].Set(Tbl.EnterCar4);
			}
			else
			{
				go4Parent.SetActive(false);
				go6Parent.SetActive(true);

				List6[0].Set(Tbl.EnterCar1);
				List6[1].Set(Tbl.EnterCar2);
				List6[2].Set(Tbl.EnterCar3);
				List6[3].Set(Tbl.EnterCar4);
				List6[4].Set(Tbl.EnterCar5);
				List6[5].Set(Tbl.EnterCar6);	
			}

			return base.OnOpen(_value);
		}

		public override bool	IsHideParentUI()	{	return false;	}
	}
}
