using UnityEngine;

namespace UISystem.Stage
{
	/// <summary>
	/// The steering wheel or the slide pad: dragging while pressed moves its value by the drag's
	/// horizontal pixels (clamped to ±maxValue_); let go, it springs back to the centre. The wheel
	/// shows its value as its own z rotation, a drag to the right turning it clockwise.
	/// </summary>
	public class uRaceHandle : MonoBehaviour
	{
		[SerializeField] bool isWheel_ = false;
		[SerializeField] float perPixel_ = 1.0f;		// value per pixel dragged to the right
		[SerializeField] float maxValue_ = 100.0f;
		[SerializeField] float returnSpeed_ = 300.0f;	// value per second back to the centre

		public bool IsPressed { get; private set; }
		/// <summary>Degrees (wheel, + counter-clockwise) or pixels (slide, + right).</summary>
		public float Value { get; private set; }

		void OnPress(bool _press)
		{
			IsPressed = _press;
		}

		void OnDrag(Vector2 _delta)
		{
			if (!IsPressed)
			{
				return;
			}

			SetValue(Mathf.Clamp(Value + _delta.x * perPixel_, -maxValue_, maxValue_));
		}

		void Update()
		{
			if (!IsPressed && Value != 0.0f)
			{
				SetValue(Mathf.MoveTowards(Value, 0.0f, returnSpeed_ * Time.deltaTime));
			}
		}

		void OnDisable()
		{
			Center();
		}

		public void Center()
		{
			IsPressed = false;
			SetValue(0.0f);
		}

		void SetValue(float _value)
		{
			Value = _value;
			if (isWheel_)
			{
				transform.localRotation = Quaternion.Euler(0.0f, 0.0f, _value);
			}
		}
	}
}
