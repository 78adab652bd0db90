/*
 * Car ranks starting at 1, no value 0: D 1, C 2, B 3.
 */
namespace MyData.Data
{
	public enum eCarRankType
	{
		D = 1,
		C,
		B
	}
}
