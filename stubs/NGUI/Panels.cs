// Stand-in for NGUI's UIPanel, UIRoot and UICamera: a panel holds depth, alpha and its clip region
// (base region plus clip offset, in the panel's local space); the root holds the manual screen size;
// the camera holds the touch being delivered, which UIHost fills in as NGUI's camera would.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : UIRect
{
	[SerializeField] int mDepth;
	[SerializeField] float mAlpha = 1f;
	[SerializeField] Vector2 mClipOffset;
	[SerializeField] Vector4 mClipRange;

	public int depth { get { return mDepth; } set { mDepth = value; } }

	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }

	public Vector2 clipOffset { get { return mClipOffset; } set { mClipOffset = value; } }

	/// <summary>Clip region (centre x, y, width, height) before the clip offset.</summary>
	public Vector4 baseClipRegion { get { return mClipRange; } set { mClipRange = value; } }

	bool clipped { get { return mClipRange.z > 0f && mClipRange.w > 0f; } }

	/// <summary>The visible rectangle in local space (x0, y0, x1, y1); unclipped panels see the whole root.</summary>
	internal Vector4 LocalRect()
	{
		float cx, cy, w, h;
		if (clipped)
		{
			cx = mClipRange.x + mClipOffset.x;
			cy = mClipRange.y + mClipOffset.y;
			w = mClipRange.z;
			h = mClipRange.w;
		}
		else
		{
			UIRoot root = NGUITools.FindInParents<UIRoot>(cachedTransform);
			Vector3 c = root != null ? cachedTransform.InverseTransformPoint(root.transform.position) : Vector3.zero;
			cx = c.x;
			cy = c.y;
			w = root != null ? root.manualWidth : Screen.width;
			h = root != null ? root.manualHeight : Screen.height;
		}
		return new Vector4(cx - w * 0.5f, cy - h * 0.5f, cx + w * 0.5f, cy + h * 0.5f);
	}

	/// <summary>Corners of the visible area in world space: bottom-left, top-left, top-right, bottom-right.</summary>
	public Vector3[] worldCorners
	{
		get
		{
			Vector4 r = LocalRect();
			Transform t = cachedTransform;
			return new Vector3[]
			{
				t.TransformPoint(new Vector3(r.x, r.y, 0f)),
				t.TransformPoint(new Vector3(r.x, r.w, 0f)),
				t.TransformPoint(new Vector3(r.z, r.w, 0f)),
				t.TransformPoint(new Vector3(r.z, r.y, 0f)),
			};
		}
	}

	/// <summary>
	/// Moves the panel (and its clip offset the other way, so the content stays put on screen) so that
	/// the content under target covers the clip area as far as it can: content larger than the area
	/// is kept around it, smaller content is kept at the top-left. Only along the given axes.
	/// </summary>
	internal void ConstrainTargetToBounds(Transform target, bool horizontal, bool vertical)
	{
		if (!clipped) return;
		Vector4 b;
		if (!NGUITools.LocalBounds(cachedTransform, target, out b)) return;
		Vector4 r = LocalRect();
		Vector2 shift = Vector2.zero;
		if (horizontal) shift.x = ConstrainAxis(r.x, r.z, b.x, b.z, false);
		if (vertical) shift.y = ConstrainAxis(r.y, r.w, b.y, b.w, true);
		if (shift.x == 0f && shift.y == 0f) return;
		cachedTransform.localPosition -= new Vector3(shift.x, shift.y, 0f);
		mClipOffset += shift;
	}

	// How far the area must move so that it stays inside the content (or the content inside it).
	static float ConstrainAxis(float areaMin, float areaMax, float min, float max, bool alignMax)
	{
		if (max - min < areaMax - areaMin)
			return alignMax ? max - areaMax : min - areaMin;
		if (areaMin < min) return min - areaMin;
		if (areaMax > max) return max - areaMax;
		return 0f;
	}
}

public class UIRoot : MonoBehaviour
{
	public int manualWidth = 1280;
	public int manualHeight = 720;
}

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 pos;
		public Vector2 delta;
		public GameObject current;
		public GameObject pressed;
		public bool dragStarted;
	}

	/// <summary>The touch whose event is being delivered (null between events).</summary>
	public static MouseOrTouch currentTouch;
}
