/*
 * Reward kinds NONE 0 to Item 6; Constants maps each to icons.
 */
namespace MyData.Data
{
	public enum eRewardType
	{
		NONE = 0,
		Coin,
		Gem,
		BP,
		LP,
		XP,
		Item
	}
}
