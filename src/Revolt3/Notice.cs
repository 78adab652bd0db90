// The message boxes import this namespace; none of the types they use lives in it.
namespace Revolt3.Notice
{
}
