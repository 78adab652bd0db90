/// <summary>
/// The game's texture widget: a UITexture that car icons, boss pictures, track images and
/// minimaps are loaded into.
/// </summary>
public class MyUITexture : UITexture
{
}
