/// <summary>
/// The scene lights. Each name but None is its prefab under Resources/Light/; a track's light is
/// "LT_" + its eMapNameType name.
/// </summary>
public enum eLightType
{
    None = 0,
    LT_NONE = None,
    LT_LOBBY,
    LT_TownAlley,
    LT_TownAlleySunset,
    LT_Mart,
    LT_Mountain,
}
