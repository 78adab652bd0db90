/*
 * Ways of obtaining something, from None as 0 through Event as 6.
 */
namespace MyData.Data
{
	public enum eGetConditionType
	{
		None = 0,
		CampaignMode,
		LimitMode,
		AfterMarket,
		BPShop,
		Drawing,
		Event
	}
}
