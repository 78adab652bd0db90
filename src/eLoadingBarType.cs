/// <summary>
/// What a loading bar shows: the patch download or a scene load.
/// </summary>
public enum eLoadingBarType
{
    DOWNLOAD = 0,
    LOAD,
}
