/*
 * Controls a slide-out menu that offers a free video reward and a special offer. SetFreeReward and
 * SetSpecialReward each toggle their own label and blinking tween, store their flag, and refresh a
 * shared reward label that stays visible while either flag is set. The menu button flips the open
 * state and plays the position tween forward or in reverse. FinishMenuEvent, an animation event,
 * then turns the arrow and hides the menu after a close. Both reward buttons log an analytics
 * event and call AdsManager.Show.
 */
using UnityEngine;
using Revolt3;

namespace UISystem.Lobby
{
    public class uFreeWatch : MonoBehaviour
    {
        /// <summary>
        /// Set at click time, before the tween plays; FinishMenuEvent reads it to choose the arrow
        /// direction and whether to hide the menu.
        /// </summary>
        private bool                        menuOpen_;
        private bool                        specialReward_;
        private bool                        freeReward_;
        

        [SerializeField] private TweenPosition  twPos_;
        [SerializeField] private GameObject     objMenu_;
        [SerializeField] private UILabel        labFreeVideo_         ;
        [SerializeField] private TweenAlpha     twFreeVideo_          ;
        [SerializeField] private UILabel        labFreeReward_        ;
        [SerializeField] private UILabel        labSpecialOffer_      ;
        [SerializeField] private TweenAlpha     twSpecialOffer_       ;
        [SerializeField] private UILabel        labSpecialReward_     ;
        [SerializeField] private UILabel        labReward_            ;

        [SerializeField] private Transform      arrow_;
        /// <summary>
        /// Z rotations for the arrow: -90 while the menu is open, 90 while it is closed.
        /// </summary>
        private Vector3 arrowUp     = new Vector3(0, 0, -90);
        private Vector3 arrowDown   = new Vector3(0, 0, 90);

        private void Awake()
        {
            // Puts the slide tween at its start, the state that PlayForward opens from.
            twPos_.ResetToBeginning();

            menuOpen_        = false;
            menuOpen_        = false;
            specialReward_   = false;
            freeReward_      = false;
        }

        public void SetSpecialReward(bool _on)
        {
            labSpecialReward_.gameObject.SetActive(_on);

            specialReward_ = _on;

            if(_on)
            {
                twSpecialOffer_.gameObject.SetActive(true);
                twSpecialOffer_.ResetToBeginning();
                twSpecialOffer_.PlayForward();

            }
            else
            {
                twSpecialOffer_.gameObject.SetActive(false);
            }

            twSpecialOffer_.GetComponent<UISprite>().Update();

            SetBtnRewardMsg();
        }

        public void SetFreeReward(bool _on)
        {
            labFreeReward_.gameObject.SetActive(_on);

            freeReward_ = _on;

            if(_on)
            {
                twFreeVideo_.gameObject.SetActive(true);
                twFreeVideo_.ResetToBeginning();
                twFreeVideo_.PlayForward();
            }
            else
            {
                twFreeVideo_.gameObject.SetActive(false);
            }

            twFreeVideo_.GetComponent<UISprite>().Update();

            SetBtnRewardMsg();
        }

        public void SetBtnRewardMsg()
        {
            // One label covers both rewards and stays shown while either flag is true.
            if(specialReward_ || freeReward_)
                labReward_.gameObject.SetActive(true);
            else
                labReward_.gameObject.SetActive(false);
        }

        #region OnClick

        public void OnClick_FreeVideo()
        {
            AnalyticsManager.Instance.SendEvent(Constants.Ananlytics.Category_Ads, Constants.Ananlytics.Action_FreeCoin, Constants.Ananlytics.Label_Video, Constants.Ananlytics.Value_Count);
            AdsManager.Instance.Show();
        }

        public void OnClick_SpecialOffer()
        {
            AnalyticsManager.Instance.SendEvent(Constants.Ananlytics.Category_Ads, Constants.Ananlytics.Action_FreeCoin, Constants.Ananlytics.Label_SpecialOffer, Constants.Ananlytics.Value_Count);
            AdsManager.Instance.Show();
        }

        public void OnClick_MenuButton()
        {
            Menu(!menuOpen_);
        }

        #endregion

        #region Private Func.

        /// <summary>
        /// Opening activates the menu object before sliding it in. Closing only reverses the tween
        /// and leaves the object active until FinishMenuEvent hides it.
        /// </summary>
        private void Menu(bool _open)
        {
            if (_open)
            {
                menuOpen_ = true;
                objMenu_.SetActive(true);
                twPos_.PlayForward();
            }
            else
            {
                menuOpen_ = false;
                twPos_.PlayReverse();
            }
        }

        #endregion

        #region Animation Event

        /// <summary>
        /// The branch follows menuOpen_ as set by the last click, so a finished reverse slide hides
        /// the menu and points the arrow down.
        /// </summary>
        public void FinishMenuEvent()
        {
            if(menuOpen_)
            {
                arrow_.localEulerAngles = arrowUp;
            }
            else
            {
                objMenu_.SetActive(false);
                arrow_.localEulerAngles = arrowDown;
            }
        }

        #endregion
    }
}
