/*
 * Splits a string across two labels so its first or last character uses one label and the rest the
 * other, then places them side by side from x 0 with an optional gap. endPosX_ records where the
 * pair ends in the parent's space, and SetAlignCenter uses it to shift the object left by half.
 * Text of one character or less goes wholly to the big label.
 */
using UnityEngine;
using Revolt3;

public class uBoldLabel : MonoBehaviour
{
    public enum eBoldType
    {
        Big,

        Small
    }

    public enum eBoldPos
    {
        Front,

        End
    }

    public string bigText_
    {
        get { return labBig_.text; }
        set { labBig_.text = value; }
    }

    public string smallText_
    {
        get { return labSmall_.text; }
        set { labSmall_.text = value; }
    }

    public float endPosX_ { get; private set; }

    [SerializeField]
    UILabel labBig_;

    [SerializeField]
    UILabel labSmall_;

    bool front_;

    Vector3 vecBig_;

    Vector3 vecSmall_;

    public void Set(eBoldPos _pos, eBoldType _type, string _text, float _space = 0)
    {
        vecBig_ = labBig_.cachedTransform.localPosition;
        vecSmall_ = labSmall_.cachedTransform.localPosition;

        // Labels resize freely while text is set so the widths read below fit the new text;
        // ShrinkContent is restored at the end.
        labBig_.overflowMethod = UILabel.Overflow.ResizeFreely;
        labSmall_.overflowMethod = UILabel.Overflow.ResizeFreely;

        if (_text.Length > 1)
        {
            if (_pos == eBoldPos.Front)
            {
                if (_type == eBoldType.Big)
                {
                    labBig_.text = _text.Substring(0, 1);
                    labSmall_.text = _text.Substring(1);
                    labBig_.MakePixelPerfect();
                    labSmall_.MakePixelPerfect();

                    vecBig_.x = 0;
                    // Example: big label 30 wide with _space 4 puts the small label at x 34; with
                    // it 100 wide and the object at x 10, endPosX_ is 144.
                    vecSmall_.x = vecBig_.x + labBig_.width + _space;
                    endPosX_ = transform.localPosition.x + vecSmall_.x + labSmall_.width;
                }
                else
                {
                    labSmall_.text = _text.Substring(0, 1);
                    labBig_.text = _text.Substring(1);
                    vecSmall_.x = 0;
                    vecBig_.x = vecSmall_.x + labSmall_.width + _space;
                    endPosX_ = transform.localPosition.x + vecBig_.x + labBig_.width;
                }
            }
            else
            {
                if (_type == eBoldType.Big)
                {                                 
                    labBig_.text = _text.Substring(_text.Length - 1);
                    labSmall_.text = _text.Substring(0, _text.Length - 1);
                    labBig_.MakePixelPerfect();
                    labSmall_.MakePixelPerfect();

                    vecSmall_.x = 0;
                    vecBig_.x = vecSmall_.x + labSmall_.width + _space;
                    endPosX_ = transform.localPosition.x + vecBig_.x + labBig_.width;
                }
                else
                {
                    labSmall_.text = _text.Substring(_text.Length - 1);
                    labBig_.text = _text.Substring(0, _text.Length - 1);
                    vecBig_.x = 0;
                    vecSmall_.x = vecBig_.x + labBig_.width + _space;
                    endPosX_ = transform.localPosition.x + vecSmall_.x + labSmall_.width;
                }
            }
        }
        else
        {
            // Short text leaves the stored x positions as they were and endPosX_ at its previous
            // value.
            labBig_.text = _text;
            labSmall_.text = string.Empty;
        }

        labBig_.cachedTransform.localPosition = vecBig_;
        labSmall_.cachedTransform.localPosition = vecSmall_;

        labBig_.overflowMethod = UILabel.Overflow.ShrinkContent;
        labSmall_.overflowMethod = UILabel.Overflow.ShrinkContent;
    }

    public void SetAlignCenter()
    {
        Vector3 _pos = this.transform.localPosition;
        // Moves the object to minus half of endPosX_: with endPosX_ 144 the object goes to x -72.
        // endPosX_ already includes the object's x from when Set ran.
        _pos.x = endPosX_ * -0.5f;
        this.transform.localPosition = _pos;
    }

    public void Release()
    {
        labBig_ = null;
        labSmall_ = null;
    }

    private void OnDestroy()
    {
        Release();
    }

}
