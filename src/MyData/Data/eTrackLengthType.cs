/*
 * Track lengths: Short 0, Middle 1, Long 2.
 */
namespace MyData.Data
{
	public enum eTrackLengthType
	{
		Short = 0,
		Middle,
		Long
	}
}
