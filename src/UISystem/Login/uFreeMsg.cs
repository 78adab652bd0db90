/*
 * Shows the account-creation bonus with a "+" in front, set once in Start, so a bonus of 500 reads
 * "+500". SetActive shows or hides the whole object.
 */
using UnityEngine;

namespace UISystem.Login
{
    public class uFreeMsg : MonoBehaviour
    {
        #region Inspector
        [SerializeField]
        private uWidgetWithLabel wwlFreeMsg_;
        #endregion
        #region MonoBehaviour
        private void Start()
        {
            wwlFreeMsg_.text_ = string.Format("+{0}", Revolt3.Constants.GlobalWeight_INT.AccountCreateBonus);
        }
        #endregion
        #region Public Function
        public void SetActive(bool _active)
        {
            gameObject.SetActive(_active);
        }
        #endregion
    }
}
