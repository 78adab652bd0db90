/*
 * Animates a loading or download progress bar. Callers set a target with SetPercent, and Update
 * moves the displayed value toward it by a fixed step at a fixed real-time interval.
 * SetCurrPercent pushes each value to the label, slider, fill sprite, thumb and car marker. Init
 * must run first to choose the bar type and reset the progress state. The text setters re-run
 * SetObjectPos so the wifi icon, count label and dots stay placed after the message text.
 */
using UnityEngine;

namespace UISystem
{
    public class uLoadingBar : MonoBehaviour
    {
        [SerializeField] private UISlider     slider_;
        [SerializeField] private GameObject   thumb_;
        [SerializeField] private UILabel      loadingMsg_;      // 로딩 ~~~
        [SerializeField] private UILabel      loadingMsg_Count_; // 로딩 카운트 X / Y
        [SerializeField] private UISprite     wifiIcon_;
        [SerializeField] private UILabel      percentMsg_;
        [SerializeField] private uLoadingDot  dot_;
        [SerializeField] private Transform    loadCar_;


        [SerializeField] private UISprite lightning_;

        private string          loadMsg_;
        private eLoadingBarType type_;

        //  다운로드 / 로딩 카운트 용 변수.
        private int totalCount_;

        /// <summary>
        /// The goal is the clamped target, the current value is what is shown, and the update time
        /// is the real time of the last step; an update time of 0 means unset.
        /// </summary>
        private          float m_GoalPercent;
        private          float m_CurrPercent;
        private          float m_UpdateTime;

        /// <summary>
        /// At most one 0.002 step per frame and at least 0.005 s apart, so going from 0 to a goal
        /// of 0.999 takes at least 500 frames.
        /// </summary>
        private float MAX_BAR_UPDATE_TIME   = 0.005f;
        private float MAX_BAR_INCREASE_SIZE = 0.002f;

        public void Init(eLoadingBarType _type)
        {
            type_ = _type;

            switch(type_)
            {
                case eLoadingBarType.DOWNLOAD:
                    loadingMsg_.text       = "DOWNLOAD";
                    loadingMsg_Count_.text = string.Format("({0}/{1})", 0, 0);
                    SetPercent(0);
                    break;

                case eLoadingBarType.LOAD:
                default:
                    loadingMsg_.text       = "LOADING";
                    loadingMsg_Count_.text = string.Empty;
                    SetPercent(0);
                    break;
            }

            SetObjectPos();

            // Reset after SetPercent(0) so the first Update only records the time and takes no
            // step.
            m_GoalPercent = m_CurrPercent = m_UpdateTime = 0;
        }

        public void SetObjectPos()
        {
            switch(type_)
            {
                case eLoadingBarType.DOWNLOAD:
                    // 1. 와이파이 유무.
                    if(Application.internetReachability.Equals(NetworkReachability.ReachableViaLocalAreaNetwork))
                    {
                        float x = loadingMsg_.cachedTransform.localPosition.x + loadingMsg_.localSize.x + 9;
                        Vector3 pos = wifiIcon_.transform.localPosition;
                        pos.x = x;
                        wifiIcon_.cachedTransform.localPosition = pos;
                        wifiIcon_.cachedGameObject.SetActive(true);

                        x = wifiIcon_.cachedTransform.localPosition.x + wifiIcon_.localSize.x + 9;
                        pos = loadingMsg_Count_.cachedTransform.localPosition;
                        pos.x = x;
                        loadingMsg_Count_.cachedTransform.localPosition = pos;
                    }
                    else
                    {
                        wifiIcon_.gameObject.SetActive(false);

                        float x = loadingMsg_.cachedTransform.localPosition.x + loadingMsg_.localSize.x + 9;
                        Vector3 pos = loadingMsg_Count_.cachedTransform.localPosition;
                        pos.x = x;
                        loadingMsg_Count_.cachedTransform.localPosition = pos;
                    }

                    // In both cases the dots go to the count label's x plus its width plus 10.
                    float loadCountX = loadingMsg_Count_.cachedTransform.localPosition.x;
                    loadCountX += loadingMsg_Count_.localSize.x + 10;
                    Vector3 vecLoadCount = dot_.transform.localPosition;
                    vecLoadCount.x = loadCountX;
                    dot_.transform.localPosition = vecLoadCount;
                    break;

                case eLoadingBarType.LOAD:
                    if(wifiIcon_)
                    {
                        wifiIcon_.cachedGameObject.SetActive(false);
                    }

                    if(loadingMsg_Count_)
                    {
                        loadingMsg_Count_.cachedGameObject.SetActive(false);
                    }

                    // Load mode hides the wifi icon and the count label and places the dots 15
                    // units past the message's x plus its width.
                    float loadingMsgX = loadingMsg_.cachedTransform.localPosition.x;
                    loadingMsgX += loadingMsg_.localSize.x + 15;
                    Vector3 vec = dot_.transform.localPosition;
                    vec.x                         = loadingMsgX;
                    dot_.transform.localPosition = vec;
                    break;
            }
        }

