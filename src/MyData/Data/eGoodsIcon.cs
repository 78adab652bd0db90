/*
 * Goods icon colours with None as 0, then Red, Blue, Gold.
 */
namespace MyData.Data
{
	public enum eGoodsIcon
	{
		None = 0,
		Red,
		Blue,
		Gold
	}
}
