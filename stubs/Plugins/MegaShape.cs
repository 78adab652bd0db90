// Stand-in for the spline package behind MegaShape: a shape component holding splines (curves), each a
// list of knots joined by a Catmull-Rom curve, closed (a loop) or open. Points are asked for at a fraction of
// the curve (by length, or by knot segment) and the nearest fraction to a point is found, in world space.
// Knots are in the shape's local space (unit scale assumed for lengths). A prefab gives the splines as the
// shape object's children, in order, each child's own children being its knots at their local positions;
// `closed` on the shape applies to the splines read that way.
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MegaKnot
{
	public Vector3 p;
}

[System.Serializable]
public class MegaSpline
{
	const int k_Steps = 16;

	public List<MegaKnot> knots = new List<MegaKnot>();
	public bool closed;
	public float length;

	// Samples along the curve (local space) and the length run up to each.
	List<Vector3> samples_;
	List<float> dists_;

	int SegmentCount
	{
		get { return knots.Count < 2 ? 0 : (closed ? knots.Count : knots.Count - 1); }
	}

	Vector3 Knot(int i)
	{
		int n = knots.Count;
		if (closed)
			return knots[((i % n) + n) % n].p;
		return knots[System.Math.Clamp(i, 0, n - 1)].p;
	}

	// Uniform Catmull-Rom between knot seg and seg+1, t in 0..1.
	Vector3 Segment(int seg, float t)
	{
		Vector3 p0 = Knot(seg - 1), p1 = Knot(seg), p2 = Knot(seg + 1), p3 = Knot(seg + 2);
		float t2 = t * t, t3 = t2 * t;
		return 0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (3f * p1 - p0 - 3f * p2 + p3) * t3);
	}

	public float CalcLength()
	{
		samples_ = new List<Vector3>();
		dists_ = new List<float>();
		int segs = SegmentCount;
		if (segs == 0)
		{
			if (knots.Count == 1)
			{
				samples_.Add(knots[0].p);
				dists_.Add(0f);
			}
			length = 0f;
			return length;
		}
		float run = 0f;
		for (int s = 0; s < segs; s++)
		{
			for (int j = (s == 0 ? 0 : 1); j <= k_Steps; j++)
			{
				Vector3 q = Segment(s, j / (float)k_Steps);
				if (samples_.Count > 0)
					run += Vector3.Distance(samples_[samples_.Count - 1], q);
				samples_.Add(q);
				dists_.Add(run);
			}
		}
		length = run;
		return length;
	}

	internal void Ensure()
	{
		if (samples_ == null)
			CalcLength();
	}

	float Wrap(float alpha)
	{
		return closed ? Mathf.Repeat(alpha, 1f) : Mathf.Clamp01(alpha);
	}

	/// <summary>Local point at alpha: of the length (byLength) or of the knot segments.</summary>
	public Vector3 Interpolate(float alpha, bool byLength)
	{
		Ensure();
		if (samples_.Count == 0)
			return Vector3.zero;
		alpha = Wrap(alpha);
		if (!byLength || length <= 0f)
		{
			int segs = SegmentCount;
			if (segs == 0)
				return samples_[0];
			float f = alpha * segs;
			int seg = System.Math.Min(Mathf.FloorToInt(f), segs - 1);
			return Segment(seg, f - seg);
		}
		float d = alpha * length;
		int lo = 0, hi = dists_.Count - 1;
		while (hi - lo > 1)
		{
			int mid = (lo + hi) / 2;
			if (dists_[mid] <= d)
				lo = mid;
			else
				hi = mid;
		}
		float span = dists_[hi] - dists_[lo];
		float k = span > 0f ? (d - dists_[lo]) / span : 0f;
		return samples_[lo] + (samples_[hi] - samples_[lo]) * Mathf.Clamp01(k);
	}

	/// <summary>Fraction (by length) of the curve point nearest to the local point p.</summary>
	public float NearestAlpha(Vector3 p)
	{
		Ensure();
		if (samples_.Count < 2 || length <= 0f)
			return 0f;
		float best = float.MaxValue, bestDist = 0f;
		for (int i = 0; i < samples_.Count - 1; i++)
		{
			Vector3 a = samples_[i], ab = samples_[i + 1] - a;
			float sq = ab.sqrMagnitude;
			float t = sq > 0f ? Mathf.Clamp01(Vector3.Dot(p - a, ab) / sq) : 0f;
			float dd = (a + ab * t - p).sqrMagnitude;
			if (dd < best)
			{
				best = dd;
				bestDist = dists_[i] + (dists_[i + 1] - dists_[i]) * t;
			}
		}
		return Wrap(bestDist / length);
	}
}

public class MegaShape : MonoBehaviour
{
	public List<MegaSpline> splines = new List<MegaSpline>();
	public bool closed;

	List<MegaSpline> Splines
	{
		get
		{
			if (splines.Count == 0)
			{
				foreach (Transform child in transform)
				{
					MegaSpline spline = new MegaSpline();
					spline.closed = closed;
					foreach (Transform knot in child)
						spline.knots.Add(new MegaKnot { p = child.localPosition + child.localRotation * knot.localPosition });
					if (spline.knots.Count > 0)
						splines.Add(spline);
				}
			}
			return splines;
		}
	}

	public int CurveCount
	{
		get { return Splines.Count; }
	}

	public float GetCurveLength(int curve)
	{
		MegaSpline spline = Splines[curve];
		spline.Ensure();
		return spline.length;
	}

	/// <summary>World point at alpha on the curve; type true = alpha of the length, false = of the knot segments.</summary>
	public Vector3 InterpCurve3D(int curve, float alpha, bool type)
	{
		return transform.TransformPoint(Splines[curve].Interpolate(alpha, type));
	}

	/// <summary>Fraction (0..1, by length) of the curve point nearest to the world point p.</summary>
	public float FindNearestPointWorld(int curve, Vector3 p)
	{
		return Splines[curve].NearestAlpha(transform.InverseTransformPoint(p));
	}
}
