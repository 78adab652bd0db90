namespace Revolt3
{
	namespace UI.Card
	{
		/// <summary>
		/// Card kinds; the value indexes the card colour tables (Constants.Col.CardBackBG...).
		/// </summary>
		public enum eTYPE
		{
			Standard = 0,
			Premium,
			Vip,
		}
	}
}
