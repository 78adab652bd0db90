/*
 * Billing without a store. Init prices every goods entry outside the coin shop and completes at
 * once, and each purchase succeeds immediately with a null message.
 */
using UnityEngine;

namespace Revolt3
{
public class IAB_Editor : IAB_Base
{
    public override void Init()
    {
        MyData.Data.RV3_ShopGoodsTable[] _goods = MyData.Data.DataManager.GetRV3_ShopGoodsTables();
        for (int i = 0; i < _goods.Length; i++)
        {
            // Keys are the numeric ID as text, matching GetItemID below; ID 5 with price 3 becomes
            // "5" mapped to "$3".
            if (_goods[i].ShopType != MyData.Data.eShopType.CoinShop)
                IABMgr.Instance.SetItemPrice(_goods[i].ID.ToString(), "$" + _goods[i].GoodsPrice.ToString());
        }
        IABMgr.Instance.InitComplete();
    }

    public override void BillingStart(int _itemID, string _payload)
    {
        IABMgr.Instance.BuyResult(null);
    }

    public override void BillingResult(string _msg)
    {

    }

    public override void BillingError(string _msg)
    {

    }

    public override string GetItemID(int _itemID)
    {
        return _itemID.ToString();
    }
}
}
