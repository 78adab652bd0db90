/*
 * Extends the stat row to compare two states, with plus and minus overlay bars, an arrow, a
 * bracket and a difference label over the base bar. The four-argument Set draws the base row, then
 * takes next minus current. SetColor fills one overlay and colours and flips the arrow. SetLabel
 * shows the difference text. For acceleration the sense is inverted, so a drop counts as a gain.
 * The two-argument override hides the comparison and clears both overlays before drawing the plain
 * row.
 */
using UnityEngine;
using System.Reflection;
using Revolt3.Car;

namespace UISystem
{
    public class uCarStateItem_Compare : uCarStateItem
    {
        #region SerializeField

        [SerializeField]
        UISlider barSlider_Plus_;

        [SerializeField]
        UISlider barSlider_Minus_;

        [SerializeField]
        UIWidget iconArrow_;

        [SerializeField]
        UIWidget bracket_;

        [SerializeField]
        UILabel labCompareValue_;
        #endregion

        /// <summary>
        /// Design width of the plus bar's foreground; both overlay bars are scaled from it by
        /// sliderSize_ so they match the base bar's shortened length.
        /// </summary>
        int sliderPlusWidth_;

        protected override void Awake()
        {
            base.Awake();
            if (barSlider_Plus_ != null)
            {
                sliderPlusWidth_ = barSlider_Plus_.foregroundWidget.width;
            }
            initSliders();
        }

        public override void Set(UIState _nowStat, UIState _maxStat)
        {
            labCompareValue_.cachedGameObject.SetActive(false);
            if(barSlider_Plus_ != null && barSlider_Minus_ != null)
            {
                // Zeroing both overlays keeps an earlier comparison from staying drawn over the
                // plain bar.
                barSlider_Minus_.value = barSlider_Plus_.value = 0;
            }
            base.Set(_nowStat, _maxStat);
        }

        public void Set(UIState _nowStat, UIState _nextStat, UIState _maxStat, bool _isUpgrade)
        {
            if (_isUpgrade)
            {
                base.Set(_nowStat, _maxStat);
            }
            else
            {
                // The base row shows the next state here, but currentValue_ is reset to the
                // current state so the difference below is still next minus current.
                base.Set(_nextStat, _maxStat);

                currentValue_ = GetValue(_nowStat);
            }

            float nextValue = GetValue(_nextStat);
            float difference = nextValue - currentValue_;

            string format;
            

            if(barSlider_Plus_ != null && barSlider_Minus_ != null)
            {
                int width = (int)(sliderPlusWidth_ * sliderSize_);

                barSlider_Plus_.foregroundWidget.width = width;
                barSlider_Minus_.foregroundWidget.width = width;
            }

            if (type_ == StateType.TOP_SPEED || type_ == StateType.NITRO)
                format = "0.0";
            else
                format = "0.000";

            // A drop fills the minus overlay and a rise the plus overlay, except for acceleration
            // where this is swapped. The fill uses currentValue_ on a drop and nextValue on a
            // rise, so the overlay reaches the higher value. Example: handling 2.0 to 2.5 gives
            // difference 0.5 and a plus fill at 2.5's position.
            if (difference < 0)
            {
                if (type_ == StateType.ACCELERATION)
                {
                    SetColor(_isUpgrade, true, Mathf.InverseLerp(minValue_, maxValue_, currentValue_));
                }
                else
                {
                    SetColor(_isUpgrade, false, Mathf.InverseLerp(minValue_, maxValue_, currentValue_));
                }

                SetLabel(_isUpgrade, false, Values.MakeString(System.Math.Abs(difference).ToString(format), ")"));
            }
            else if (difference > 0)
            {
                if (type_ == StateType.ACCELERATION)
                {
                    SetColor(_isUpgrade, false, Mathf.InverseLerp(minValue_, maxValue_, nextValue));
                }
                else
                {
                    SetColor(_isUpgrade, true, Mathf.InverseLerp(minValue_, maxValue_, nextValue));
                }

                SetLabel(_isUpgrade, false, Values.MakeString(System.Math.Abs(difference).ToString(format), ")"));

            }
            else
            {
                if(barSlider_Plus_ != null && barSlider_Minus_ != null)
                {
                    barSlider_Minus_.value = barSlider_Plus_.value = 0;
                }

                // With no difference the comparison text is hidden, and in the non-upgrade view
                // SetLabel copies this white onto the value and unit.
                labCompareValue_.color = Values.white_;
                SetLabel(_isUpgrade, true);
            }

            unit_.UpdateAnchors();
        }

