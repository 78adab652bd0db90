// Stand-in for NGUI's scrolling and list parts: UIScrollView (moves its panel and clip offset when
// dragged, keeps the content within the panel on release, drives its scroll bars), UIProgressBar /
// UISlider / UIScrollBar (a 0..1 value that fills a filled foreground sprite and runs onChange),
// UIGrid (lays children out in cells), UIWrapContent (recycles a few children along a long list,
// reporting wrap and real indices), UICenterOnChild (centres the panel on a child at once) and
// SpringPanel (glides a panel to a position).
using System.Collections.Generic;
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted }

	public Movement movement = Movement.Horizontal;
	public bool restrictWithinPanel = true;
	public UIProgressBar horizontalScrollBar;
	public UIProgressBar verticalScrollBar;

	bool mPressed;

	/// <summary>Raised when a drag moves the view (wrap content listens) and when it ends (centre on child listens).</summary>
	internal event System.Action Moved;
	internal event System.Action DragFinished;

	public UIPanel panel { get { return GetComponent<UIPanel>(); } }

	public bool isDragging { get; private set; }

	public bool canMoveHorizontally { get { return movement == Movement.Horizontal || movement == Movement.Unrestricted; } }

	public bool canMoveVertically { get { return movement == Movement.Vertical || movement == Movement.Unrestricted; } }

	/// <summary>Starts (true) or ends (false) a touch on the view; ending a drag keeps the content in the panel.</summary>
	public void Press(bool pressed)
	{
		if (pressed)
		{
			mPressed = true;
			isDragging = false;
			return;
		}
		bool dragged = isDragging;
		mPressed = false;
		isDragging = false;
		if (!dragged) return;
		if (restrictWithinPanel && panel != null)
			panel.ConstrainTargetToBounds(transform, canMoveHorizontally, canMoveVertically);
		UpdateScrollbars();
		if (DragFinished != null) DragFinished();
	}

	/// <summary>A drag by delta (UI units) while pressed, along the axes the view allows.</summary>
	internal void Drag(Vector2 delta)
	{
		if (!mPressed || !enabled) return;
		isDragging = true;
		Vector3 move = new Vector3(canMoveHorizontally ? delta.x : 0f, canMoveVertically ? delta.y : 0f, 0f);
		UIPanel p = panel;
		if (p == null) return;
		p.cachedTransform.localPosition += move;
		p.clipOffset -= new Vector2(move.x, move.y);
		if (Moved != null) Moved();
		UpdateScrollbars();
	}

	/// <summary>Sets the scroll bars from where the clip area sits over the content (0: top/left).</summary>
	public void UpdateScrollbars()
	{
		UIPanel p = panel;
		Vector4 b;
		if (p == null || !NGUITools.LocalBounds(p.cachedTransform, transform, out b)) return;
		Vector4 r = p.LocalRect();
		if (horizontalScrollBar != null)
			SetBar(horizontalScrollBar, r.z - r.x, b.z - b.x, r.x - b.x);
		if (verticalScrollBar != null)
			SetBar(verticalScrollBar, r.w - r.y, b.w - b.y, b.w - r.w);
	}

	static void SetBar(UIProgressBar bar, float view, float content, float scrolled)
	{
		UIScrollBar sb = bar as UIScrollBar;
		if (content <= view)
		{
			if (sb != null) sb.barSize = 1f;
			bar.value = 0f;
			return;
		}
		if (sb != null) sb.barSize = view / content;
		bar.value = scrolled / (content - view);
	}
}

public class UIProgressBar : MonoBehaviour
{
	/// <summary>The bar whose onChange list is running.</summary>
	public static UIProgressBar current;

	[SerializeField] protected UIWidget mFG;
	[SerializeField] protected UIWidget mBG;
	[SerializeField] protected float mValue = 1f;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	public UIWidget foregroundWidget { get { return mFG; } set { mFG = value; } }

	public UIWidget backgroundWidget { get { return mBG; } set { mBG = value; } }

	/// <summary>0..1; a change fills a filled foreground sprite and runs onChange.</summary>
	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == mValue) return;
			mValue = v;
			UIBasicSprite fill = mFG as UIBasicSprite;
			if (fill != null && fill.type == UIBasicSprite.Type.Filled) fill.fillAmount = v;
			UIProgressBar before = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = before;
		}
	}

	/// <summary>The alpha of the bar's widgets (foreground first).</summary>
	public float alpha
	{
		get
		{
			if (mFG != null) return mFG.alpha;
			if (mBG != null) return mBG.alpha;
			return 1f;
		}
		set
		{
			if (mFG != null) mFG.alpha = value;
			if (mBG != null) mBG.alpha = value;
		}
	}
}

