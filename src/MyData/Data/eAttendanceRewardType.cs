/*
 * Attendance reward kinds numbered 0 to 3: Coin, Gem, BP, Item.
 */
namespace MyData.Data
{
	public enum eAttendanceRewardType
	{
		Coin = 0,
		Gem,
		BP,
		Item
	}
}
