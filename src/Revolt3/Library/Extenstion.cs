namespace Revolt3.Library.Extenstion
{
	/// <summary>
	/// The game's extension methods. uPopupMode_Campaign imports this namespace but calls none
	/// of them.
	/// </summary>
	public static class Extensions
	{
	}
}
