using Revolt3;
using System.Collections;
using UnityEngine;

namespace UISystem
{
    /// <summary>
    /// Plays a scenario's talk steps (RV3_ScenarioTable rows of one ID, steps 1, 2, ...) one at a
    /// time; each tap shows the next step, and after the last one the screen closes and runs the
    /// callback. Back skips the rest.
    /// </summary>
    public class uScenario : SubUIBase
    {
        [SerializeField] private UILabel labName_;
        [SerializeField] private UILabel labTalk_;

        ScenarioUIValue myValue_;
        int step_;

        public override IEnumerator OnOpen(UIValueBase _value)
        {
            myValue_ = (ScenarioUIValue)_value;

            step_ = 1;
            SetStep();

            return base.OnOpen(_value);
        }

        /// <summary>
        /// Shows the current step; a missing step means the scenario is over.
        /// </summary>
        void SetStep()
        {
            MyData.Data.RV3_ScenarioTable scenarioData = MyData.Data.DataManager.GetRV3_ScenarioTable(myValue_.scenarioID_, step_);
            if (scenarioData == null)
            {
                OnBtnClose();
                return;
            }

            labName_.text = scenarioData.CharName.ToString();

            // A NickName of 1 means Talk holds a placeholder for the player's nickname.
            if (scenarioData.NickName == 1)
            {
                labTalk_.text = string.Format(scenarioData.Talk, GameManager.Instance.UserData.Nickname);
            }
            else
            {
                labTalk_.text = scenarioData.Talk;
            }
        }

        #region UI_Event
        public void OnClick_Next()
        {
            step_++;
            SetStep();
        }

        public override void OnBtnClose()
        {
            UIManager.Instance.CloseSubUI(myValue_.callback_, 1);
        }
        #endregion
    }

    public class ScenarioUIValue : UIValueBase
    {
        public int scenarioID_;
        public DelegateDefault callback_;

        public ScenarioUIValue(int _scenarioID, DelegateDefault _callback)
        {
            scenarioID_ = _scenarioID;
            callback_ = _callback;
        }
    }
}
