// Stand-in for NGUI's NGUITools helpers the game calls (FindInParents), plus the widget-bounds
// measure that the panel, grid and scroll view share.
using UnityEngine;

public static class NGUITools
{
	/// <summary>The first T on the object or any of its parents, active or not.</summary>
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		return go == null ? null : FindInParents<T>(go.transform);
	}

	public static T FindInParents<T>(Transform trans) where T : Component
	{
		for (Transform t = trans; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	/// <summary>
	/// Bounds (x0, y0, x1, y1) in space's local coordinates of the active widgets under target, leaving
	/// out the widgets of scroll bars and sliders under it (they are not content).
	/// </summary>
	internal static bool LocalBounds(Transform space, Transform target, out Vector4 bounds)
	{
		bool any = false;
		bounds = new Vector4();
		foreach (UIWidget w in target.GetComponentsInChildren<UIWidget>())
		{
			if (!w.enabled || InBar(w.transform, target)) continue;
			foreach (Vector3 corner in w.worldCorners)
			{
				Vector3 p = space.InverseTransformPoint(corner);
				if (!any)
				{
					bounds = new Vector4(p.x, p.y, p.x, p.y);
					any = true;
				}
				else
				{
					bounds.x = Mathf.Min(bounds.x, p.x);
					bounds.y = Mathf.Min(bounds.y, p.y);
					bounds.z = Mathf.Max(bounds.z, p.x);
					bounds.w = Mathf.Max(bounds.w, p.y);
				}
			}
		}
		return any;
	}

	static bool InBar(Transform t, Transform top)
	{
		for (; t != null && t != top; t = t.parent)
			if (t.GetComponent<UIProgressBar>() != null) return true;
		return false;
	}
}
