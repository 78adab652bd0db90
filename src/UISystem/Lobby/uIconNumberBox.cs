/*
 * Shows a count in a badge that hides itself for counts below 1 and widens for two-digit numbers.
 */
using UnityEngine;

namespace UISystem.Lobby
{
    public class uIconNumberBox : MonoBehaviour
    {
        [SerializeField] private UISprite   numberBox_;
        [SerializeField] private UILabel    labValue_;

        public void Set(int _count)
        {
            labValue_.text = _count.ToString();

            

            if(_count < 1)
            {
                gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(true);
            }

            // Below 10 the box shrinks to width 20 only if it is wider; at 10 or more it grows to
            // 30 only if it is narrower. The label is recentred at half the width, so width 30
            // gives x 15. Negative counts take the narrow branch.
            if(_count < 10)
            {
                if(numberBox_.width > 20)
                {
                    numberBox_.width = 20;
                    labValue_.transform.localPosition = new Vector3(numberBox_.width * 0.5f, 1, 0);
                }
            }
            else
            {
                if(numberBox_.width < 30)
                {
                    numberBox_.width = 30;
                    labValue_.transform.localPosition = new Vector3(numberBox_.width * 0.5f, 1, 0);
                }
            }
        }
    }
}
