/*
 * Opens the ranking popup and, once Top.Ins exists, selects the B, C or D class tab named in the
 * open value.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Revolt3;
using Revolt3.Library;
using Revolt3.UI.Ranking;
using MyData.Data;
using Boomlagoon.JSON;

namespace UISystem
{
	public class uRankingMain : SubUIBase
	{
		public class Value : UIValueBase
		{
			public eTAB_TYPE	type_;

			public Value(eTAB_TYPE _type) 
			{
				type_ = _type;
			}
		}

		public override eSubUI GetUIType () { return eSubUI.SU_POPUP_RANKING; }

		#region COROUTINE
		/// <summary>
		/// Not an iterator: it starts OpenTab and returns the enumerator of base.OnOpen.
		/// </summary>
		public override IEnumerator OnOpen(UIValueBase _value)
		{
			Value	l_value = (Value)_value;

			StartCoroutine(OpenTab(l_value.type_));

			return base.OnOpen (_value);
		}
		#endregion

		public override bool IsHideParentUI() { return true; }

		IEnumerator OpenTab(eTAB_TYPE _type)
		{
			// Polls each frame until the Top instance exists; any tab type other than B, C or D
			// then selects nothing.
			while(Top.Ins == null)
			{
				yield return new WaitForEndOfFrame();
			}

			if(_type == eTAB_TYPE.B_CLASS)
			{
				Top.Ins.OnClick_B_ClassTab();
			}
			else if(_type == eTAB_TYPE.C_CLASS)
			{
				Top.Ins.OnClick_C_ClassTab();
			}
			else if(_type == eTAB_TYPE.D_CLASS)
			{
				Top.Ins.OnClick_D_ClassTab();
			}
		}
	}	
}
