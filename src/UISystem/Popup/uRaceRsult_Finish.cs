using System.Collections;
using MyData.Data;
using Revolt3;
using Revolt3.UI.RaceResult;
using UnityEngine;

namespace UISystem.Popup
{
	/// <summary>
	/// Last campaign/limit result screen: the success panel (best time, rewards, retry, replay,
	/// share) or the fail panel (times, reward, retry, replay, exclusive items), each filling itself
	/// when it is shown, and the way back to the lobby with the mode's popups reopened.
	/// </summary>
	public class uRaceRsult_Finish : SubUIBase
	{
		[SerializeField] private uCampaignSuccess success_;
		[SerializeField] private uCampaignFail fail_;

		UIRaceRsultValue Value_;

		public override eSubUI GetUIType() { return eSubUI.SU_RACE_RESULT_FINISH; }

		public override IEnumerator OnOpen(UIValueBase _value)
		{
			Value_ = (UIRaceRsultValue)_value;

			// Turned off first, so the shown panel's OnEnable runs again on every open.
			success_.gameObject.SetActive(false);
			fail_.gameObject.SetActive(false);
			success_.gameObject.SetActive(Value_.IsSuccess);
			fail_.gameObject.SetActive(!Value_.IsSuccess);

			yield return null;
		}

		public override void OnKeyEscape() { uExitMenu.Instance.Event_CancelBtn(); }

		public void OnClick_Lobby()
		{
			uRaceToLobby.Value value;
			OpenSubUIValue selectMode = new OpenSubUIValue(eSubUI.SU_POPUP_SELECT_MODE);

			if (Value_.GameMode_ == eGameMode.LIMIT)
			{
				RV3_LimitGroupTable limitGroupInfo = DataManager.GetRV3_LimitGroupTable(GameManager.Instance.CurrentLimitGroupID);

				int cleardStageCount = 0;
				for (int i = 0; i < Constants.Limit.MaxStageCount; ++i)
				{
					if (GameManager.Instance.UserData.GetCampaignClearState(limitGroupInfo.StartID + i) == 1)
						++cleardStageCount;
				}

				uLimit_StageSelect.Value stageSelect = new uLimit_StageSelect.Value(limitGroupInfo, cleardStageCount);
				value = new uRaceToLobby.Value(selectMode,
					new OpenSubUIValue(eSubUI.SU_POPUP_LIMIT_RACE_SELECT),
					new OpenSubUIValue(eSubUI.SU_POPUP_LIMIT_STAGE_SELECT, stageSelect));
			}
			else
			{
				value = new uRaceToLobby.Value(selectMode, new OpenSubUIValue(eSubUI.SU_POPUP_CHAPTER_SELECT));
			}

			UIManager.Instance.OpenMainUI(eMainUI.MU_RACE_TO_LOBBY, value, true);
		}
	}
}
