/*
 * Drawing kinds 0 to 2; GetMyGachaTable matches rows by these values.
 */
namespace MyData.Data
{
	public enum eDrawingType
	{
		Normal = 0,
		Premium,
		VIP
	}
}
