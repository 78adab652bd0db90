using UISystem;

/// <summary>
/// Carries the tutorial flag to the race screen (MU_STAGE).
/// </summary>
public class UIStageValue : UIValueBase
{
	public bool isTutorial_ = false;
}
