/*
 * VIP kinds: Bronze 0, Silver 1, Gold 2.
 */
namespace MyData.Data
{
	public enum eVipType
	{
		Bronze = 0,
		Silver,
		Gold
	}
}
