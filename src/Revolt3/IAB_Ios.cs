/*
 * Billing where every operation is empty: Init never reports completion and GetItemID returns
 * null.
 */
using UnityEngine;

namespace Revolt3
{
public class IAB_Ios : IAB_Base
{
	public override void Init()
	{
	}

	public override void BillingStart(int _itemID, string _payload)
	{
	}

	public override void BillingResult(string _msg)
	{
	}

	public override void BillingError(string _msg)
	{
	}

	public override string GetItemID(int _itemID)
	{
		return null;
	}
}
}
