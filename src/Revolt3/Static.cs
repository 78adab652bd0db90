// The OK-with-sub-text message box imports this namespace; none of the types it uses lives in it.
namespace Revolt3.Static
{
}
