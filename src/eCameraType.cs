/// <summary>
/// The cameras. Each name but CT_NONE is its prefab under Resources/Camera/.
/// </summary>
public enum eCameraType
{
    CT_NONE = 0,
    CT_RACE_SPLINE,
}
