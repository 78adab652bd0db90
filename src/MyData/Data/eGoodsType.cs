/*
 * Goods kinds from None as 0 through Item as 5.
 */
namespace MyData.Data
{
	public enum eGoodsType
	{
		None = 0,
		Coin,
		Gem,
		Package,
		Monthly,
		Item
	}
}
