/*
 * Contract IABMgr uses for billing: setup, starting a purchase, its result or error, and mapping
 * item IDs to store IDs.
 */
using UnityEngine;

namespace Revolt3
{
public abstract class IAB_Base : MonoBehaviour
{
    public abstract void Init();
    public abstract void BillingStart(int _itemID, string _payload);
    public abstract void BillingResult(string _msg);
    public abstract string GetItemID(int _itemID);
    public abstract void BillingError(string _msg);
}
}
