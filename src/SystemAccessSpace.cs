// The UI base classes import this namespace; none of the types they use lives in it.
namespace SystemAccessSpace
{
}
