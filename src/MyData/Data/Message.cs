// The WGP popup names this namespace in an alias it never uses; none of its types lives in it.
namespace MyData.Data.Message
{
}
