/*
 * Body-type filter dropdown. OnClick_Select highlights the current type's button and plays the
 * scale tween forward to open the panel. Choosing a type stores it in the static selectType_,
 * updates the label and plays the tween in reverse. TweenFinished then hides the panel, and
 * CarSort_ is invoked so the owning mode can refill its list. Because selectType_ is static, every
 * instance shares it and the choice survives between screens.
 */
using UnityEngine;
using MyData.Data;
using Revolt3;

namespace UISystem.Cargo
{
    public class uSelectSortType : MonoBehaviour
    {
        [SerializeField]
        private UIPanel panelType_;     // type panel.
        [SerializeField]
        private TweenScale twScale_;
        [SerializeField]
        private Btn_NGUIEvent[] btn_;
        [SerializeField]
        private UILabel labSelectType_;

        public DelegateDefault CarSort_;

        void Start()
        {
            // Places the option panel three depth steps above its parent panel.
            panelType_.depth = GetComponentInParent<UIPanel>().depth + 3;
        }

        public void OnClick_Select()
        {
            // The enum value is cast to int to index btn_, so the button order must follow the
            // eBodyType values.
            SetButton((int)selectType_);

            panelType_.cachedGameObject.SetActive(true);
            // Clearing the finish callback stops the panel from hiding itself when the opening
            // tween ends.
            twScale_.onFinished.Clear();
            twScale_.PlayForward();
        }

        public void OnClick_All()
        {
            SetType(eBodyType.None);
        }

        public void OnClick_OnRoad()
        {
            SetType(eBodyType.Onroad);
        }

        public void OnClick_Monster()
        {
            SetType(eBodyType.Monster);
        }

        public void OnClick_Buggy()
        {
            SetType(eBodyType.Buggy);
        }

        private void TweenFinished()
        {
            twScale_.onFinished.Clear();
            panelType_.cachedGameObject.SetActive(false);
        }

        public static eBodyType selectType_ = eBodyType.None;
        private void SetType(eBodyType _type)
        {
            selectType_ = _type;

            switch (_type)
            {
                case eBodyType.None:
                    // Any other eBodyType value leaves the label text unchanged.
                    labSelectType_.text = "ALL";
                    break;

                case eBodyType.Buggy:
                    labSelectType_.text = "BUGGY";
                    break;

                case eBodyType.Monster:
                    labSelectType_.text = "MONSTER";
                    break;

                case eBodyType.Onroad:
                    labSelectType_.text = "ONROAD";
                    break;
            }

            // The callback is set before the reverse play, so the panel hides once it has shrunk
            // closed.
            twScale_.SetOnFinished(TweenFinished);
            twScale_.PlayReverse();

            // CarSort_ is null when no delegate is installed, as in uCargoMode's Limit mode.
            if (CarSort_ != null)
            {
                CarSort_();
            }
        }

        /// <summary>
        /// Re-applies the stored type, which also closes the panel and runs CarSort_.
        /// uCargoMode.Reset relies on this.
        /// </summary>
        public void SetType()
        {
            SetType(selectType_);
        }

        private void SetButton(int _index)
        {
            for (int i =0; i<btn_.Length; ++i)
            {
                if (i == _index)
                {
                    btn_[i].SetCurColor(Values.menuBgOnColor_);
                }
                else
                {
                    btn_[i].SetCurColor(Values.menuBgOffColor_);
                }
            }
        }
    }
}
