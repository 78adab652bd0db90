namespace Revolt3.UI.Ranking
{
	/// <summary>
	/// Which WGP board a ranking list titles.
	/// </summary>
	public enum eUI_Mode
	{
		WGP_TODAY = 0,
		WGP_SEASON,
	}
}