        void SetColor(bool _isUpgrade ,bool _plus, float _sliderValue)
        {
            if(_plus)
            {
                if(barSlider_Plus_ != null && barSlider_Minus_ != null)
                {
                    barSlider_Plus_.value = _sliderValue;
                    barSlider_Minus_.value = 0;
                }

                // A y scale of -1 flips the arrow for the plus case; the minus case restores the
                // unscaled arrow.
                iconArrow_.cachedTransform.localScale = new Vector3(1.0f, -1.0f, 1.0f);

                bracket_.color = iconArrow_.color = labCompareValue_.color = Values.statHighColor_;
            }
            else
            {
                if (barSlider_Plus_ != null && barSlider_Minus_ != null)
                {
                    barSlider_Minus_.value = _sliderValue;
                    barSlider_Plus_.value = 0;
                }

                iconArrow_.cachedTransform.localScale = Values.vector3One_;

                bracket_.color = iconArrow_.color = labCompareValue_.color = Values.statLowColor_;
            }
        }

        void SetLabel(bool _isUpgrade, bool _isSame, string _compareValue = null)
        {
            if (!_isUpgrade)
            {
                // Copies the comparison label's colour as it stands, so this must run after
                // SetColor or the white assignment has set it.
                labValue_.color = unit_.color = labCompareValue_.color;
            }

            if (_isSame)
            {
                labCompareValue_.cachedGameObject.SetActive(false);
            }
            else
            {
                labCompareValue_.cachedGameObject.SetActive(true);
                labCompareValue_.text = _compareValue;
            }
        }

        /// <summary>
        /// Draws the plain row for the next state, then moves the base bar's fill onto the plus or
        /// minus overlay and empties the base bar. The fill is rescaled by the ratio of widths so
        /// the end point stays put: a fill of 0.6 on a 200-wide bar becomes 0.4 on a 300-wide
        /// overlay. Equal values leave the base bar untouched.
        /// </summary>
        public void SetUpgradePartStat(UIState _nowStat, UIState _nextStat, UIState _maxStat)
        {
            Set(_nextStat, _maxStat);

            float nowState = GetValue(_nowStat);
            float nextState = GetValue(_nextStat);

            Debug.Log(type_.ToString() + " from: " + nowState.ToString() + " to:" + nextState.ToString());

            if (nowState != nextState)
            {
                if ((nowState < nextState) && type_ != StateType.ACCELERATION || (nowState > nextState) && type_ == StateType.ACCELERATION)
                {
                    barSlider_Plus_.value = barSlider_.value * ((float)barSlider_.foregroundWidget.width / barSlider_Plus_.foregroundWidget.width);

                    barSlider_.value = 0;
                }
                else
                {
                    
                    barSlider_Minus_.value = barSlider_.value * ((float)barSlider_.foregroundWidget.width / barSlider_Minus_.foregroundWidget.width);

                    barSlider_.value = 0;
                }
            }
        }

        void initSliders()
        {
        }

        /// <summary>
        /// Adds a component of the original's runtime type and copies its public fields by
        /// reflection; properties and non-public fields are not copied.
        /// </summary>
        public static T CopyComponent<T>(T original, GameObject destination) where T : Component
        {
            System.Type type = original.GetType();
            Component copy = destination.AddComponent(type);
            System.Reflection.FieldInfo[] fields = type.GetFields();
            foreach (System.Reflection.FieldInfo field in fields)
            {
                field.SetValue(copy, field.GetValue(original));
            }
            return copy as T;
        }
    }

}
