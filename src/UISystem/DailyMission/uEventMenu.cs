namespace UISystem.DailyMission
{
	/// <summary>
	/// The event mission tab.
	/// </summary>
	public class uEventMenu : uMissionMenu
	{
		protected override MissionInfo.eTYPE Type { get { return MissionInfo.eTYPE.Event; } }
	}
}
