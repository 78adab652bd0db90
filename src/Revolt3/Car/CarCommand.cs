// The upgrade screens (uMaterialItem, uPartsInfo, uUpgradeState) import this namespace; every type
// they use is found through their other using lines, so it declares nothing.
namespace CarCommand
{
}
