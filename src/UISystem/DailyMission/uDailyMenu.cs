namespace UISystem.DailyMission
{
	/// <summary>
	/// The daily challenge tab.
	/// </summary>
	public class uDailyMenu : uMissionMenu
	{
		protected override MissionInfo.eTYPE Type { get { return MissionInfo.eTYPE.Daily; } }
	}
}
