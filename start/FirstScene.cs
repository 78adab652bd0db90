using System;
using UnityEngine;

/// <summary>
/// The host's part of the first scene: what the engine would load from the scene file. The start
/// and the tests build it through this class.
/// </summary>
public static class FirstScene
{
	public static void Build(string dataPath)
	{
		EngineHost.Reset();
		Application.SetPersistentDataPath(dataPath);
	}

	/// <summary>
	/// A screen is an object that carries one of the game's UI bases (UISystem.UIBase).
	/// </summary>
	public static bool IsScreen(GameObject go)
	{
		foreach (var c in go.GetComponents<Component>()) {
			for (var t = c.GetType(); t != null; t = t.BaseType) {
				if (t.FullName == "UISystem.UIBase") {
					return true;
				}
			}
		}
		return false;
	}
}
