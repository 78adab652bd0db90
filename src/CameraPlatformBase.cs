using UnityEngine;
using Revolt3;
using Revolt3.Car;

/// <summary>
/// The race camera's rig: it follows its target car from one of the views (offsets in the car's
/// space) and feeds the car's speed and nitro to the blur effect on the same camera. Without a
/// target it stays where it was put (the fly-through moves it).
/// </summary>
[RequireComponent(typeof(Camera))]
public class CameraPlatformBase : MonoBehaviour
{
    [SerializeField] private Vector3[] viewOffsets_ = new Vector3[0];
    [SerializeField] private float lookHeight_ = 1.0f;

    private Camera camera_ = null;
    private OutCircleBlur blur_ = null;
    private CarController target_ = null;
    private int view_ = 0;

    public bool UseNitro { get { return target_ != null && target_.UseNitro; } }

    public Camera GetCamera()
    {
        if (camera_ == null)
        {
            camera_ = GetComponent<Camera>();
        }
        return camera_;
    }

    public void SetTarget(CarController _target)
    {
        target_ = _target;
        if (blur_ == null)
        {
            blur_ = GetComponent<OutCircleBlur>();
        }
        if (blur_ != null)
        {
            blur_.InitShader();
        }
    }

    /// <summary>
    /// Steps to the next view, back to the first after the last.
    /// </summary>
    public void NextView()
    {
        if (viewOffsets_.Length > 0)
        {
            view_ = (view_ + 1) % viewOffsets_.Length;
        }
    }

    void LateUpdate()
    {
        if (target_ == null)
        {
            return;
        }

        Transform tr = target_.transform;
        Vector3 offset = viewOffsets_.Length > 0 ? viewOffsets_[view_] : new Vector3(0f, 3f, -7f);
        Vector3 pos = tr.TransformPoint(offset);
        // Chase views look at the car; a view from the car itself looks ahead of it.
        Vector3 look = tr.position + Vector3.up * lookHeight_ + (offset.z >= 0f ? tr.forward * (offset.z + 10f) : Vector3.zero);

        transform.position = pos;
        if ((look - pos).sqrMagnitude > 0.0001f)
        {
            transform.rotation = Quaternion.LookRotation(look - pos);
        }

        if (blur_ != null && blur_.enabled)
        {
            blur_.UpdateShader(this);
        }
    }
}
