// The campaign popup imports this namespace; none of the types it uses lives in it.
namespace AssetResource.Core
{
}
