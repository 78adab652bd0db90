/*
 * Fills one reward slot from either an LP reward row or a rank reward row, using the reward type's
 * icon and a formatted amount.
 */
using UnityEngine;

using Data = MyData.Data;

namespace Revolt3.UI.Multi
{
	public class uMainRewardItem : MonoBehaviour
	{		
		public UILabel Label_LP;
		public UILabel Label_BP;
		public UISprite Sprite_BP;
		public uWidgetWithLabel Widget_LP;
		public uWidgetWithLabel Widget_BP;
		
		
		/// <summary>
		/// The LP version fills both the threshold side and the reward side, then calls Set on both
		/// widgets after their labels change.
		/// </summary>
		public void SetInfo(Data.RV3_MultiplayLPRewardTable _Table)
		{
			Label_LP.text			= _Table.LPValue.ToString("###,##0");
			Label_BP.text			= _Table.LPRewardValue.ToString("###,##0");
			Sprite_BP.spriteName	= Constants.GetRewardTypeIcon(_Table.LPRewardType);
			Widget_LP.Set();
			Widget_BP.Set();
		}
		
		/// <summary>
		/// Rank rows have no LP threshold, so only the reward side and its widget are updated.
		/// </summary>
		public void SetInfo(Data.RV3_MultiplayRankRewardTable _Table)
		{
			Label_BP.text			= _Table.RankRewardValue.ToString("###,##0");
			Sprite_BP.spriteName	= Constants.GetRewardTypeIcon(_Table.RankRewardType);
			Widget_BP.Set();
		}
	}
}
