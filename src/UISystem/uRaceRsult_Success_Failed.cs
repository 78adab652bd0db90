/*
 * UIRaceRsultValue carries the game mode and the success flag through every race result screen.
 * uRaceRsult_Success_Failed shows the success or failure visuals and sound, then waits three
 * seconds. For certain campaign and limit stages it sends an analytics string and waits one second
 * more. On success it hands over to the first reward screen that has data, and on failure it goes
 * to the finish screen.
 */
using UnityEngine;
using System.Collections;
using Revolt3;
using Revolt3.Mode;

namespace UISystem
{
	/// <summary>
	/// Shared by the result screens, each of which casts its open value to this type.
	/// </summary>
	public class UIRaceRsultValue : UIValueBase
	{
		public bool IsSuccess;
		public bool IsRetire_;
		public eGameMode GameMode_;

		public UIRaceRsultValue(eGameMode _GameMode, bool _IsSuccess)
		{
			GameMode_ = _GameMode;
			IsSuccess = _IsSuccess;
		}
	}
	

	public class uRaceRsult_Success_Failed : SubUIBase
	{
		public GameObject goSuccess;
		public GameObject goFailed;

		public AudioClip acSuccess;
		public AudioClip acFailed;

		UIRaceRsultValue Value_;

		public override eSubUI GetUIType () { return eSubUI.SU_RACE_RESULT_SUCCESS_FAILED; }

		#region COROUTINE
		public override IEnumerator OnOpen(UIValueBase _value)
		{
			Value_		= (UIRaceRsultValue)_value;

			// The visuals and sound are optional; any null reference is skipped.
			if(Value_.IsSuccess) 
			{
				if(goSuccess != null) goSuccess.SetActive(true);
				if(goFailed != null) goFailed.SetActive(false);

				if(acSuccess != null) SoundMgr.Instance.PlayOnce(acSuccess);
			}
			else 
			{
				if(goSuccess != null) goSuccess.SetActive(false);
				if(goFailed != null) goFailed.SetActive(true);

				if(acFailed != null) SoundMgr.Instance.PlayOnce(acFailed);
			}

			StartCoroutine(StartAni());

			yield return null;
		}
		#endregion

		public override void OnKeyEscape() { uExitMenu.Instance.Event_CancelBtn();	}

		/// <summary>
		/// Both branches wait three seconds before any analytics or navigation.
		/// </summary>
		IEnumerator StartAni()
		{
			// 레이스 이벤트
			if(Value_.IsSuccess) 
			{
				yield return new WaitForSeconds(3.0f);

				switch(Value_.GameMode_)
				{
				case eGameMode.CAMPAIGN:
					// Campaign stages 3, 6 and 10 send a string in the form prefix_chapter_stage,
					// e.g. chapter 2 stage 6 gives prefix + "_2_6".
					if(GameManager.Instance.CurrentStageNum.Equals(3) || 
					   GameManager.Instance.CurrentStageNum.Equals(6) || 
					   GameManager.Instance.CurrentStageNum.Equals(10))
					{
						string strPM = Values.MakeString(new string[]{Constants.Ananlytics.PM_RaceResult_Campaign_Success, "_", GameManager.Instance.CurrentChapterNum.ToString(), "_", GameManager.Instance.CurrentStageNum.ToString()});
						AnalyticsManager.Instance.SendCampain(strPM);

						yield return new WaitForSeconds(1.0f);
					}
					break;

				case eGameMode.LIMIT:
					// Limit mode reports only stage 10.
					if(GameManager.Instance.CurrentStageNum.Equals(10))
					{
						string strPM = Values.MakeString(new string[]{Constants.Ananlytics.PM_RaceResult_Limit_Success, "_", GameManager.Instance.CurrentChapterNum.ToString(), "_", GameManager.Instance.CurrentStageNum.ToString()});
						AnalyticsManager.Instance.SendCampain(strPM);

						yield return new WaitForSeconds(1.0f);
					}
					break;

				}

				// 5. 보관함
				var l_Result = CampaignMgr.Instance.Result;
				// Only the first matching check is used: box rewards, then random rewards, then a
				// lottery with at least three entries, and otherwise the level rewards directly.
				if(l_Result.BoxReward.Count > 0)
				{
					UIManager.Instance.CloseSubUI(1, new OpenSubUIValue(eSubUI.SU_RACE_RESULT_BOX_REWARDS, Value_));
				}
				else if(l_Result.RndReward.Count > 0)
				{
					UIManager.Instance.CloseSubUI(1, new OpenSubUIValue(eSubUI.SU_RACE_RESULT_POTENTIAL_REWARDS, Value_));
				}
				else if(l_Result.LotteryReward.Reward.Count >= 3)
				{
					UIManager.Instance.CloseSubUI(1, new OpenSubUIValue(eSubUI.SU_RACE_RESULT_POTENTIAL_REWARDS2, Value_));
				}
				else
				{
					CampaignMgr.Instance.OpenRaceResult_LevelRewards(Value_);
				}
			}
			else
			{
				yield return new WaitForSeconds(3.0f);

				switch(Value_.GameMode_)
				{
				case eGameMode.CAMPAIGN:
					if(GameManager.Instance.CurrentStageNum.Equals(3) || 
					   GameManager.Instance.CurrentStageNum.Equals(6) || 
					   GameManager.Instance.CurrentStageNum.Equals(10))
					{
						string strPM = Values.MakeString(new string[]{Constants.Ananlytics.PM_RaceResult_Campaign_Fail, "_", GameManager.Instance.CurrentChapterNum.ToString(), "_", GameManager.Instance.CurrentStageNum.ToString()});
						AnalyticsManager.Instance.SendCampain(strPM);

						yield return new WaitForSeconds(1.0f);
					}
					break;
				
				case eGameMode.LIMIT:
					if(GameManager.Instance.CurrentStageNum.Equals(10))
					{
						string strPM = Values.MakeString(new string[]{Constants.Ananlytics.PM_RaceResult_Limit_Fail, "_", GameManager.Instance.CurrentChapterNum.ToString(), "_", GameManager.Instance.CurrentStageNum.ToString()});
						AnalyticsManager.Instance.SendCampain(strPM);

						yield return new WaitForSeconds(1.0f);
					}
					break;

				}

				// Failure skips every reward screen.
				UIManager.Instance.CloseSubUI(1, new OpenSubUIValue(eSubUI.SU_RACE_RESULT_FINISH, Value_));
			}
		}
	}
}
