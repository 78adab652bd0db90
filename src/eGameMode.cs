/// <summary>
/// The game modes; the numbers are the RV3_ModeTable keys.
/// </summary>
public enum eGameMode
{
    NONE = 0,
    CAMPAIGN = 1,
    WGP = 2,
    IGP = 3,
    LIMIT = 4,
    MULTIPLAY = 5,
}
