using UnityEngine;

/// <summary>
/// Centres a row of widgets on this object's place: the row runs from the leftmost visible widget
/// under this object to lastWidget_ (or to the rightmost visible widget when none is given), and
/// Set moves this object so the middle of the row sits where this object was first placed.
/// </summary>
public class uAlignCenter : MonoBehaviour
{
	public UIWidget lastWidget_;

	private bool hasOrigin_ = false;
	private Vector3 origin_;

	public void Set()
	{
		if (hasOrigin_ == false)
		{
			origin_ = transform.localPosition;
			hasOrigin_ = true;
		}

		float left = float.MaxValue;
		float right = float.MinValue;
		UIWidget[] widgets = GetComponentsInChildren<UIWidget>();
		for (int i = 0; i < widgets.Length; ++i)
		{
			left = Mathf.Min(left, EdgeX(widgets[i], 0f));
			if (lastWidget_ == null)
				right = Mathf.Max(right, EdgeX(widgets[i], 1f));
		}
		if (widgets.Length == 0)
			return;

		if (lastWidget_ != null)
			right = EdgeX(lastWidget_, 1f);

		// The widgets are under this object, so their edges here do not move with it.
		Vector3 pos = origin_;
		pos.x -= (left + right) * 0.5f * transform.localScale.x;
		transform.localPosition = pos;
	}

	/// <summary>
	/// The x of the widget's left (_side 0) or right (_side 1) edge in this object's space.
	/// </summary>
	private float EdgeX(UIWidget _widget, float _side)
	{
		float pivotX = ((int)_widget.pivot % 3) * 0.5f;
		Vector3 edge = new Vector3((_side - pivotX) * _widget.width, 0f, 0f);
		return transform.InverseTransformPoint(_widget.cachedTransform.TransformPoint(edge)).x;
	}
}
