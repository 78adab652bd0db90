/*
 * Puts a message string into a UILabel set in the Inspector and shows or hides the item.
 */
using UnityEngine;

namespace UISystem.VIP
{
    public class uVipInfoItem : MonoBehaviour
    {
        [SerializeField]
        private UILabel labMsg_;

        public void Set(string _value)
        {
            labMsg_.text = _value;
        }

        /// <summary>
        /// Toggles the whole GameObject, so its children hide too.
        /// </summary>
        public void SetActive(bool _active) { 
            gameObject.SetActive(_active);
        }
    }
}
