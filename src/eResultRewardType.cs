/// <summary>
/// Kinds of race-end rewards; the names are the server's "rewardtype" values.
/// </summary>
public enum eResultRewardType
{
    mainreward = 0,
    subreward,
    rndItem,
    rndbox,
    Lottery,
}
