/*
 * Shows the World Grand Prix entry on the mode select screen as either open (objOn_) or locked
 * (objOff_). Init compares the user's level with the mode table's open level. If the level is met,
 * SetInfo switches to the open state and starts a countdown to the end of the season; the timer's
 * finish callback runs SetInfo again to re-read the remaining time. Otherwise it writes the
 * required level into the optional condition label. In both cases the three title words are laid
 * out side by side and then centered, and OnClick_Mode uses the open object's active state to
 * decide what a click does.
 */
using UnityEngine;

using Revolt3.UI;

namespace UISystem.SelectMode
{
	public class uWGPRace : MonoBehaviour
	{
		// Components
		// ..Object
		[SerializeField] private GameObject objOn_;
		[SerializeField] private GameObject objOff_;

		// ..Timer
		[SerializeField] private Revolt3.UI.uTimer timer_;

		// ..Open Condition
		[SerializeField]
		private UILabel openCondition ;

		// ..UIBaseLabel
		[SerializeField] private uBoldLabel blabTitle1_;
		[SerializeField] private uBoldLabel blabTitle2_;
		[SerializeField] private uBoldLabel blabTitle3_;

		// ..Align
		[SerializeField] private uAlignCenter centerTitle_;

		// TEST Variable
		private Revolt3.User.Data userData_;
		private bool TEST_UNLOCK_WGP = false;

		// 초기화
		public void Init()
		{
			// Cached here because the level check below and nothing else in Init reads it;
			// GameManager must already hold user data.
			userData_ = Revolt3.GameManager.Instance.UserData;

			// Starts in the locked state, so the off object stays shown unless the level check
			// passes and SetInfo flips it.
			SetActive(false);
            MyData.Data.RV3_ModeTable modeTable = MyData.Data.DataManager.GetRV3_ModeTable((int)eGameMode.WGP);
            // TEST_UNLOCK_WGP forces the open branch whatever the user's level is.
            if (userData_.Level >= modeTable.ModeOpenLevel || TEST_UNLOCK_WGP == true)
			{
                SetInfo();
                // When the countdown ends, SetInfo runs again and asks GPMgr for fresh seconds
                // until the season ends.
                timer_.onFinished = new DelegateDefault(SetInfo);
			}
			else
			{
                // The label is optional; Unity's bool check is false when it is unassigned or
                // destroyed.
                if (openCondition)
                {
                    openCondition.text = string.Format(Revolt3.Constants.STR.OpenConditionLevel, modeTable.ModeOpenLevel);
                }
            }

			// ..Align
			Vector3 localPosition = blabTitle1_.transform.localPosition;
			blabTitle1_.Set(uBoldLabel.eBoldPos.Front, uBoldLabel.eBoldType.Big, Revolt3.Constants.STR.Title_World, 0.0f);
			// Each next word starts 10 units right of where the previous one ends, e.g. a first
			// title ending at x=120 puts the second at x=130; endPosX_ is read only after Set has
			// been given the text.
			localPosition.x = blabTitle1_.endPosX_ + 10.0f;
			blabTitle2_.transform.localPosition = localPosition;
			blabTitle2_.Set(uBoldLabel.eBoldPos.Front, uBoldLabel.eBoldType.Big, Revolt3.Constants.STR.Title_Grand, 0.0f);
			localPosition.x = blabTitle2_.endPosX_ + 10.0f;
			blabTitle3_.transform.localPosition = localPosition;
			blabTitle3_.Set(uBoldLabel.eBoldPos.Front, uBoldLabel.eBoldType.Big, Revolt3.Constants.STR.Title_Prix, 0.0f);

			// Centered only after all three labels are placed, so the whole title is centered as
			// one block.
			centerTitle_.Set();
		}

		// 정보 세팅
		private void SetInfo()
		{
            SetActive(true);
            // The end time is in realtimeSinceStartup seconds, which Time.timeScale does not
            // affect, e.g. now=500 with 3600 s left gives an end time of 4100.
            timer_.SetEndTime(Time.realtimeSinceStartup + Revolt3.Library.Singleton<Revolt3.Mode.GPMgr>.Instance.WGPInfo_.GetSecUntilSeasonsEnd());
        }

		// 모드 선택
		public void OnClick_Mode()
		{
			// The on object is active only when the mode is unlocked, so a locked mode shows an
			// info popup instead of the rank select.
			if (objOn_.activeSelf == true)
			{
                AnalyticsManager.Instance.SendCampain(Revolt3.Constants.Ananlytics.PM_Entry_WGPMode);
                UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_SELECT_WGP_RANK, null);
			}
            else
            {
                UIManager.OpenPopup(Revolt3.Constants.STR.Info, Revolt3.Constants.STR.Msg_NotOpenGP);
            }
			
		}

		// WGPinfo 받은 후 SubUI 결정
		private void ReceiveWGPInfo(Revolt3.NetworkManager.HttpResult _err, Boomlagoon.JSON.JSONObject _json)
		{
			if (_err == Revolt3.NetworkManager.HttpResult.Success)
			{
				Revolt3.Library.Singleton<Revolt3.Mode.GPMgr>.Instance.WGPInfo_.FromJsonObject(_json);
				OpenSubUI();
			}
			else
			{
				UIManager.OpenErrorPopup(_err);
			}
		}

		private void OpenSubUI()
		{
			UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_MODE_WGP, null); // 신청 팝업.
		}

		// 활성화 결정
		public void SetActive(bool _active)
		{
			// The two objects are always set opposite to each other, so exactly one state is
			// shown.
			if (_active == true)
			{
				objOn_.SetActive(true);
				objOff_.SetActive(false);
			}
			else
			{
				objOn_.SetActive(false);
				objOff_.SetActive(true);
			}
		}

		void Update()
		{
		}
	}
}
