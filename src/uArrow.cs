/*
 * Shows a scroll hint arrow beside a scroll bar. SetArrow hides it when the list fits, the bar is
 * faded out or the bar is at the end. Near the start it points down, and in between it turns to
 * follow the direction the bar last moved, using the value kept from the previous call.
 * SetTopArrow and SetBottomArrow only show or hide it at one edge. Release drops the references on
 * destroy.
 */
#define _LIVE
using UnityEngine;

public class uArrow : MonoBehaviour
{
    #region SerializeField
    [SerializeField]
    UIScrollBar scrollBar_;

    [SerializeField]
    Transform arrow_;
    #endregion

    GameObject objArrow_;

    [SerializeField]
    GameObject arrowBg_;

    /// <summary>
    /// Bar value from the previous SetArrow call; the direction is the change from it, so SetArrow
    /// must run on each bar change. The early return leaves it unchanged.
    /// </summary>
    float scrollValue;

    Vector3 arrowDown_ = new Vector3(0, 0, 90);

    Vector3 arrowUp_ = new Vector3(0, 0, -90);

    /// <summary>
    /// 스크롤바값에 따라 위치조정하는 화살표
    /// </summary>
    public void SetArrow()
    {

        if (objArrow_ == null)
        {
            objArrow_ = arrow_.gameObject;
        }

        //아이템이 많지 않을때 스크롤 바가 0.99가 넘거나 alpha값이 0.1보다 작으면 꺼준다.
        if (scrollBar_.barSize > 0.99 || scrollBar_.alpha < 0.1)
        {
            objArrow_.SetActive(false);
            arrowBg_.SetActive(false);
            return;
        }

        if (scrollBar_.value >= 0.99f)
        {
            arrowBg_.SetActive(false);
            objArrow_.SetActive(false);
        }
        else if (scrollBar_.value < 0.1)
        {
            // Near the start the arrow is shown pointing down, to the rest of the list.
            arrowBg_.SetActive(true);
            objArrow_.SetActive(true);
            arrow_.localEulerAngles = arrowDown_;
        }
        else
        {
            arrowBg_.SetActive(true);
            objArrow_.SetActive(true);

            // A dead zone of 0.0004 ignores tiny moves, and the arrow keeps its last rotation:
            // 0.5000 to 0.5003 leaves it, while 0.50 to 0.51 points it down.
            if (scrollBar_.value - scrollValue > 0.0004f)
            {
                arrow_.localEulerAngles = arrowDown_;
            }
            else if (scrollBar_.value - scrollValue < -0.0004f)
            {
                arrow_.localEulerAngles = arrowUp_;
            }
        }

        scrollValue = scrollBar_.value;
    }

    public void SetTopArrow()
    {
        if (objArrow_ == null)
        {
            objArrow_ = arrow_.gameObject;
        }

        if (scrollBar_.value < 0.1f)
        {
            objArrow_.SetActive(false);
            arrowBg_.SetActive(false);
        }
        else
        {
            arrowBg_.SetActive(true);
            objArrow_.SetActive(true);
        }
    }

    public void SetBottomArrow()
    {
        if (objArrow_ == null)
        {
            objArrow_ = arrow_.gameObject;
        }

        if (scrollBar_.value > 0.99f)
        {
            objArrow_.SetActive(false);
            arrowBg_.SetActive(false);
        }
        else
        {
            arrowBg_.SetActive(true);
            objArrow_.SetActive(true);
        }
    }

    #region 릴리즈
    public void Release()
    {
        scrollBar_ = null;
        arrow_ = null;
        objArrow_ = null;
        arrowBg_ = null;
    }

    private void OnDestroy()
    {
        Release();
    }
    #endregion
}
