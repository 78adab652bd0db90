/*
 * Three character names, numbered 0 to 2 in declaration order.
 */
namespace MyData.Data
{
	public enum eCharName
	{
		Kate = 0,
		Max,
		Doc
	}
}
