/// <summary>
/// The scene lights. Each name but LT_NONE is its prefab under Resources/Light/; a track's light is
/// "LT_" + its eMapNameType name.
/// </summary>
public enum eLightType
{
    LT_NONE = 0,
    LT_LOBBY,
    LT_TownAlley,
    LT_TownAlleySunset,
    LT_Mart,
    LT_Mountain,
}