        public void SetTotalCount(int _totalCount)
        {
            totalCount_ = _totalCount;
        }

        public void SetLoadingMsg(string _msg)
        {
            loadingMsg_.text = _msg;
            SetObjectPos();
        }

        public void SetLoadCount(int _count)
        {
            // Shows, for example, "(3/10)"; totalCount_ stays 0 until SetTotalCount is called.
            loadingMsg_Count_.text = string.Format("({0}/{1})", _count, totalCount_);
            SetObjectPos();
        }

        public void SetPercent(float fPercent)
        {
            if(fPercent > 1)
                fPercent = 1;
            else if(fPercent < 0)
                fPercent = 0;

            // A goal of 1 is not stepped toward: Update sees the goal equal to 1 and shows it on
            // the next frame.
            if(fPercent.Equals(1))
                m_CurrPercent = m_GoalPercent;

            m_GoalPercent = fPercent;
        }

        void SetCurrPercent(float fPercent)
        {
            // Skips redundant UI writes when the value is unchanged, except while the goal is 1,
            // when the final state is rewritten every frame.
            if(m_CurrPercent.Equals(fPercent) && !m_GoalPercent.Equals(1))
                return;

            m_CurrPercent       = fPercent;
            // "{0:0}" rounds to a whole number, so 0.456 shows as "46%".
            percentMsg_.text    = string.Format("{0:0}%", fPercent*100);
            slider_.value       = fPercent;

            lightning_.fillAmount = fPercent;

            if(fPercent >= 1)
            {
                thumb_.SetActive(false);
            }
            else
            {
                thumb_.SetActive(true);
            }

            if(loadCar_)
            {
                // The car marker trails the thumb by 54 units on x and is clamped to the range 0
                // to 1130.
                float carX = thumb_.transform.localPosition.x - 54;

                if(carX < 0)
                    carX = 0;

                else if(carX > 1130)
                    carX = 1130;

                loadCar_.localPosition = new Vector3(carX, 0, 0);
            }
        }

        void Update()
        {
            // Uses unscaled real time, so the bar keeps moving when the time scale is 0.
            float realTime = Time.realtimeSinceStartup;
            float percent  = m_CurrPercent;
            if(m_UpdateTime.Equals(0))
                m_UpdateTime = realTime;

            if(m_GoalPercent.Equals(1))
                percent = m_GoalPercent;

            // The step never passes the goal: at 0.499 with a goal of 0.5 it lands on 0.5. A goal
            // below the current value makes the next step drop straight to it.
            if(realTime - m_UpdateTime >= MAX_BAR_UPDATE_TIME)
            {
                m_UpdateTime = realTime;
                percent += MAX_BAR_INCREASE_SIZE;
                if(percent >= m_GoalPercent)
                    percent = m_GoalPercent;
            }

            SetCurrPercent(percent);
        }
    }
}
