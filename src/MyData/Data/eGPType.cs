/*
 * GP kinds: WGP is 0 and DGP is 1.
 */
namespace MyData.Data
{
	public enum eGPType
	{
		WGP = 0,
		DGP
	}
}
