/*
 * Booster kinds numbered 0 to 2: ExcellentStart, GoodStart, Nitro.
 */
namespace MyData.Data
{
	public enum eBoosterType
	{
		ExcellentStart = 0,
		GoodStart,
		Nitro
	}
}
