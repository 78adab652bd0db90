using UnityEngine;

/// <summary>
/// A pooled marker of a car's point on the track spline (ResourceManager.GetSplineCarPoint). Release
/// puts it back out of whatever hierarchy it was attached to before it is queued.
/// </summary>
public class SplineCarPoint : MonoBehaviour
{
    public void Release()
    {
        transform.parent = null;
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
    }
}
