namespace Revolt3.UI.Ranking
{
	/// <summary>
	/// Ranking periods, one-based like their tabs (tab slot = value - 1).
	/// </summary>
	public enum eRANK_TYPE
	{
		Today = 1,
		Season,
		Top,
	}
}
