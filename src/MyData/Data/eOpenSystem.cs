/*
 * Systems that open, from NONE as 0 through Multiplay as 4.
 */
namespace MyData.Data
{
	public enum eOpenSystem
	{
		NONE = 0,
		Customize,
		LimitMode,
		WGP,
		Multiplay
	}
}
