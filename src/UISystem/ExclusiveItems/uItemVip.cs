/*
 * Shows the VIP drawing item, which has no free draw: freeGacha_ is always false, so the
 * single-buy button always shows its price and its purchase checks the balance.
 */
using UnityEngine;
using MyData.Data;
using Revolt3;

namespace UISystem.ExclusiveItems
{
	public class uItemVip : uItemBase
	{
        public override void Set ()
		{
            myType_ = eDrawingType.VIP;

            base.Set();

            freeGacha_ = false;

            BtnBuy1_.NormalImg = "btn_green_normal";
            BtnBuy1_.PressImg = "btn_green_press";
            BtnBuy1_.DisableImg = "btn_green_press";

            wwlPrice1_.gameObject.SetActive(true);
            SetPrice(wwlPrice1_, iconAsset1_, myTable_.BasicDrawingPriceType, basicPrice_);
		}
	}
}
