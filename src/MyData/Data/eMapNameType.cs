/*
 * Map names numbered 0 to 3 in declaration order.
 */
namespace MyData.Data
{
	public enum eMapNameType
	{
		TownAlley = 0,
		TownAlleySunset,
		Mart,
		Mountain
	}
}
