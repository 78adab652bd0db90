/*
 * Race kinds: None 0, SpeedRace 1, ItemRace 2.
 */
namespace MyData.Data
{
	public enum eRaceType
	{
		None = 0,
		SpeedRace,
		ItemRace
	}
}
