/*
 * Shows one car stat as a title, a numeric value and a bar. The serialized type_ picks which
 * UIState field, which global min and max constants and which title string are used. Awake records
 * the bar's design widths and Start sets the title. Set then rounds the current and max values and
 * shortens the bar to match where the max stat sits in the global range. It then fills the bar by
 * where the current value sits between the global minimum and that max.
 */
using UnityEngine;
using Revolt3;
using Revolt3.Car;

namespace UISystem
{
    public class uCarStateItem : MonoBehaviour
    {
        protected enum StateType
        {
            TOP_SPEED,
            ACCELERATION,
            HANDLING,
            NITRO
        }

        #region SerializeField
        [SerializeField]
        protected StateType type_;

        [SerializeField]
        UILabel labTitle_;

        [SerializeField]
        protected UILabel labValue_;

        [SerializeField]
        protected UIWidget unit_;

        [SerializeField]
        protected UISlider barSlider_;
        #endregion

        protected float currentValue_;

        protected float maxValue_;

        protected float minValue_;

        protected float sliderSize_;

        /// <summary>
        /// Design widths of the bar background [0] and foreground [1], captured once so each Set
        /// scales from the original sizes rather than from the last shortened width.
        /// </summary>
        int[] sliderWidth_ = new int[2];


        protected virtual void Awake()
        {
            if (barSlider_ != null)
            {
                sliderWidth_[0] = barSlider_.backgroundWidget.width;
                sliderWidth_[1] = barSlider_.foregroundWidget.width;
            }
        }

        void Start()
        {
            if (type_ == StateType.TOP_SPEED)
            {
                labTitle_.text = GameManager.GetString(Constants.STR.TopSpeed);
            }
            else if (type_ == StateType.ACCELERATION)
            {
                labTitle_.text = GameManager.GetString(Constants.STR.Acceleration);
            }
            else if (type_ == StateType.HANDLING)
            {
                labTitle_.text = GameManager.GetString(Constants.STR.Handling);
            }
            else
            {
                labTitle_.text = GameManager.GetString(Constants.STR.Nitro);
            }
        }

        public virtual void Set(UIState _nowStat, UIState _maxStat)
        {
            currentValue_ = GetValue(_nowStat);
            maxValue_ = GetValue(_maxStat);
            minValue_ = GetMinValue();
            // Position of the max stat in the global range, clamped to 0..1: with a global min of
            // 100, a global max of 300 and a max stat of 250 it is 0.75, so both bar widgets
            // become three quarters of their design width.
            sliderSize_ = Mathf.InverseLerp(minValue_, GetMaxValue(), maxValue_);

            if(barSlider_ != null)
            {
                barSlider_.backgroundWidget.width = (int)(sliderWidth_[0] * sliderSize_);
                barSlider_.foregroundWidget.width = (int)(sliderWidth_[1] * sliderSize_);

                // The fill is relative to the shortened bar: a current value equal to the max stat
                // fills it fully, and one at the global minimum leaves it empty.
                barSlider_.value = Mathf.InverseLerp(minValue_, maxValue_, currentValue_);
            }

            // The format matches the RoundUp precision in GetValue: one decimal for speed and
            // nitro, three for acceleration and handling.
            if(type_ == StateType.TOP_SPEED || type_ == StateType.NITRO)
                labValue_.text = string.Format("{0:0.0}", currentValue_);
            else
                labValue_.text = string.Format("{0:0.000}", currentValue_);

            // The label is resized to its new text before unit_ recalculates its anchors, so
            // anchor positions reflect the new size.
            labValue_.MakePixelPerfect();
            unit_.UpdateAnchors();
        }

        protected float GetValue(UIState _state)
        {
            if (type_ == StateType.TOP_SPEED)
            {
                return RoundUp(_state.UITopSpeed, 1);
            }
            else if (type_ == StateType.ACCELERATION)
            {
                return RoundUp(_state.UIAccelerator, 3);
            }
            else if (type_ == StateType.HANDLING)
            {
                return RoundUp(_state.UIHandling, 3);
            }
            else
            {
                return RoundUp(_state.UINitro, 1);
            }
        }

        protected float GetMinValue()
        {
            if (type_ == StateType.TOP_SPEED)
            {
                return Constants.GlobalWeight_REAL.TopSpeedMin_;
            }
            else if (type_ == StateType.ACCELERATION)
            {
                return Constants.GlobalWeight_REAL.AccelerationMin_;
            }
            else if (type_ == StateType.HANDLING)
            {
                return Constants.GlobalWeight_REAL.HandlingMin_;
            }
            else
            {
                return Constants.GlobalWeight_REAL.NitroMin_;
            }
        }

        protected float GetMaxValue()
        {
            if (type_ == StateType.TOP_SPEED)
            {
                return Constants.GlobalWeight_REAL.TopSpeedMax_;
            }
            else if (type_ == StateType.ACCELERATION)
            {
                return Constants.GlobalWeight_REAL.AccelerationMax_;
            }
            else if (type_ == StateType.HANDLING)
            {
                return Constants.GlobalWeight_REAL.HandlingMax_;
            }
            else
            {
                return Constants.GlobalWeight_REAL.NitroMax_;
            }
        }

        /// <summary>
        /// Rounds up, not to nearest, at _point decimals: 2.341 with _point 1 becomes 23.41, ceiled
        /// to 24, giving 2.4. Negative values move toward zero, since CeilToInt of -23.41 is -23.
        /// </summary>
        float RoundUp(float _value, int _point)
        {
            int scale = 1;
            for (int i = 0; i < _point; ++i)
            {
                scale *= 10;
            }

            int scaled = Mathf.CeilToInt(_value * scale);

            return (float)scaled / scale;
        }
    }
}
