/*
 * Coordinates in-app purchases between game code and a billing component derived from IAB_Base.
 * Awake creates that component as a child. Init starts the plugin's product query and, in a
 * coroutine, resends purchases that earlier failed to reach the game server. The plugin calls back
 * through the static Instance: SetItemPrice for each product, InitComplete once prices are ready,
 * and BuyResult or BuyError after a purchase.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Boomlagoon.JSON;

namespace Revolt3
{
public class IABMgr : MonoBehaviour
{
    public static IABMgr Instance;

    [SerializeField]
    private GameObject objIAB_Editor_;
    [SerializeField]
    private GameObject objIAB_Aos_;
    [SerializeField]
    private GameObject objIAB_Ios_;
    [NonSerialized]
    public bool Initialized_;

    /// <summary>
    /// Price strings are keyed by the store ID that the plugin's GetItemID returns, so GetItemPrice
    /// looks them up under the same key the plugin stored.
    /// </summary>
    private Dictionary<string, string> itemPrice_;
    private IAB_Base plugin_;
    private bool inited_;
    private DelegateCallback<string> billingCallback_;

    private void Awake()
    {
        Instance = this;
        itemPrice_ = new Dictionary<string, string>();
        Initialized_ = false;

        Transform _trPlugin;
        // This always instantiates the Android prefab. If that prefab has no IAB_Aos component,
        // plugin_ stays null and Init logs an error.
        _trPlugin = Instantiate(objIAB_Aos_).transform;
        _trPlugin.parent = this.transform;
        this.plugin_ = _trPlugin.GetComponent<IAB_Aos>();
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    private void Log(string _log)
    {
        Debug.Log("IAPMgr : " + _log);
    }

    public void Init()
    {
        // inited_ only blocks repeat calls. Initialized_ becomes true later, when the plugin calls
        // InitComplete.
        if (inited_)
            return;

        inited_ = true;
        Log("Init -> Call InitIAB");
        if (this.plugin_ != null)
            this.plugin_.Init();
        else
            Debug.LogError("plugin_ is null!!");
        StartCoroutine(CorCheckBuyRecord());
    }

    public void InitComplete()
    {
        this.Initialized_ = true;
        Log("Init Complete");
    }


    private IEnumerator CorCheckBuyRecord()
    {
        JSONArray _record = EncryptedPlayerPrefs.Instance.LoadBuyRecord();
        if (_record == null || _record.Length < 1)
            yield break;

        JSONArray _newRecord = new JSONArray();
        for (int i = 0; i < _record.Length; i++)
        {
            MyData.Data.eShopType _shopType = (MyData.Data.eShopType)Enum.Parse(typeof(MyData.Data.eShopType), _record[i].Obj.GetString("shoptype"));
            int _id = ((int)_record[i].Obj.GetNumber("id"));
            string _token = _record[i].Obj.GetString("token");
            Log("CheckBuyRecord : " + _id);
            bool _wait = false;
            // Purchases are resent one at a time. The loop waits frame by frame until this
            // callback sets _wait, then moves on. A nonzero error keeps the entry for a later run.
            NetworkManager.Instance.ShopBuy_InApp(_shopType, _id, _token, delegate(int _err)
            {
                if (_err != 0)
                    _newRecord.Add(_record[i].Obj);
                _wait = true;
            });
            while (!_wait)
                yield return new WaitForEndOfFrame();
        }
        Log("CheckBuyRecord Finish : " + _newRecord.Length);
        // Overwrites the stored list with only the entries that failed again; for example, three
        // records with one rejected leave one saved. If Enum.Parse meets an unknown shoptype it
        // throws, the coroutine stops, and this save is never reached.
        EncryptedPlayerPrefs.Instance.SaveBuyRecord(_newRecord);
    }


    /// <summary>
    /// Appends a purchase the server did not accept so CorCheckBuyRecord can retry it on the next
    /// Init. The enum is stored by name so Enum.Parse can restore it.
    /// </summary>
    public void SaveBuyError(MyData.Data.eShopType _shopType, int _id, string _token)
    {
        JSONArray _record = EncryptedPlayerPrefs.Instance.LoadBuyRecord();
        if (_record == null)
            _record = new JSONArray();

        JSONObject _item = new JSONObject();
        _item.Add("shoptype", _shopType.ToString());
        _item.Add("id", _id);
        _item.Add("token", _token);
        _record.Add(_item);
        EncryptedPlayerPrefs.Instance.SaveBuyRecord(_record);
    }

    public void BuyItem(int _itemID, string _payload, DelegateCallback<string> _callback)
    {
        // Only one callback is held, so a second BuyItem before a result replaces the first. If
        // plugin_ is null, no billing starts and the callback is never called.
        this.billingCallback_ = _callback;
        if (this.plugin_ != null)
            this.plugin_.BillingStart(_itemID, _payload);
    }

    public void BuyResult(string _resultMsg)
    {
        GameManager.Instance.ShowLoading(false);
        // BuyItem must have run first so the callback is set. The message is whatever the plugin
        // passes.
        this.billingCallback_(_resultMsg);
    }

    /// <summary>
    /// Ends a purchase without calling the stored callback; the player gets an error box instead.
    /// </summary>
    public void BuyError()
    {
        GameManager.Instance.ShowLoading(false);
        string _title = GameManager.GetString(Constants.STR.UnableToPurchase);
        string _msg = GameManager.GetString(Constants.STR.UnableToPurchase_Msg_Gem);
        UISystem.uMsgBox_Ok.Value _value = new UISystem.uMsgBox_Ok.Value(_title, _msg);
        UISystem.UIManager.Instance.OpenSubUI(eSubUI.SU_MSGBOX_OK, _value);
    }

    public void SetItemPrice(string _id, string _price)
    {
        if (itemPrice_.ContainsKey(_id))
        {
            this.itemPrice_[_id] = _price;
        }
        else
        {
            this.itemPrice_.Add(_id, _price);
        }
    }

    public string GetItemPrice(int _itemID)
    {
        // Converts the numeric item ID to a store ID and returns null when no price was recorded
        // under it.
        string _itemName = this.plugin_.GetItemID(_itemID);
        if (this.itemPrice_.ContainsKey(_itemName))
        {
            return this.itemPrice_[_itemName];
        }
        return null;
    }
}
}
