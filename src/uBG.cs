/*
 * Stretches its widget, and a box collider if there is one, to two units larger than the UI area
 * in each direction. A click closes the top SubUI through the UI manager.
 */
using UnityEngine;

/// <summary>
/// UI 영역 풀스크린 처리 컴포넌트
/// </summary>
public class uBG : MonoBehaviour
{
    private UIWidget widget_;

    //---------------------------------------------------------------------
    // Set Process
    //---------------------------------------------------------------------
    private void Awake()
    {
        widget_ = GetComponent<UIWidget>();
        if (widget_ == null)
        {
            return;
        }

        // Sized from the UI design size, not the screen size; the extra 2 units leave no gap at
        // the edges.
        widget_.width = Values.GetUIWidth() + 2;
        widget_.height = Values.GetUIHeight() + 2;

        BoxCollider cBC = GetComponent<BoxCollider>();
        if (cBC != null)
        {
            cBC.size = Values.Vector3Set(Values.GetUIWidth() + 2, Values.GetUIHeight() + 2, 0);
        }
    }

    public void OnClick_Close()
    {
        if (UISystem.UIManager.Instance != null)
        {
            // Closes one SubUI and reopens the one below; the call does nothing while a SubUI
            // transition runs.
            UISystem.UIManager.Instance.CloseSubUI();
        }
    }
}
