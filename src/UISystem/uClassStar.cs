using UnityEngine;
using Revolt3;
using MyData;

namespace UISystem
{
    public class uClassStar : MonoBehaviour
    {
        [SerializeField]
        UIWidget[] star_;

        [SerializeField]
        uAlignCenter center_;

        /// <summary>
        /// A count from 1 to the array length shows that many stars. Any other count hides the
        /// whole widget.
        /// </summary>
        public void Set(int _count)
        {
            int _class = _count - 1;

            this.gameObject.SetActive(true);
            if (_class < 0 || _class >= star_.Length)
            {
                this.gameObject.SetActive(false);
                return;
            }

            for (int i = 0; i < star_.Length; i++)
            {
                if (i > _class)
                {
                    star_[i].cachedGameObject.SetActive(false);
                }
                else
                {
                    star_[i].cachedGameObject.SetActive(true);
                }
            }

            // Centering uses the last visible star as the right edge.
            center_.lastWidget_ = star_[_class];
            center_.Set();

        }

        public void SetColor(Color _color)
        {
            for (int i = 0; i < star_.Length; i++)
            {
                star_[i].color = _color;
            }
        }
    }
}
