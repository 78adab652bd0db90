/*
 * Toggles two end arrows from a scroll bar value. At the max end only the max arrow is hidden, and
 * at the min end only the min arrow. In between both show.
 */
using UnityEngine;

public class uArrow_Dual : MonoBehaviour
{
    #region SerializeField
    [SerializeField]
    UIScrollBar scrollBar_;

    [SerializeField]
    GameObject minArrow_;

    [SerializeField]
    GameObject maxArrow_;
    #endregion

    /// <summary>
    /// 스크롤바값에 따라 활성화, 비활성화되는 화살표
    /// </summary>
    public void SetArrow()
    {
        if (scrollBar_.value >= 0.99f)
        {
            maxArrow_.SetActive(false);
        }
        else if (scrollBar_.value <= 0.02f)
        {
            minArrow_.SetActive(false);
        }
        else
        {
            maxArrow_.SetActive(true);
            minArrow_.SetActive(true);
        }
    }
}
