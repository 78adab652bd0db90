/*
 * Body kinds with None as 0, then Onroad, Monster, Buggy.
 */
namespace MyData.Data
{
	public enum eBodyType
	{
		None = 0,
		Onroad,
		Monster,
		Buggy
	}
}
