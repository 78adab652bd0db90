/*
 * This guide dialog stacks its scroll and arrow panels above the enclosing panel and fills the
 * title and message from the passed value. It then shows the first line of the given scenario with
 * that line's character name. Closing, through either the yes button or the close button, passes
 * the stored callback to the UI manager's close call.
 */
using Revolt3;
using System.Collections;
using UnityEngine;

namespace UISystem
{
    public class uScenario_Guide : SubUIBase
    {
		[SerializeField] private UILabel labTitle_;
		[SerializeField] private UILabel labName_;
		[SerializeField] private UILabel labTalk_;
		[SerializeField] private UILabel labMsg_;
		[SerializeField] private UIPanel panelScrollTalk_;
		[SerializeField] private UIPanel panelArrow_;

		Value myValue_;
		MyData.Data.RV3_ScenarioTable scenarioData_;

		public override eSubUI GetUIType()
		{
			return eSubUI.SU_SCENARIO_GUIDE;
		}

		public override IEnumerator OnOpen(UIValueBase _value)
		{
			myValue_ = (Value)_value;

			// The scroll panel draws one depth above the parent panel and the arrow one above
			// that; for example, a parent depth of 10 gives 11 and 12.
			panelScrollTalk_.depth = GetComponentInParent<UIPanel>().depth + 1;
			panelArrow_.depth = panelScrollTalk_.depth + 1;

			labTitle_.text = myValue_.title_;
			labMsg_.text = myValue_.msg_;

			scenarioData_ = MyData.Data.DataManager.GetRV3_ScenarioTable(myValue_.scenarioNum_, 1);
			labName_.text = scenarioData_.CharName.ToString();

			// A NickName flag of 1 marks the talk text as a format string whose {0} is replaced by
			// the player's nickname.
			if (scenarioData_.NickName == 1)
			{
				// Nickname
				labTalk_.text = string.Format(scenarioData_.Talk, GameManager.Instance.UserData.Nickname);
			}
			else
			{
				labTalk_.text = scenarioData_.Talk;
			}

			return base.OnOpen(_value);
		}

		#region UI_Event
		public void OnClick_Yes()
		{
			this.OnBtnClose();
		}

		public override void OnBtnClose()
		{
			UIManager.Instance.CloseSubUI(myValue_.callback_ ,1);
		}
		#endregion

		#region Value
		public class Value : UIValueBase
		{
			public string title_;
			public string msg_;
			public int scenarioNum_;
			public DelegateDefault callback_;

			public Value(string _title, string _msg, int _scenarioNum, DelegateDefault _callback)
			{
				title_ = _title;
				msg_ = _msg;
				scenarioNum_ = _scenarioNum;
				callback_ = _callback;
			}

			public Value(int _scenarioNum, DelegateDefault _callback)
			{
				title_ = null;
				msg_ = null;
				scenarioNum_ = _scenarioNum;
				callback_ = _callback;
			}
		}
		#endregion
	}
}
