namespace Revolt3.UI.Ranking
{
	/// <summary>
	/// Ranking boards: the car class tabs (one-based, tab slot = value - 1) and the multiplay board.
	/// </summary>
	public enum eTAB_TYPE
	{
		None = 0,
		B_CLASS,
		C_CLASS,
		D_CLASS,
		Multi,
	}
}
