// The lobby manager imports this namespace; none of the types it uses lives in it.
namespace Revolt3.Racing
{
}
