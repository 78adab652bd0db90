/*
 * Shop kinds from ReceiptList as 0 through Monthly as 6.
 */
namespace MyData.Data
{
	public enum eShopType
	{
		ReceiptList = 0,
		CoinShop,
		GemShop,
		BPShop,
		AfterMarket,
		PackageShop,
		Monthly
	}
}
