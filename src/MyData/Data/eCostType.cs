/*
 * Cost kinds with None as 0, then Coin, Gem, BP, Cash.
 */
namespace MyData.Data
{
	public enum eCostType
	{
		None = 0,
		Coin,
		Gem,
		BP,
		Cash
	}
}
