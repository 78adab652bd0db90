using UnityEngine;

/// <summary>
/// A pooled marker on a track spline (ResourceManager.GetSplinePointByCursor). Release puts it back
/// out of whatever hierarchy it was attached to before it is queued.
/// </summary>
public class SplinePointByCursor : MonoBehaviour
{
    public void Release()
    {
        transform.parent = null;
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
    }
}
