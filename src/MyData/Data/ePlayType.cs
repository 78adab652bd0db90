/*
 * Play kinds: None 0, Speed 1, Item 2.
 */
namespace MyData.Data
{
	public enum ePlayType
	{
		None = 0,
		Speed,
		Item
	}
}
