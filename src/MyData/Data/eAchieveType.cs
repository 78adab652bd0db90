/*
 * Achievement kinds: Level is 0 and Car is 1.
 */
namespace MyData.Data
{
	public enum eAchieveType
	{
		Level = 0,
		Car
	}
}
