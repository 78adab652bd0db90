/*
 * Shows the experience and level-up results after a race, animating the level bar from the
 * pre-race state to the player's current level and exp. OnOpen sums cumulative exp from the
 * level-up table to fill the received and to-next-level XP values, and fills up to four unlock
 * entries. It then either finishes at once or starts StartAni. StartAni and EndAni share
 * UpdateFinishTime as their deadline. On a level-up, the level-up effect calls NextAni, which runs
 * EndAni. Both paths end in OnFinish, which shows the Continue button.
 */
using UnityEngine;
using System.Collections;
using Revolt3;
using Revolt3.Mode;
using Revolt3.UI;
using LitJson;
using Boomlagoon.JSON;

namespace UISystem
{
	public class uRaceRsult_Level_Rewards : SubUIBase
	{
		/// <summary>
		/// Result value kept from OnOpen and passed unchanged to the finish screen by
		/// OnClick_Continue.
		/// </summary>
		UIRaceRsultValue Value_;

		[SerializeField] GameObject Right;
		[SerializeField] GameObject ContinueBtn;
		[SerializeField] GameObject ShareBtn;

		[SerializeField] uLevel Level;
		[SerializeField] uReward EXP_Received;
		[SerializeField] uReward EXP_NextLevel;
		[SerializeField] uEXPRewardItem[] LevelUpRewards = new uEXPRewardItem[4];

		/// <summary>
		/// Deadline in Time.time seconds read by StartAni and EndAni; OnOpen sets it to one second
		/// ahead and NextAni to half a second ahead.
		/// </summary>
		float UpdateFinishTime;
		/// <summary>
		/// Exp the bar fills toward in StartAni: the NextEXP of the old level's table row on a
		/// level-up, otherwise the player's current exp.
		/// </summary>
		float NextEXP_;
		bool IsLevelUp_;

		public override eSubUI GetUIType () { return eSubUI.SU_RACE_RESULT_LEVEL_REWARDS; }

		#region [ COROUTINE ]
		public override IEnumerator OnOpen(UIValueBase _value)
		{
			Value_		= (UIRaceRsultValue)_value;

			if(ContinueBtn) { ContinueBtn.SetActive(false); }
			if(Right) 		{ Right.SetActive(false); }

			SetShareBtn(false);

			// The bar starts at the pre-race level and exp, and the fill-up lasts one second.
			UpdateFinishTime = Time.time + 1.0f;
			Level.Set(CampaignMgr.Instance.Result.OldMyInfo.level, CampaignMgr.Instance.Result.OldMyInfo.exp);

			IsLevelUp_ = CampaignMgr.Instance.Result.IsLevelUp;
			if(IsLevelUp_) 
			{
				MyData.Data.RV3_UserLevelUpTable l_Table = MyData.Data.DataManager.GetRV3_UserLevelUpTable(CampaignMgr.Instance.Result.OldMyInfo.level);
				NextEXP_ = l_Table.NextEXP;
			}
			else
			{
				NextEXP_ = GameManager.Instance.UserData.Exp;
			}

			// Cumulative exp is the TotalEXP of the row one below the level plus the exp within
			// the level. Level 1 (index 0) skips the lookup and uses the raw exp. E.g. level 3
			// with 40 exp and a row-2 TotalEXP of 100 gives 140.
			int		OldTableIndex = CampaignMgr.Instance.Result.OldMyInfo.level - 1;
			int		OldTotalExp;
			if(OldTableIndex > 0)
			{
				MyData.Data.RV3_UserLevelUpTable l_OldTable = MyData.Data.DataManager.GetRV3_UserLevelUpTable(OldTableIndex);
				OldTotalExp = l_OldTable.TotalEXP + CampaignMgr.Instance.Result.OldMyInfo.exp;
			}
			else
			{
				OldTotalExp = CampaignMgr.Instance.Result.OldMyInfo.exp;
			}
			

			int		NewTableIndex = GameManager.Instance.UserData.Level - 1;
			int		NewTotalExp;
			if(NewTableIndex > 0)
			{
				MyData.Data.RV3_UserLevelUpTable l_NewTable = MyData.Data.DataManager.GetRV3_UserLevelUpTable(NewTableIndex);
				NewTotalExp = l_NewTable.TotalEXP + GameManager.Instance.UserData.Exp;
			}
			else
			{
				NewTotalExp = GameManager.Instance.UserData.Exp;
			}

			// Row for the current level. Its TotalEXP minus NewTotalExp is the exp still needed,
			// and its unlock fields fill the reward slots below.
			MyData.Data.RV3_UserLevelUpTable l_NextTable = MyData.Data.DataManager.GetRV3_UserLevelUpTable(GameManager.Instance.UserData.Level);
			EXP_Received		.Set(MyData.Data.eRewardType.XP, NewTotalExp - OldTotalExp, false);
			EXP_NextLevel		.Set(MyData.Data.eRewardType.XP, l_NextTable.TotalEXP - NewTotalExp, false);

			EXP_Received		.PlayAniEF();
			EXP_NextLevel		.PlayAniEF();

			// i advances once per filled slot, so the slots are filled in order with no gaps, and
			// the loop at the end hides slots i through 3.
			int i = 0;
			if(l_NextTable.OpenSystem != MyData.Data.eOpenSystem.NONE)
			{
				LevelUpRewards[i++].Set(GameManager.GetEnumString(l_NextTable.OpenSystem.ToString()));
			}

			if(l_NextTable.OpenChapter != 0)
			{
				string str = string.Format(GameManager.GetString(Constants.STR.CHAPTER_UNLOCKED), l_NextTable.OpenChapter.ToString("0"));
				LevelUpRewards[i++].Set(str);
			}

			if(l_NextTable.RewardType != MyData.Data.eRewardType.NONE)
			{
				LevelUpRewards[i++].Set(l_NextTable.RewardType, l_NextTable.RewardValue);
			}

			if(l_NextTable.RewardType != MyData.Data.eRewardType.NONE)
			{
				LevelUpRewards[i++].Set(GameManager.GetString(Constants.STR.BATTERY_REFILL));
			}
			

			while(i < 4)
			{
				LevelUpRewards[i].Hide();
				++i;
			}

			// No exp gained, so the bar animation is skipped and the final state is shown at once.
			if(OldTotalExp == NewTotalExp)
			{
				OnFinish();
			}
			else
			{
				// The coroutine runs on UIManager's component rather than this one.
				UIManager.Instance.StartCoroutine(StartAni());
			}

			yield return null;
		}
		#endregion
		public override void OnKeyEscape() { uExitMenu.Instance.Event_CancelBtn();	}

