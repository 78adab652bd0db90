/*
 * Moves a thumb along one axis in proportion to a slider's value and shows that value as a whole
 * percentage.
 */
using UnityEngine;

public class uSliderThumb : MonoBehaviour
{
	private enum eType
	{
		Horizontal,// 가로바.
		Vertical,// 세로바.
	}

	[SerializeField]
	private eType type_;
	[SerializeField]
	private float endPos_;
	[SerializeField]
	private UISlider slider_;
	[SerializeField]
	private UILabel labValue_;

	private Vector3 myPos_;
	private Transform myTrans_;

	void Awake()
	{
		myTrans_ = transform;
	}

	public void ChangeValue()
	{
		myPos_ = myTrans_.localPosition;
		if (type_ == eType.Horizontal) {
			// E.g. endPos_ 200 and value 0.25 put the thumb at 50; the other axis keeps its
			// current position.
			myPos_.x = endPos_ * slider_.value;
		}
		else {
			myPos_.y = endPos_ * slider_.value;
		}
		myTrans_.localPosition = myPos_;
		if (labValue_ != null) {
			// A value of 0.256 shows as 26.
			labValue_.text = (slider_.value * 100.0f).ToString("0");
		}
	}
}
