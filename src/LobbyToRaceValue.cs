using UISystem;

/// <summary>
/// What the race loaders (uLobbyToRace, uLoadTutorialRace) load: the mode, the play type, the
/// stage and track, the limit group (-1: none) and which loading art to show.
/// </summary>
public class LobbyToRaceValue : UIValueBase
{
	public eGameMode GameMode_;
	public MyData.Data.ePlayType raceMode_;
	public int stageID_ = 0;
	public int trackID_ = 0;
	public int chapterNum_ = 0;
	public int stageNum_ = 0;
	public int LimitGroupID = -1;
	public int LimitGroupSlot = -1;
	public uLobbyToRace.eTYPE LoadingType = uLobbyToRace.eTYPE.Base;
}
