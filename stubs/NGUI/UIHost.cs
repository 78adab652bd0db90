// Stand-in for the NGUI camera's part in the host: the one small class that the start and the tests
// share to drive the UI. It delivers touches as NGUI's camera would (UICamera.currentTouch set, then
// OnPress/OnClick/OnDrag/OnHover messages to the touched object), presses the back key, types into
// input fields, finds objects, and describes what is on screen.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class UIHost
{
	const float FrameTime = 1f / 30f;

	public static void Run(float seconds)
	{
		EngineHost.Run(seconds, FrameTime);
	}

	/// <summary>
	/// The active object whose name is nameOrPath or whose path ends with it ("Panel/Btn_OK"); a name
	/// may carry its index among same-named siblings, as the screen print gives it ("Item(Clone)[2]").
	/// Of several, the one drawn on top wins (the highest panel depth above it, as the camera's
	/// raycast sorts its hits), then the first in hierarchy order.
	/// </summary>
	public static GameObject FindActive(string nameOrPath)
	{
		string[] parts = nameOrPath.Split('/');
		GameObject best = null;
		int bestDepth = int.MinValue;
		foreach (Transform root in Roots())
			Find(root, parts, ref best, ref bestDepth);
		return best;
	}

	static void Find(Transform t, string[] parts, ref GameObject best, ref int bestDepth)
	{
		if (!t.gameObject.activeInHierarchy) return;
		if (Matches(t, parts))
		{
			int depth = Depth(t);
			if (depth > bestDepth)
			{
				best = t.gameObject;
				bestDepth = depth;
			}
		}
		for (int i = 0; i < t.childCount; ++i)
			Find(t.GetChild(i), parts, ref best, ref bestDepth);
	}

	static bool Matches(Transform t, string[] parts)
	{
		for (int i = parts.Length - 1; i >= 0; --i, t = t.parent)
			if (t == null || (t.name != parts[i] && Segment(t) != parts[i])) return false;
		return true;
	}

	// The highest panel depth on the way up: popups sit on sub roots above the main screen's root.
	static int Depth(Transform t)
	{
		int depth = int.MinValue;
		for (; t != null; t = t.parent)
		{
			UIPanel panel = t.GetComponent<UIPanel>();
			if (panel != null && panel.depth > depth) depth = panel.depth;
		}
		return depth;
	}

	/// <summary>
	/// A tap: OnPress(true), OnPress(false), OnClick on go with the touch pressed and released on it;
	/// then one frame. As with the camera's raycast, an inactive object or one whose collider is
	/// disabled gets nothing (false).
	/// </summary>
	public static bool Tap(GameObject go)
	{
		if (!Touch(go)) return false;
		Send(go, "OnPress", true);
		Send(go, "OnPress", false);
		Send(go, "OnClick", null);
		return Done();
	}

	// What a Press(true) holds down until its Press(false).
	static readonly HashSet<GameObject> held_ = new HashSet<GameObject>();

	/// <summary>A press (true) or release (false) on go; then one frame.</summary>
	public static bool Press(GameObject go, bool pressed)
	{
		if (!Touch(go)) return false;
		if (pressed) held_.Add(go);
		else held_.Remove(go);
		Send(go, "OnPress", pressed);
		return Done();
	}

	/// <summary>
	/// A drag by delta (UI units) that starts on go: press, OnDragStart, OnDrag(delta), OnDragEnd,
	/// release (no click). A scroll view above go is dragged with it, as its drag component would.
	/// On an object a Press holds down, the held touch moves: only OnDrag(delta), and it stays down.
	/// </summary>
	public static bool Drag(GameObject go, Vector2 delta)
	{
		if (!Touch(go)) return false;
		if (held_.Contains(go))
		{
			UICamera.currentTouch.dragStarted = true;
			UICamera.currentTouch.delta = delta;
			Send(go, "OnDrag", delta);
			return Done();
		}
		UIScrollView sv = NGUITools.FindInParents<UIScrollView>(go);
		Send(go, "OnPress", true);
		if (sv != null) sv.Press(true);
		UICamera.currentTouch.dragStarted = true;
		UICamera.currentTouch.delta = delta;
		Send(go, "OnDragStart", null);
		if (sv != null) sv.Drag(delta);
		Send(go, "OnDrag", delta);
		Send(go, "OnDragEnd", null);
		Send(go, "OnPress", false);
		if (sv != null) sv.Press(false);
		return Done();
	}

	/// <summary>The pointer enters (true) or leaves (false) go; then one frame.</summary>
	public static bool Hover(GameObject go, bool over)
	{
		if (!Touch(go)) return false;
		Send(go, "OnHover", over);
		return Done();
	}

	/// <summary>The back key (Escape) is down for one frame, which then runs.</summary>
	public static void Back()
	{
		Input.TapKey(KeyCode.Escape);
		EngineHost.Frame(FrameTime);
	}

	/// <summary>
	/// Types text into the UIInput on go (or under it): value set (onChange), then submitted
	/// (onSubmit); then one frame. A field that a tap could not reach (inactive, collider disabled)
	/// takes nothing (false).
	/// </summary>
	public static bool Type(GameObject go, string text)
	{
		UIInput[] inputs = go.transform.GetComponentsInChildren<UIInput>(true);
		if (inputs.Length == 0) throw new ArgumentException("no UIInput on " + Path(go.transform));
		UIInput input = inputs[0];
		if (!Touch(input.gameObject)) return false;
		UICamera.currentTouch = null;
		input.value = text;
		input.Submit();
		EngineHost.Frame(FrameTime);
		return true;
	}

	/// <summary>
	/// What is on screen: each active object that isScreen accepts (each active root when null), then,
	/// indented, its visible labels and sprites (and textures by name), in hierarchy order.
	/// </summary>
	public static string Describe(Func<GameObject, bool> isScreen)
	{
		StringBuilder sb = new StringBuilder();
		foreach (Transform root in Roots())
		{
			if (isScreen == null) DescribeScreen(root, sb, null);
			else FindScreens(root, isScreen, sb);
		}
		return sb.ToString();
	}

	static void FindScreens(Transform t, Func<GameObject, bool> isScreen, StringBuilder sb)
	{
		if (!t.gameObject.activeInHierarchy) return;
		if (isScreen(t.gameObject)) DescribeScreen(t, sb, isScreen);
		for (int i = 0; i < t.childCount; ++i) FindScreens(t.GetChild(i), isScreen, sb);
	}

	static void DescribeScreen(Transform screen, StringBuilder sb, Func<GameObject, bool> isScreen)
	{
		sb.Append(Path(screen)).Append('\n');
		foreach (UIWidget w in screen.GetComponentsInChildren<UIWidget>())
		{
			if (!w.enabled || !w.gameObject.activeInHierarchy || w.finalAlpha <= 0f || InNestedScreen(screen, w.transform, isScreen)) continue;
			string path = RelativePath(screen, w.transform);
			UILabel label = w as UILabel;
			UISprite sprite = w as UISprite;
			UITexture texture = w as UITexture;
			if (label != null && label.text.Length > 0)
				sb.Append("  label ").Append(path).Append(": \"").Append(label.text.Replace("\n", "\\n")).Append('"')
					.Append(label.trueTypeFont != UILabel.GameFont ? " (font " + (label.trueTypeFont != null ? label.trueTypeFont.name : "none") + ")" : "").Append('\n');
			else if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName))
				sb.Append("  sprite ").Append(path).Append(": ").Append(sprite.spriteName).Append('\n');
			else if (texture != null && texture.mainTexture != null)
				sb.Append("  texture ").Append(path).Append(": ").Append(texture.mainTexture.name).Append('\n');
		}
		foreach (Transform t in screen.GetComponentsInChildren<Transform>())
		{
			if (t != screen && t.gameObject.activeInHierarchy && Tappable(t.gameObject) && Reachable(t.gameObject) && !InNestedScreen(screen, t, isScreen))
				sb.Append("  button ").Append(RelativePath(screen, t)).Append('\n');
		}
	}

	// What a tap reaches: an enabled component that takes the OnClick or OnPress message.
	static bool Tappable(GameObject go)
	{
		foreach (MonoBehaviour c in go.GetComponents<MonoBehaviour>())
		{
			if (!c.enabled) continue;
			for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			{
				const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
				if (t.GetMethod("OnClick", flags) != null || t.GetMethod("OnPress", flags) != null) return true;
			}
		}
		return false;
	}

	// Widgets of screens nested inside another screen are listed under their own screen only.
	static bool InNestedScreen(Transform screen, Transform t, Func<GameObject, bool> isScreen)
	{
		if (isScreen == null) return false;
		for (; t != null && t != screen; t = t.parent)
			if (isScreen(t.gameObject)) return true;
		return false;
	}

	// Whether the camera's raycast can hit go: it is active and its collider, if any, is on.
	static bool Reachable(GameObject go)
	{
		Collider col = go != null ? go.GetComponent<Collider>() : null;
		return go != null && go.activeInHierarchy && (col == null || col.enabled);
	}

	// Starts a touch on go if the camera could hit it; otherwise only the frame runs.
	static bool Touch(GameObject go)
	{
		if (!Reachable(go))
		{
			EngineHost.Frame(FrameTime);
			return false;
		}
		UICamera.currentTouch = new UICamera.MouseOrTouch { current = go, pressed = go };
		return true;
	}

	static bool Done()
	{
		UICamera.currentTouch = null;
		EngineHost.Frame(FrameTime);
		return true;
	}

	static void Send(GameObject go, string message, object arg)
	{
		if (arg == null) go.SendMessage(message, SendMessageOptions.DontRequireReceiver);
		else go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
	}

	static IEnumerable<Transform> Roots()
	{
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
			if (t.parent == null) yield return t;
	}

	static string Path(Transform t)
	{
		return t.parent == null ? t.name : Path(t.parent) + "/" + Segment(t);
	}

	static string RelativePath(Transform screen, Transform t)
	{
		return t == screen ? "." : t.parent == screen ? Segment(t) : RelativePath(screen, t.parent) + "/" + Segment(t);
	}

	// The name, with the index among the siblings of that name when it has any ("Item(Clone)[2]").
	static string Segment(Transform t)
	{
		if (t.parent == null) return t.name;
		int index = 0, count = 0;
		for (int i = 0; i < t.parent.childCount; ++i)
		{
			Transform sibling = t.parent.GetChild(i);
			if (sibling.name != t.name) continue;
			if (sibling == t) index = count;
			++count;
		}
		return count > 1 ? t.name + "[" + index + "]" : t.name;
	}
}
