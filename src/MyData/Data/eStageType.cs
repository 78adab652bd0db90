/*
 * Stage kinds: Normal 0, MiddleBoss 1, Boss 2.
 */
namespace MyData.Data
{
	public enum eStageType
	{
		Normal = 0,
		MiddleBoss,
		Boss
	}
}
