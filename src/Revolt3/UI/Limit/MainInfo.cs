/*
 * Draws the retry-count icons for a limit stage: the player's VIP level sets how many icons show,
 * and the count passed in sets how many of those are lit. Icons past the VIP limit are hidden.
 */
using UnityEngine;

using MyData;
using Data = MyData.Data;

namespace Revolt3.UI.Limit
{
	public class MainInfo : MonoBehaviour
	{
		[SerializeField]
		UISprite[] goCountIcons = new UISprite[3];

		
		public void Set(Data.RV3_CampaignModeTable _Table, int _Count)
		{
			Data.RV3_VIPTable vipInfo			= Data.DataManager.GetRV3_VIPTable(GameManager.Instance.UserData.Vip_level);

			
			for(int n = 0 ; n < goCountIcons.Length ; ++n)
			{
				// For example, with three icons, a VIP retry count of 2 and _Count 1, icon 0 is
				// white, icon 1 is gray and icon 2 is hidden.
				if(n < vipInfo.VIPLimitRetryCount)
				{
					goCountIcons[n].gameObject.SetActive(true);
					if(n < _Count)
					{
						goCountIcons[n].color	= Constants.Col.White;
					}
					else
					{
						goCountIcons[n].color	= Constants.Col.Gray;
					}
				}
				else
				{
					goCountIcons[n].gameObject.SetActive(false);
				}
			}
		}
	}
}
