/*
 * Lays out a label and a companion widget side by side along local x. Set zeroes both x positions,
 * then places the widget after the label or the label after the widget, with spacePos_ between
 * them. It records the total width and shifts the whole object left by half that width so the pair
 * is centered. Setting text_ reruns Set, and so does Start.
 */
using UnityEngine;

public class uWidgetWithLabel : MonoBehaviour {
	
	public float maxSize_
	{
		get
		{
			return totalSize_;
		}
	}
	
	public string text_
	{
		get
		{
			return labLabel_.text;
		}
		set
		{
			labLabel_.text = value;
			Set();
		}
	}
	
	public void Set()
	{
		// Resizing the label to its text first makes the width read below match the new text.
		labLabel_.MakePixelPerfect();
		
		Vector3 labelPos = labLabel_.transform.localPosition;
		Vector3 widgetPos = widget_.transform.localPosition;
		Vector3 Pos = this.transform.localPosition; 
		
		labelPos.x = widgetPos.x = 0;
		labLabel_.transform.localPosition = labelPos;
		widget_.transform.localPosition = widgetPos;
		
		// With the widget hidden, the label alone is centered whatever center_ is set to, and
		// totalSize_ keeps its previous value.
		if(widget_.cachedGameObject.activeSelf)
		{
			if(widgetDirection_ == eDirection.RIGHT)
			{
				widgetPos.x = labelPos.x + labLabel_.width + spacePos_;
				widget_.transform.localPosition = widgetPos;
				totalSize_ = widgetPos.x + widget_.width;
				// For example, with label width 80, spacePos_ 4 and widget width 20, the widget
				// lands at 84, totalSize_ is 104 and the object moves to x -52.
				if(center_)
					Pos.x = totalSize_ * 0.5f * -1.0f;
			}
			else
			{
				labelPos.x = widgetPos.x + widget_.width + spacePos_;
				labLabel_.transform.localPosition = labelPos;
				totalSize_ = labelPos.x + labLabel_.width;
				if(center_)
					Pos.x = totalSize_ * 0.5f * -1.0f;
			}
		}
		else
			Pos.x = labLabel_.width * 0.5f * -1.0f;
		
		this.transform.localPosition = Pos;
	}
	
	public void SetPos(Vector3 _pos)
	{
		this.transform.localPosition = _pos;
	}
	public Vector3 GetPos()
	{
		return this.transform.localPosition;
	}
	public void SetActive(bool _active)
	{
		this.gameObject.SetActive(_active);
	}
	void Start()
	{
		Set();
	}

	public UILabel labLabel_;
	public UIWidget widget_;
	[SerializeField] private eDirection widgetDirection_ = eDirection.LEFT;
	public float spacePos_; 
	private float totalSize_;
	public bool center_ = true;
	private enum eDirection
	{
		LEFT,//오른쪽에 위치한 라벨의 좌측에 이미지가 존재한다.
		RIGHT//왼쪽에 위치한 라벨의 우측에 이미지가 존재한다.
	}
}
