/*
 * Direction kinds: Normal is 0 and Reverse is 1.
 */
namespace MyData.Data
{
	public enum eDirectionType
	{
		Normal = 0,
		Reverse
	}
}
