/*
 * Stage clear kinds: Ranking 0, Top3 1, Boss 2.
 */
namespace MyData.Data
{
	public enum eStageClearType
	{
		Ranking = 0,
		Top3,
		Boss
	}
}
