namespace Revolt3
{
	public static class GameDefinition
	{
		/// <summary>
		/// The RV3_ModeTable keys, as eGameMode numbers them.
		/// </summary>
		public enum eGameModeType
		{
			Campaign = 1,
			WGP = 2,
			IGP = 3,
			Limit = 4,
			Multiplay = 5,
		}
	}
}
