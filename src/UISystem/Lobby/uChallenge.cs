/*
 * Shows the daily challenge widget: a timer split into hour, minute and second labels, a count
 * badge, and an alpha effect that plays only while the count is 1 or more. Clicking opens the
 * daily mission popup.
 */
using Revolt3;
using UnityEngine;

namespace UISystem.Lobby
{
    public class uChallenge : MonoBehaviour
    {
        [SerializeField] private UILabel    labTimeHour_;
        [SerializeField] private UILabel    labTimeMin_;
        [SerializeField] private UILabel    labTimeSec_;
        [SerializeField] private uIconNumberBox iconCount_;

        [SerializeField] private TweenAlpha  twnEffect_;

        /// <summary>
        /// Values are written without padding, so 5 minutes shows as "5", not "05".
        /// </summary>
        public void SetTimer(int _hour, int _min, int _sec)
        {
            labTimeHour_.text = _hour.ToString();
            labTimeMin_.text = _min.ToString();
            labTimeSec_.text = _sec.ToString();
        }

        public void SetCount(int _count)
        {
            iconCount_.Set(_count);

            // Zero or negative counts hide the effect; any other count restarts it from the
            // beginning on each call.
            if(_count < 1)
            {
                twnEffect_.gameObject.SetActive(false);
            }
            else
            {
                twnEffect_.gameObject.SetActive(true);
                twnEffect_.ResetToBeginning();
                twnEffect_.PlayForward();
            }
        }

        #region OnClick

        public void OnClickChallenge()
        {
            UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_DAILYMISSION);
        }

        #endregion
    }
}
