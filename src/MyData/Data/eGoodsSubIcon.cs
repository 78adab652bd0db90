/*
 * Goods sub-icons with None as 0, then Pile, Bag, Chest.
 */
namespace MyData.Data
{
	public enum eGoodsSubIcon
	{
		None = 0,
		Pile,
		Bag,
		Chest
	}
}
