/*
 * Race day kinds: Daily is 0 and Weekly is 1.
 */
namespace MyData.Data
{
	public enum eRaceDayType
	{
		Daily = 0,
		Weekly
	}
}
