/*
 * Colours a race mode button as selected or not selected. The box, background and gradation
 * colours come from two-entry arrays.
 */
using MyData.Data;

using UnityEngine;

namespace UISystem.Mode
{
    public class uRaceModeBtn : MonoBehaviour
    {
        [SerializeField]
        private UISprite box_;
        [SerializeField]
        private UISprite bg_;
        [SerializeField]
        private UISprite gradation_;
        [SerializeField]
        private TweenAlpha tw_select_;
        [SerializeField]
        private UILabel labName_;
        [SerializeField]
        private UISprite icon_;

        [SerializeField]
        private Color notSelectColor_;

        [SerializeField]
        private Color[] boxColor_ = new Color[2];
        [SerializeField]
        private Color[] bgColor_ = new Color[2];
        [SerializeField]
        private Color[] gradationColor_ = new Color[2];

        /// <summary>
        /// These values index the colour arrays: Select is 0 and NotSelect is 1, so each array
        /// needs two entries.
        /// </summary>
        enum eState
        {
            Select,
            NotSelect,
        }

        public void Select(bool _select)
        {
            // The select tween is disabled on every call, so it stops animating whether or not the
            // button is selected.
            tw_select_.enabled = false;
            if (_select) {
                // When selected, the name and icon turn white; when not selected, they take
                // notSelectColor_.
                labName_.color = icon_.color = Values.white_;
                box_.color = boxColor_[(int)eState.Select];
                bg_.color = bgColor_[(int)eState.Select];
                gradation_.color = gradationColor_[(int)eState.Select];
            }
            else {
                box_.color = boxColor_[(int)eState.NotSelect];
                bg_.color = bgColor_[(int)eState.NotSelect];
                gradation_.color = gradationColor_[(int)eState.NotSelect];
                labName_.color = icon_.color = notSelectColor_;
            }
        }

    }
}
