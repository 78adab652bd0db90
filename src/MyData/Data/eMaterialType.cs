/*
 * Material kinds from Piece as 0 through Titanium as 5.
 */
namespace MyData.Data
{
	public enum eMaterialType
	{
		Piece = 0,
		Iron,
		Gum,
		Carbon,
		Plastic,
		Titanium
	}
}
