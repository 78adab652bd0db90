/*
 * Shows one row of the season rank reward list. Ranks 1 to 3 show as a single number with a
 * localized ordinal suffix, and any other start rank shows as a range. The reward amount and a
 * "within the top N" line come from the same table row.
 */
using UnityEngine;

using MyData;
using Data = MyData.Data;

namespace Revolt3.UI.Multi
{	
	public class RewardSeasonItem : MonoBehaviour
	{
		public UILabel Label_Title_TOP;
		public UILabel Label_Rank;
		public UILabel Label_Rank_String;
		public UILabel Label_BP;
		public UILabel Label_Desc;
		
		
		void Start()
		{
			SetText();
		}
		
		void SetText()
		{
			if(Label_Title_TOP)
			{
				Label_Title_TOP.text		= GameManager.GetString(Constants.STR.TOP);
			}
		}
		
		public void Set(Data.RV3_MultiplayRankRewardTable _Table)
		{			
			// Only RankStart picks the case, so a row starting at 1 shows just "1" even if its
			// RankEnd is larger.
			switch(_Table.RankStart)
			{
			case 1:{
				Label_Rank.text				= "1";
				Label_Rank_String.text		= GameManager.GetString(Constants.STR.ST);
				}break;
			case 2:{
				Label_Rank.text				= "2";
				Label_Rank_String.text		= GameManager.GetString(Constants.STR.ND);
				}break;
			case 3:{
				Label_Rank.text				= "3";
				Label_Rank_String.text		= GameManager.GetString(Constants.STR.RD);
				}break;
			default:{
				// For example, RankStart 4 and RankEnd 10 give "4 ~ 10" with an empty suffix.
				Label_Rank.text				= Values.MakeString(_Table.RankStart.ToString("###,##0"), " ~ ", _Table.RankEnd.ToString("###,##0"));
				Label_Rank_String.text		= string.Empty;
				}break;
			}
			
			if(Label_BP)
			{
				Label_BP.text				= _Table.RankRewardValue.ToString("###,##0");
			}
			
			if(Label_Desc)
			{
				// The description always uses RankEnd, so for ranks 4 to 10 it refers to the top
				// 10.
				Label_Desc.text				= string.Format(GameManager.GetString(Constants.STR.Qualify_within_the_top), _Table.RankEnd.ToString("###,##0"));
			}
		}
	}
}
