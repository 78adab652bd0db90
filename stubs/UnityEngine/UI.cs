// Stand-in for the engine's own UI module (UnityEngine.UI). src/UISystem/uLobby.cs imports the
// namespace but uses none of its types; this empty marker only keeps the namespace in existence.
namespace UnityEngine.UI
{
	static class NamespaceMarker
	{
	}
}
