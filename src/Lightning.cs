/*
 * Draws a jagged line from this object to a target every frame through the attached LineRenderer.
 * The end point, both widths and every inner vertex are picked again at random each frame, so the
 * shape flickers. SetTarget switches the GameObject on or off, LateUpdate builds the line only
 * while a target is set, and an optional light follows the chosen end point.
 */
using UnityEngine;

public class Lightning : MonoBehaviour
{
	[System.NonSerialized] LineRenderer lineRenderer_ = null;

	[SerializeField] private Transform target_ = null;
	/// <summary>
	/// Per-axis random spread of each inner vertex around the previous vertex plus one even step
	/// toward the end.
	/// </summary>
	[SerializeField] private float maxDeviate_ = 2.0f;
	[SerializeField] private float miterPerVertices_ = 1.0f;
	/// <summary>
	/// The end point is drawn inside a box of plus or minus this value per axis around the target,
	/// so 5 gives a 10-unit cube.
	/// </summary>
	[SerializeField] private float endPointRangeMinMax_ = 5.0f;
	[SerializeField] private float lightningStartWidthMin_ = 1.0f;
	[SerializeField] private float lightningStartWidthMax_ = 1.0f;
	[SerializeField] private float lightningEndWidthMin_ = 1.0f;
	[SerializeField] private float lightningEndWidthMax_ = 1.0f;

	[SerializeField] private Light endLight;


    [System.NonSerialized]
    private Vector3 endPoint_ = Vector3.zero;

	public void Start()
	{
		lineRenderer_ = GetComponent<LineRenderer>();
		if (lineRenderer_ == null)
		{
			return ;
		}
	}

	/// <summary>
	/// Turning the GameObject on or off also starts or stops LateUpdate, so a null target hides the
	/// line at once.
	/// </summary>
	public void SetTarget(Transform _Target)
	{
		target_ = _Target ;
		
		if ( target_ != null )
		{
			gameObject.SetActive( true );
		}
		else
		{
			gameObject.SetActive( false );
		}
	}
	
	private void LateUpdate()
	{
		if (target_ == null)
		{
			gameObject.SetActive (false);
			return  ;
		}

		Vector3 startPoint = transform.position;
		endPoint_ = target_.transform.position;
		endPoint_.x = UnityEngine.Random.Range(endPoint_.x - endPointRangeMinMax_, endPoint_.x + endPointRangeMinMax_);
		endPoint_.y = UnityEngine.Random.Range(endPoint_.y - endPointRangeMinMax_, endPoint_.y + endPointRangeMinMax_);
		endPoint_.z = UnityEngine.Random.Range(endPoint_.z - endPointRangeMinMax_, endPoint_.z + endPointRangeMinMax_);
		float distance = Vector3.Distance(endPoint_, startPoint);

		// Example: a distance of 7.9 with miterPerVertices_ 1.0 gives (int)7.9 = 7 vertices. The
		// floor of 2 keeps a start and an end even at zero distance.
		int vertexCount = Mathf.Max(2, (int)(distance * miterPerVertices_));
		float lightningStartWidth = UnityEngine.Random.Range(lightningStartWidthMin_, lightningStartWidthMax_);
		float lightningEndWidth = UnityEngine.Random.Range(lightningEndWidthMin_, lightningEndWidthMax_);

		lineRenderer_.SetVertexCount (vertexCount);
		lineRenderer_.SetWidth (lightningStartWidth, lightningEndWidth);

		Vector3 prevPos = startPoint;
		Vector3 curPos = Vector3.zero;
		float xDistanceSec = (endPoint_.x - startPoint.x) / vertexCount;
		float yDistanceSec = (endPoint_.y - startPoint.y) / vertexCount;
		float zDistanceSec = (endPoint_.z - startPoint.z) / vertexCount;

		lineRenderer_.SetPosition (0, startPoint);
		for (int i = 1; i < vertexCount; i++)
		{
			// Each vertex is drawn relative to the previous one rather than the straight line, so
			// the offsets add up like a random walk.
			curPos.x = UnityEngine.Random.Range(prevPos.x - maxDeviate_ + xDistanceSec, prevPos.x + maxDeviate_ + xDistanceSec);
			curPos.y = UnityEngine.Random.Range(prevPos.y - maxDeviate_ + yDistanceSec, prevPos.y + maxDeviate_ + yDistanceSec);
			curPos.z = UnityEngine.Random.Range(prevPos.z - maxDeviate_ + zDistanceSec, prevPos.z + maxDeviate_ + zDistanceSec);
			
			lineRenderer_.SetPosition (i, curPos);
			prevPos = curPos;
		}
		// Replaces the walk's last vertex so the line always ends exactly on endPoint_.
		lineRenderer_.SetPosition (vertexCount - 1, endPoint_);

		if ( endLight )	{	endLight.transform.position = endPoint_;	}
	}
}
