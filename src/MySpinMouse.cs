using UnityEngine;

/// <summary>
/// The drag area over the lobby's 3D view: dragging turns the target (the camera pivot around the
/// car), sideways about the up axis and up/down about its own x axis, within the x limits when
/// they are on. The showroom uses the same area in its own mode.
/// </summary>
public class MySpinMouse : MonoBehaviour
{
	[SerializeField] private float speed_ = 0.3f;		// degrees per UI unit dragged

	private Transform target_;
	private bool useLimitX_;
	private float minX_;
	private float maxX_;

	public bool isShowroom { get; private set; }

	public void SetTarget(Transform _target)
	{
		target_ = _target;
	}

	/// <summary>
	/// Keeps the target's x rotation between _min and _max degrees while _use is on.
	/// </summary>
	public void SetLimitX(bool _use, float _min, float _max)
	{
		useLimitX_ = _use;
		minX_ = _min;
		maxX_ = _max;

		if (target_ != null)
			Rotate(0f, 0f);
	}

	public void SetShowroom(bool _showroom)
	{
		isShowroom = _showroom;
	}

	void OnDrag(Vector2 _delta)
	{
		if (target_ == null)
			return;

		Rotate(_delta.x * speed_, -_delta.y * speed_);
	}

	private void Rotate(float _y, float _x)
	{
		Vector3 angles = target_.localEulerAngles;

		// Euler angles come back in 0..360; the limit works on -180..180.
		float x = angles.x > 180f ? angles.x - 360f : angles.x;
		x += _x;
		if (useLimitX_)
			x = Mathf.Clamp(x, minX_, maxX_);

		target_.localEulerAngles = new Vector3(x, angles.y + _y, angles.z);
	}
}
