/// <summary>
/// The currency of a reward amount.
/// </summary>
public enum eAssetType
{
    COIN = 0,
    GEM,
    BP,
}
