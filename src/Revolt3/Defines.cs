// The shop and upgrade popups import this namespace; none of the types they use lives in it.
namespace Revolt3.Defines
{
}
