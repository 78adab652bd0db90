/*
 * Android billing component that calls static methods on a Java class through AndroidJavaClass and
 * receives string results in its public methods. Awake initialises the Java side. Init requests
 * the inventory of every product that has an Android ID. OnInventoryCheckOk then records prices in
 * IABMgr and signals InitComplete. Purchases go out through BillingStart and come back through
 * BillingResult or BillingError.
 */
using UnityEngine;
using System;
using Boomlagoon.JSON;

namespace Revolt3
{
    public class IAB_Aos : IAB_Base
    {
        [SerializeField]
        private string publicKey_;
        private AndroidJavaClass plugin_;

        private void Awake()
        {
            this.plugin_ = new AndroidJavaClass("com.dorsaren.revolt3.aosiab.PluginBilling");
            this.plugin_.CallStatic("billingInit", gameObject.name, this.publicKey_);
        }

        public override void Init()
        {
            MyData.Data.RV3_ShopGoodsTable[] _goods = MyData.Data.DataManager.GetRV3_ShopGoodsTables();

            var _list = new System.Collections.Generic.List<string>();
            for (int i = 0; i < _goods.Length; i++)
            {
                // "0" marks a goods entry with no Android product.
                if (!_goods[i].GoodsAndroidID.Equals("0"))
                    _list.Add(_goods[i].GoodsAndroidID);
            }
            // The cast to object passes the string array as a single Java argument instead of
            // letting params spread it into separate arguments.
            this.plugin_.CallStatic("billingInventoryCheck", (object)_list.ToArray());
        }
        
        public void OnInitBillingOK(string _msg)
        {
            Log("BillingInit " + _msg);
        }

        public override void BillingStart(int _itemID, string _payload)
        {
            string _itemName = this.GetItemID(_itemID);
            // GetItemID yields "0" both for unknown IDs and for goods without an Android product.
            // In either case the purchase ends in BuyError without calling Java.
            if (_itemName.Equals("0"))
            {
                Log("Buy item Error");
                IABMgr.Instance.BuyError();
                return;
            }
            this.plugin_.CallStatic("billingPurchaseConsume", _itemName, _payload);
        }
        
        public override void BillingResult(string _msg)
        {
            Log("BillingResult : " + _msg);
            IABMgr.Instance.BuyResult(_msg);
        }

        public override string GetItemID(int _itemID)
        {
            MyData.Data.RV3_ShopGoodsTable _data = MyData.Data.DataManager.GetRV3_ShopGoodsTable(_itemID);
            if (_data == null)
                return "0";
            else
                return _data.GoodsAndroidID;
        }

        public override void BillingError(string _msg)
        {
            Log("BillingError -> " + _msg);
            IABMgr.Instance.BuyError();
        }

        public void OnInventoryCheckOk(string _ret)
        {
            Log("InventoryCheck " + _ret);
            // Expects a JSON array of objects with string fields id and price, and each pair
            // becomes a price entry. InitComplete follows even when the array is empty.
            JSONArray _gArray = JSONArray.Parse(_ret);
            for (int i = 0; i < _gArray.Length; i++)
            {
                string _goodsId = _gArray[i].Obj.GetString("id");
                string _price = _gArray[i].Obj.GetString("price");
                IABMgr.Instance.SetItemPrice(_goodsId, _price);
            }
            IABMgr.Instance.InitComplete();
        }

        public void AosLogMsg(string _msg)
        {
            UISystem.uMsgBox_Ok.Value _value = new UISystem.uMsgBox_Ok.Value("Google IAB", _msg);
            UISystem.UIManager.Instance.OpenSubUI(eSubUI.SU_MSGBOX_OK, _value);
        }

        public void Log(string _msg)
        {
            Debug.Log("IAB_Aos " + _msg);
        }
    }
}
