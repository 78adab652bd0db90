/*
 * Track kinds: Onroad is 0 and Offroad is 1.
 */
namespace MyData.Data
{
	public enum eTrackType
	{
		Onroad = 0,
		Offroad
	}
}