public class UISlider : UIProgressBar
{
}

public class UIScrollBar : UISlider
{
	[SerializeField] float mSize = 1f;

	public float barSize { get { return mSize; } set { mSize = Mathf.Clamp01(value); } }
}

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }
	public enum Sorting { None, Alphabetic }

	public Arrangement arrangement = Arrangement.Horizontal;
	public Sorting sorting = Sorting.None;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = true;
	public bool repositionNow;

	void Start() { Reposition(); }

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	/// <summary>Places the children in cells from the top-left: x by cellWidth, y down by cellHeight.</summary>
	public void Reposition()
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
		}
		if (sorting == Sorting.Alphabetic) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		for (int i = 0; i < list.Count; ++i)
		{
			int along = maxPerLine > 0 ? i % maxPerLine : i;
			int across = maxPerLine > 0 ? i / maxPerLine : 0;
			float z = list[i].localPosition.z;
			list[i].localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * along, -cellHeight * across, z)
				: new Vector3(cellWidth * across, -cellHeight * along, z);
		}
	}

	/// <summary>Moves the panel above so the grid's content stays inside its clip area.</summary>
	public void ConstrainWithinPanel()
	{
		UIPanel p = NGUITools.FindInParents<UIPanel>(transform);
		if (p == null) return;
		UIScrollView sv = p.GetComponent<UIScrollView>();
		p.ConstrainTargetToBounds(transform, sv == null || sv.canMoveHorizontally, sv == null || sv.canMoveVertically);
		if (sv != null) sv.UpdateScrollbars();
	}
}

public class UIWrapContent : MonoBehaviour
{
	public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

	public int itemSize = 100;
	/// <summary>The range of real indices items may wrap to; no limit when both are equal.</summary>
	public int minIndex;
	public int maxIndex;
	public OnInitializeItem onInitializeItem;

	readonly List<Transform> mChildren = new List<Transform>();
	Vector2 mLastOffset;
	UIScrollView mScroll;

	bool horizontal
	{
		get
		{
			UIScrollView sv = NGUITools.FindInParents<UIScrollView>(transform);
			return sv == null || sv.movement != UIScrollView.Movement.Vertical;
		}
	}

	void Start()
	{
		mScroll = NGUITools.FindInParents<UIScrollView>(transform);
		if (mScroll != null) mScroll.Moved += OnMoved;
		SortBasedOnScrollMovement();
		WrapContent();
	}

	void OnDestroy()
	{
		if (mScroll != null) mScroll.Moved -= OnMoved;
	}

	void OnMoved()
	{
		if (enabled) WrapContent();
	}

	void Update()
	{
		UIPanel p = NGUITools.FindInParents<UIPanel>(transform);
		if (p != null && p.clipOffset != mLastOffset) WrapContent();
	}

	/// <summary>Orders the children by position along the scroll axis, then lines them up from 0.</summary>
	public void SortBasedOnScrollMovement()
	{
		Collect();
		if (horizontal) mChildren.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
		else mChildren.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
		ResetChildPositions();
	}

	/// <summary>Orders the children by name, then lines them up from 0.</summary>
	public void SortAlphabetically()
	{
		Collect();
		mChildren.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		ResetChildPositions();
	}

	void Collect()
	{
		mChildren.Clear();
		for (int i = 0; i < transform.childCount; ++i) mChildren.Add(transform.GetChild(i));
	}

	// Child i goes to i * itemSize to the right (horizontal) or down (vertical), and is initialised.
	void ResetChildPositions()
	{
		bool h = horizontal;
		for (int i = 0; i < mChildren.Count; ++i)
		{
			Transform t = mChildren[i];
			t.localPosition = h ? new Vector3(i * itemSize, 0f, 0f) : new Vector3(0f, -i * itemSize, 0f);
			UpdateItem(t, i);
		}
	}

