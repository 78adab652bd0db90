/*
 * Shows a row of stars: Set activates the first _count stars, hides the rest and hands the last
 * visible one to the centring helper. SetColor tints every star, hidden ones included.
 */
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

        public void Set(int _count)
        {
            int lastIndex = _count - 1;

            this.gameObject.SetActive(true);
            // With five stars, _count 3 gives lastIndex 2 and shows stars 0 to 2; _count 0 or 6
            // hides the whole row.
            if (lastIndex < 0 || lastIndex >= star_.Length)
            {
                this.gameObject.SetActive(false);
                return;
            }

            for (int i = 0; i < star_.Length; i++)
            {
                if (i > lastIndex)
                {
                    star_[i].cachedGameObject.SetActive(false);
                }
                else
                {
                    star_[i].cachedGameObject.SetActive(true);
                }
            }

            center_.lastWidget_ = star_[lastIndex];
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
