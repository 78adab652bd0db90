/*
 * Opens a gap of spaces in a label right after a given substring and moves a separate object into
 * that gap. A copy label with the same font measures the width of one space and of the text from
 * the line start to the gap, following line breaks in the wrapped text. Init turns this helper on
 * for the measuring and off again at the end.
 */
using UnityEngine;

// 하나의 UILabel에 특정 문자열 위치에 공간을 띄우고, 다른 오브젝트를 넣는 기능.
public class uObjectLabel : MonoBehaviour
{
	private Transform objTra_;

	private float objSize_;
	private int objIndex_;
	private UILabel oriLab_;
	[SerializeField] private UILabel copyLab_;
	/// <summary>
	/// Width of a single space in the original label's font, measured through the copy.
	/// </summary>
	private float blankSize_;

	public void Init(Transform _traObject, float _objSize, UILabel _lab, string _valueText)
	{
		gameObject.SetActive(true);

		objSize_ = _objSize;
		objTra_ = _traObject;
		SetUILabel(_lab);
		SetObjText(_valueText);

		gameObject.SetActive(false);
	}

	public void SetObjectSize(float _objSize)
	{
		objSize_ = _objSize;
	}

	public void SetUILabel(UILabel _lab)
	{
		oriLab_ = _lab;
		copyLab_.transform.position = oriLab_.transform.position;
		copyLab_.trueTypeFont = oriLab_.trueTypeFont;
		copyLab_.fontSize = oriLab_.fontSize;
		// ResizeFreely makes the copy's size follow its text, so localSize gives the text width.
		copyLab_.overflowMethod = UILabel.Overflow.ResizeFreely;
		copyLab_.transform.position = oriLab_.transform.position;
		copyLab_.text = " ";
		blankSize_ = copyLab_.localSize.x;
	}

	// Label text 입력
	public void SetObjText(string _str)
	{
		// 기존 UILabel에 빈 공간 만들기.
		objIndex_ = oriLab_.text.IndexOf(_str);
		objIndex_ += _str.Length;
		// Enough spaces to cover the object, rounded up; e.g. a 50-wide object with 12-wide spaces
		// needs 5.
		int l_space = (int)System.Math.Ceiling(objSize_ / blankSize_);
		string l_blank = string.Empty;
		for (var i = 0; i < l_space; ++i) { l_blank += " "; }
		oriLab_.text = oriLab_.text.Insert(objIndex_, l_blank);

		// 복제할 Label위치 구하기
		Vector3 l_pos = copyLab_.transform.localPosition;
		// processedText is the label's wrapped text, so the substring is searched again after the
		// inserted spaces may have moved line breaks.
		string l_text = oriLab_.processedText;
		objIndex_ = l_text.IndexOf(_str);
		// If the substring cannot be found in the wrapped text, the object is hidden and not
		// placed.
		if (objIndex_ < 0) {
			objTra_.gameObject.SetActive(false);
			return;
		}
		int l_lastBreak = l_text.Substring(0, objIndex_).LastIndexOf('\n');
		// l_lines counts the line breaks before the substring, and only the line holding it and
		// the lines after it are kept.
		int l_lines = l_text.Substring(0, objIndex_).Split('\n').Length - 1;
		l_text = oriLab_.processedText.Substring(l_lastBreak + 1);
		// Each line break before the string drops the copy down one line.
		if (l_lastBreak > -1) { l_pos.y -= copyLab_.localSize.y * l_lines; }
		copyLab_.text = l_text;
		// Shifts the copy by half the width difference between the two labels.
		l_pos.x += (oriLab_.localSize.x - copyLab_.localSize.x) * 0.5f;

		// 복제할 Label에 텍스트 입력, 위치조절
		copyLab_.transform.localPosition = l_pos;
		objIndex_ = l_text.IndexOf(_str);
		objIndex_ += _str.Length;
		 int l_firstBreak = l_text.IndexOf('\n');
		// 줄바꿈한 곳에서는 좌상단을 기준으로 위치계산.
		if (l_firstBreak >= 0) {
			copyLab_.pivot = UIWidget.Pivot.Top;
			copyLab_.text = l_text.Substring(0, l_firstBreak);
			copyLab_.MakePixelPerfect();
		}
		copyLab_.pivot = UIWidget.Pivot.TopLeft;
		// The copy now holds the text from the line start through the substring, so its width is
		// the gap's x offset from the line start.
		copyLab_.text = l_text.Substring(0, objIndex_);

		// 왼쪽(기준 문자열 시작부분에) 오브젝트 위치를 조절하고 맞지 않는 부분을 중앙정렬시킴.
		Vector3 l_objPos = objTra_.localPosition;
		l_objPos.x = l_pos.x + copyLab_.localSize.x;
		var l_maxPosX = oriLab_.transform.localPosition.x + oriLab_.localSize.x - objSize_;
		// E.g. an object 30 past the limit moves left by 15, and the label moves left by the same
		// 15.
		if (l_objPos.x > l_maxPosX) {
			var l_addPos = (l_objPos.x - l_maxPosX) * 0.5f;
			l_objPos.x -= l_addPos;
			var l_labPos = oriLab_.transform.localPosition;
			l_labPos.x -= l_addPos;
			oriLab_.transform.localPosition = l_labPos;
		}
		// The object takes the same downward line offset as the copy.
		l_objPos.y += l_pos.y;
		objTra_.localPosition = l_objPos;
	}
}
