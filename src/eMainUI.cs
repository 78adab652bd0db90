/// <summary>
/// The main screens. Each name is its prefab under Resources/UI/MainUI/.
/// </summary>
public enum eMainUI
{
    MU_NONE = 0,
    MU_CAMERA_SCENE,
    MU_CUSTOMIZE,
    MU_DOWNLOAD,
    MU_LOADLOBBY,
    MU_LOAD_TUTORIAL_RACE,
    MU_LOBBY,
    MU_LOBBY_TO_RACE,
    MU_LOGO_DORSAREN,
    MU_RACE_TO_LOBBY,
    MU_SHOWROOM,
    MU_STAGE,
    MU_TITLE,
    MU_UPGRADE,
}
