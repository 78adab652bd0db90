/*
 * Sale kinds: None 0, Discount 1, More 2.
 */
namespace MyData.Data
{
	public enum eSaleType
	{
		None = 0,
		Discount,
		More
	}
}
