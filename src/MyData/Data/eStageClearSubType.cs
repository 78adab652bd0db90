/*
 * Stage clear sub-kinds from None as 0 through Drift as 5.
 */
namespace MyData.Data
{
	public enum eStageClearSubType
	{
		None = 0,
		PerfectRace,
		NearMiss,
		NitroMaxUse,
		Jump,
		Drift
	}
}