		/// <summary>
		/// Final state: current level and exp, with Continue shown; Right and Share appear only
		/// when the race caused a level-up.
		/// </summary>
		void OnFinish()
		{
			Level.Set(GameManager.Instance.UserData.Level, GameManager.Instance.UserData.Exp);

			if(ContinueBtn) { ContinueBtn.SetActive(true); }
			
			if(CampaignMgr.Instance.Result.IsLevelUp)
			{
				if(Right) { Right.SetActive(true); }
				SetShareBtn(true);
			}
		}

		/// <summary>
		/// Passed as the level-up effect's callback; gives EndAni half a second for the new level's
		/// fill.
		/// </summary>
		void NextAni()
		{
			UpdateFinishTime = Time.time + 0.5f;
			UIManager.Instance.StartCoroutine(EndAni());
		}

		void SetShareBtn(bool _active)
		{
			if(ShareBtn) { ShareBtn.SetActive(_active); }
		}

		/// <summary>
		/// Success opens an OK box; otherwise a non-empty server message is shown in a popup, and
		/// failing that a generic popup is built from the error code.
		/// </summary>
		void CallbackUpload( NetworkManager.HttpResult _err, string _ErrorMsg = "" )
		{
			if( _err == NetworkManager.HttpResult.Success )
			{
				uMsgBox_Ok.Value l_Value = new uMsgBox_Ok.Value(Constants.STR.FBShare_Success);
				UIManager.Instance.OpenSubUI(eSubUI.SU_MSGBOX_OK, l_Value);
			}
			else if( _ErrorMsg.Length > 0 )
			{
				UIManager.OpenPopup(Constants.STR.Title_FaceBookPlatformBind, _ErrorMsg);
			}
			else
			{
				UIManager.OpenErrorPopup(_err);
			}

		}
		#region [ BUTTON EVENTS ]
		public void OnClick_Share()
		{
			string l_Str = string.Format(Constants.STR.FBShare_RaceReport_Desc, GameManager.Instance.UserData.Nickname, GameManager.Instance.UserData.Level);
			// The formatted text goes with the screenshot upload, and the outcome arrives in
			// CallbackUpload.
			FaceBookMgr.Ins.UploadScreenShot(l_Str, new NetworkManager.CallbackResult(CallbackUpload));

		}

		public void OnClick_Continue()
		{
			UIManager.Instance.CloseSubUI(1, new OpenSubUIValue(eSubUI.SU_RACE_RESULT_FINISH, Value_));
		}
		#endregion

		#region [ COROUTINE FUNCTION ]
		IEnumerator StartAni()
		{
			while(true)
			{
				if(UpdateFinishTime < Time.time)
				{
					// On a level-up, the bar resets to the new level at zero exp and the level-up
					// effect opens; the rest of the fill waits for its NextAni callback.
					if(IsLevelUp_)
					{
						NativeServiceMgr.Instance.SetAchieve_Level(GameManager.Instance.UserData.Level);
						Level.Set(GameManager.Instance.UserData.Level, 0.0f);

						Effect.uLevelUp.Value l_Value = new Effect.uLevelUp.Value(NextAni);
						UIManager.Instance.OpenSubUI(eSubUI.SU_EFFECT_LEVELUP, l_Value);
					}
					else
					{
						OnFinish();
					}
					break;
				}
				else
				{
					// The rate climbs from 0 to 1 over the second. E.g. with 0.25 s left the rate
					// is 0.75, so old exp 40 heading to 100 shows 40 + 60 × 0.75 = 85.
					float l_Rate = 1.0f - (UpdateFinishTime - Time.time);

					float l_Exp = ((NextEXP_ - CampaignMgr.Instance.Result.OldMyInfo.exp) * l_Rate) + CampaignMgr.Instance.Result.OldMyInfo.exp;
					Level.Set(CampaignMgr.Instance.Result.OldMyInfo.level, l_Exp);
				}

				yield return new WaitForEndOfFrame();
			}
		}

		IEnumerator EndAni()
		{
			while(true)
			{
				if(UpdateFinishTime < Time.time)
				{
					OnFinish();
					break;
				}
				else
				{
					// At most 0.5 s remains, so doubling keeps the rate running from 0 to 1. E.g.
					// with 0.1 s left the rate is 0.8, and 50 exp shows (int)40.
					float l_Rate = 1.0f - ((UpdateFinishTime - Time.time) * 2.0f);

					int l_Exp = (int)(GameManager.Instance.UserData.Exp * l_Rate);
					Level.Set(GameManager.Instance.UserData.Level, l_Exp);
				}

				yield return new WaitForEndOfFrame();
			}
		}
		#endregion
	}
}
