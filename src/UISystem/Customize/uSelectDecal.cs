/*
 * One row in a decal selection list. Set takes a decal slot index and a callback. It shows
 * "Applied" when the selected car's decalSlot equals that index. If decalBuyInfo holds 0 for the
 * index and the decal table lists a positive cost, it shows the price with a gem or coin icon and
 * clears owned_. In every other case it shows "Owned". SetSelect swaps the normal and selected bar
 * objects, and a click hands the index back through the callback.
 */
using UnityEngine;

namespace UISystem.Customize
{	
	public class uSelectDecal: MonoBehaviour 
	{
		public void Set(int _index, DelegateInt _selectCallback)
		{
			index_ = _index;
			// owned_ starts true and is cleared only in the unbought, positive-cost branch, so an
			// applied decal also counts as owned.
			owned_ = true;
			selectCallback_ = _selectCallback;
			if(Revolt3.GameManager.Instance.UserData.SelectedCarTableData.decalSlot == index_)
			{
				SetApplied();
			}
			else if(Revolt3.GameManager.Instance.UserData.SelectedCarTableData.decalBuyInfo[index_] == 0)
			{
				// A zero in decalBuyInfo marks the slot as not bought, yet a decal whose CostValue
				// is 0 or less is still shown as owned.
				MyData.Data.RV3_CarDecalTable table = uSetCustomize.Instance.GetDecalTable(index_);
				if(table.CostValue > 0)
				{
					owned_ = false;
					SetPrice(table.CostType, table.CostValue);
				}
				else
				{
					SetOwned();
				}
			}
			else
			{
				SetOwned();
			}
			// The label number is one-based and zero-padded: index 0 gives "BODY DECAL 01", and
			// index 11 gives "BODY DECAL 12".
			labDecal_.text = string.Format("BODY DECAL {0}", (_index + 1).ToString("00"));
		}
		private void SetPrice(MyData.Data.eCostType _costType, int _price)
		{
			if(_costType == MyData.Data.eCostType.Gem)
			{
				iconCostType_.spriteName = "icon_Dia";
				wwlPrice_.labLabel_.color = Values.assetGemColor_;
			}
			else
			{
				iconCostType_.spriteName = "icon_coins";
				wwlPrice_.labLabel_.color = Values.assetCoinColor_;
			}
			wwlPrice_.gameObject.SetActive(true);
			// The "#,0" format groups thousands and drops decimals, so 12500 shows as 12,500, with
			// the separator taken from the current culture.
			wwlPrice_.text_ = _price.ToString("#,0");
			labMsg_.cachedGameObject.SetActive(false);
		}
		private void SetApplied()
		{
			wwlPrice_.gameObject.SetActive(false);
			labMsg_.cachedGameObject.SetActive(true);
			labMsg_.text = "Applied";
		}
		private void SetOwned()
		{
			wwlPrice_.gameObject.SetActive(false);
			labMsg_.cachedGameObject.SetActive(true);
			labMsg_.text = "Owned";
		}
		public void SetSelect(bool _select)
		{
			if(_select)
			{
				objBarNormal_.SetActive(false);
				objBarSelect_.SetActive(true);
			}
			else
			{
				objBarNormal_.SetActive(true);
				objBarSelect_.SetActive(false);
			}
		}
		public void SetActive(bool _active)
		{
			this.gameObject.SetActive(_active);
		}
		public void OnClick_Item()
		{
			// Set must have run first so that the callback and index are in place.
			selectCallback_.Invoke(index_);
		}
		//Custom Inspector
		[SerializeField] private UILabel labDecal_;
		[SerializeField] private UILabel labMsg_;
		
		[SerializeField] private UISprite iconCostType_;
		[SerializeField] private uWidgetWithLabel wwlPrice_;
		[SerializeField] private UISprite box_;
		
		[SerializeField] private GameObject objBarNormal_;
		[SerializeField] private GameObject objBarSelect_;
		
		public int index_;
		public bool owned_ = false;
		private int price_ = 0;
		private DelegateInt selectCallback_;
	}
}