	/// <summary>
	/// Items that have gone more than half the run's length past the centre of the panel's view jump
	/// to the other end and are initialised for their new real index, if it is within the range.
	/// The scroll view keeps its content within the panel only once an end of the range is reached.
	/// </summary>
	public void WrapContent()
	{
		UIPanel p = NGUITools.FindInParents<UIPanel>(transform);
		if (p == null || mChildren.Count == 0) return;
		mLastOffset = p.clipOffset;
		Vector3[] corners = p.worldCorners;
		Vector3 center = transform.InverseTransformPoint((corners[0] + corners[2]) * 0.5f);
		bool h = horizontal;
		float extents = itemSize * mChildren.Count * 0.5f;
		bool allWithinRange = true;
		for (int pass = 0, moved = 1; moved > 0 && pass <= mChildren.Count; ++pass)
		{
			moved = 0;
			allWithinRange = true;
			for (int i = 0; i < mChildren.Count; ++i)
			{
				Transform t = mChildren[i];
				Vector3 pos = t.localPosition;
				float distance = h ? pos.x - center.x : pos.y - center.y;
				float shift = distance < -extents ? extents * 2f : distance > extents ? -extents * 2f : 0f;
				if (shift == 0f) continue;
				if (h) pos.x += shift;
				else pos.y += shift;
				int real = RealIndex(pos, h);
				if (minIndex != maxIndex && (real < minIndex || real > maxIndex))
				{
					allWithinRange = false;
					continue;
				}
				t.localPosition = pos;
				UpdateItem(t, i);
				++moved;
			}
		}
		UIScrollView sv = NGUITools.FindInParents<UIScrollView>(transform);
		if (sv != null) sv.restrictWithinPanel = !allWithinRange;
	}

	// Horizontal lists count to the right from 0; vertical ones count downwards from 0.
	int RealIndex(Vector3 pos, bool h)
	{
		return h ? (int)System.Math.Round(pos.x / itemSize) : -(int)System.Math.Round(pos.y / itemSize);
	}

	void UpdateItem(Transform item, int index)
	{
		if (onInitializeItem != null)
			onInitializeItem(item.gameObject, index, RealIndex(item.localPosition, horizontal));
	}
}

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public OnCenterCallback onCenter;

	public GameObject centeredObject { get; private set; }

	UIScrollView mScrollView;

	void Start()
	{
		mScrollView = NGUITools.FindInParents<UIScrollView>(transform);
		if (mScrollView != null) mScrollView.DragFinished += OnDragFinished;
		Recenter();
	}

	void OnDestroy()
	{
		if (mScrollView != null) mScrollView.DragFinished -= OnDragFinished;
	}

	void OnDragFinished()
	{
		if (enabled) Recenter();
	}

	/// <summary>Centres on the active child nearest the centre of the panel's view.</summary>
	public void Recenter()
	{
		UIPanel p = NGUITools.FindInParents<UIPanel>(transform);
		if (p == null) return;
		Vector3[] corners = p.worldCorners;
		Vector3 center = (corners[0] + corners[2]) * 0.5f;
		Transform closest = null;
		float best = float.MaxValue;
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeInHierarchy) continue;
			float d = (t.position - center).sqrMagnitude;
			if (d < best)
			{
				best = d;
				closest = t;
			}
		}
		if (closest != null) CenterOn(closest);
	}

	/// <summary>Moves the panel (clip offset the other way) at once so target sits at the view's centre; then onCenter.</summary>
	public void CenterOn(Transform target)
	{
		UIPanel p = NGUITools.FindInParents<UIPanel>(transform);
		if (p == null || target == null) return;
		UIScrollView sv = NGUITools.FindInParents<UIScrollView>(transform);
		Vector3[] corners = p.worldCorners;
		Transform pt = p.cachedTransform;
		Vector3 offset = pt.InverseTransformPoint(target.position) - pt.InverseTransformPoint((corners[0] + corners[2]) * 0.5f);
		if (sv != null && !sv.canMoveHorizontally) offset.x = 0f;
		if (sv != null && !sv.canMoveVertically) offset.y = 0f;
		offset.z = 0f;
		pt.localPosition -= offset;
		p.clipOffset += new Vector2(offset.x, offset.y);
		if (sv != null) sv.UpdateScrollbars();
		centeredObject = target.gameObject;
		if (onCenter != null) onCenter(centeredObject);
	}
}

public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target;
	public float strength = 10f;
	public OnFinished onFinished;

	/// <summary>Glides the panel on go to local position pos (its clip offset following the other way).</summary>
	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}

	void Update()
	{
		UIPanel p = GetComponent<UIPanel>();
		Transform t = transform;
		Vector3 before = t.localPosition;
		Vector3 after = before + (target - before) * (1f - (float)System.Math.Exp(-strength * Time.unscaledDeltaTime));
		bool done = (after - target).sqrMagnitude < 0.01f;
		if (done) after = target;
		t.localPosition = after;
		if (p != null) p.clipOffset += new Vector2(before.x - after.x, before.y - after.y);
		if (done)
		{
			enabled = false;
			if (onFinished != null) onFinished();
		}
	}
}
