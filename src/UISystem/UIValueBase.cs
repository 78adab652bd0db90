/*
 * Empty abstract base for values passed to a UI's OnOpen.
 */
namespace UISystem
{
    public abstract class UIValueBase
    {

    }
}
