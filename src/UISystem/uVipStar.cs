/*
 * Tints every star sprite in the array with one of three fixed colors, chosen by VIP type.
 */
using UnityEngine;

namespace UISystem
{
	public class uVipStar : MonoBehaviour 
	{
		public void SetGold()
		{
			for(int i = 0;i < star_.Length; i++)
			{
				star_[i].color = gold_;
			}
		}
		public void SetSilver()
		{
			for(int i = 0;i < star_.Length; i++)
			{	
				star_[i].color = silver_;
			}
		}
		public void SetBronze()
		{
			for(int i = 0;i < star_.Length; i++)
			{
				star_[i].color = bronze_;	
			}
		}
		public void Set(MyData.Data.eVipType _type)
		{
			if(_type == MyData.Data.eVipType.Gold)
			{
				SetGold();
			}
			else if(_type == MyData.Data.eVipType.Silver)
			{
				SetSilver();
			}
			else
			{
				// Any type other than Gold or Silver falls through to bronze.
				SetBronze();
			}
		}
		public void SetActive(bool _active)
		{
			this.gameObject.SetActive(_active);
		}
		/// <summary>
		/// Assigned in the inspector, and an empty array makes every tint call do nothing.
		/// </summary>
		[SerializeField] private UISprite[] star_;
		private Color gold_ = new Color32(252, 183, 76, 255);
		private Color silver_ = new Color32(214, 214, 214, 255);
		private Color bronze_ = new Color32(255, 139, 90, 255);		
	}
}
