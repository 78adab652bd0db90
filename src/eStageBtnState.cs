/// <summary>
/// State of a campaign stage button.
/// </summary>
public enum eStageBtnState
{
    SBS_LOCKED = 0,
    SBS_UNLOCK,
    SBS_CLEAR,
}
