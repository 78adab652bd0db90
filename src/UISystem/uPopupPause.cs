/*
 * Pause popup for a race or a replay. Outside multiplayer, opening sets the static pause_ flag,
 * and Update holds Time.timeScale at zero while it is set. Closing clears the flag and then either
 * starts the stage's resume countdown or restores time scale 1. isResume_ decides which: Resume
 * keeps it true, while leaving or giving up clears it. Giving up hands the race-to-lobby screen a
 * chain of sub UIs to reopen for the current game mode.
 */
using UnityEngine;
using System.Collections;

using Revolt3;

using MyData.Data;

namespace UISystem
{
    public class uPopupPause : SubUIBase
    {
		#region UNITY_INSPECTOR
		[SerializeField]
		UIPanel							panel_							= null;
		[SerializeField]
		UIGrid							grid_							= null;
		[SerializeField]
		GameObject[]					objBtnGameOnly_					= null;
		#endregion
		/// <summary>
		/// Static, so every instance shares it; Pause sets it, OnClose clears it, and Update reads
		/// it each frame.
		/// </summary>
		public static bool 				pause_							= false;
		/// <summary>
		/// When true, closing an unfinished race runs the resume countdown; it is reset to true on
		/// each open.
		/// </summary>
		bool 							isResume_						= true;

		public uPopupPause() {}

		#region Override
		public override eSubUI GetUIType()
		{
			return eSubUI.SU_POPUP_PAUSE;
		}

		override public IEnumerator OnOpen(UIValueBase _value)
		{
			// Puts this panel one depth above its parent panel so it draws on top.
			panel_.depth = GetComponentInParent<UIPanel>().depth + 1;

			isResume_ = true;

			// In a replay, the game-only buttons are hidden and the grid is repositioned so the
			// remaining buttons close the gap.
			if(ReplayMgr.Ins.IsReplayMode_)
			{
				for(int i=0;i<objBtnGameOnly_.Length;++i)
				{
					objBtnGameOnly_[i].SetActive(false);
				}
				grid_.Reposition();
			}

			// In multiplayer the popup opens without setting the pause flag, so time keeps
			// running.
			if(GameManager.Instance.CurrentGameMode != eGameMode.MULTIPLAY)
				Pause();
			
			return base.OnOpen(_value);
		}

		public override IEnumerator OnClose()
		{
			pause_ = false;

			// For an unfinished race being resumed, the countdown handles time scale; any other
			// close restores it to 1 immediately.
			if(isResume_ && !GameManager.Instance.RaceManager.IsRaceFinished())
				uStage.UI.StartCountDown_Resume();	
			else
				Time.timeScale = 1.0f;

			return base.OnClose();
		}
		#endregion
		#region INPUT 
		public void	OnClick_Option()
		{
			if(UIManager.Instance != null)
			{
				AnalyticsManager.Instance.SendCampain(Constants.Ananlytics.PM_Entry_Option);
				UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_OPTION);
			}
		}

		public void	OnClick_Lobby()
		{			
			// A replay leaves for the lobby at once; a live race first asks for confirmation, and
			// the yes callback performs the exit.
			if(ReplayMgr.Ins.IsReplayMode_)
			{		
				isResume_ = false;
				GoToLobby();
			}
			else
			{
				uMsgBox_YesNo.Value msgBoxValue = new uMsgBox_YesNo.Value(Constants.STR.GiveUp_Title, Constants.STR.GiveUp_GoToLobby, eCautionButtonType.YES_NO, delegate() 
					{
						isResume_ = false;

						if(GameManager.Instance.CurrentGameMode == eGameMode.MULTIPLAY)
							Revolt3.Mode.MultiMgr.Instance.ExitRoom();

						// Before the lobby transition, time scale is restored and any running
						// stage countdown is cancelled.
						Time.timeScale = 1.0f;		
						uStage.UI.StartCountDown_Cancel();

						// In LIMIT mode outside a replay, a sub UI is closed first and its
						// callback retires the race before going to the lobby; other modes go
						// straight to the lobby.
						if(GameManager.Instance.CurrentGameMode == eGameMode.LIMIT && !ReplayMgr.Ins.IsReplayMode_)
						{
							UIManager.Instance.CloseSubUI(delegate()
								{
									GameManager.Instance.RaceManager.Retire();
									GoToLobby();

								}, 1);
						}
						else
							GoToLobby();

					}, null);
				
				UIManager.Instance.OpenSubUI(eSubUI.SU_MSGBOX_YESNO, msgBoxValue);
			}
		}

		void GoToLobby()
		{
			// Tutorials return through the lobby loader flagged as tutorial; other races use the
			// race-to-lobby screen with no value.
			if(uStage.UI.IsTutorial)
			{
				UILoadLobbyValue mainValue = new UILoadLobbyValue();
				mainValue.isTutorial_ = true;
				UIManager.Instance.OpenMainUI(eMainUI.MU_LOADLOBBY, mainValue, true);
			}
			else
				UIManager.Instance.OpenMainUI(eMainUI.MU_RACE_TO_LOBBY, null, true);
		}

		public void	OnClick_GiveUp()
		{
			// Cleared before the finished check, so a finished race closes without the resume
			// countdown.
			isResume_ = false;

			if(GameManager.Instance.RaceManager.IsRaceFinished())
			{
				OnBtnClose();
				return;
			}
			// The yes callback takes one of three paths: a tutorial goes to the lobby loader, and
			// a started live race is retired after a sub UI closes. Anything else goes to
			// race-to-lobby with screens to reopen.
			uMsgBox_YesNo.Value msgBoxValue = new uMsgBox_YesNo.Value(Constants.STR.GiveUp_Title, Constants.STR.GiveUp_GoToSelect, eCautionButtonType.YES_NO, delegate() 
				{
					uStage.UI.StartCountDown_Cancel();

					if(uStage.UI.IsTutorial)
					{
						UILoadLobbyValue mainValue = new UILoadLobbyValue();
						mainValue.isTutorial_ = true;
						UIManager.Instance.OpenMainUI(eMainUI.MU_LOADLOBBY, mainValue, true);
					}
					else if(!uStage.UI.IsTutorial && !ReplayMgr.Ins.IsReplayMode_ && GameManager.Instance.RaceManager.IsRaceStart())
					{
						UIManager.Instance.CloseSubUI(delegate()
							{
								GameManager.Instance.RaceManager.Retire();
							}, 1);
					}
					else
					{
						// Stays null for any mode not handled below, so race-to-lobby then gets
						// nothing to reopen.
						uRaceToLobby.Value value = null;

						if(GameManager.Instance.CurrentGameMode == eGameMode.MULTIPLAY)
						{
							// Multiplayer reopens mode select and then the multiplayer main popup
							// on its main tab.
							uPopupModeSelect.Value selectModeValue = new uPopupModeSelect.Value(GameManager.Instance.CurrentGameMode);
							OpenSubUIValue openSubUIValue_01 = new OpenSubUIValue(eSubUI.SU_POPUP_SELECT_MODE, selectModeValue);
							uMultiMain.Value multiMainValue = new uMultiMain.Value(uMultiMain.eTYPE.Main);
							OpenSubUIValue openSubUIValue_02 = new OpenSubUIValue(eSubUI.SU_POPUP_MULTI_MAIN, multiMainValue);
							value = new uRaceToLobby.Value(openSubUIValue_01, openSubUIValue_02);
						}
						else if(GameManager.Instance.CurrentGameMode == eGameMode.NONE)
						{
							uPopupModeSelect.Value selectModeValue = new uPopupModeSelect.Value(GameManager.Instance.CurrentGameMode);
							OpenSubUIValue openSubUIValue_01 = new OpenSubUIValue(eSubUI.SU_POPUP_SELECT_MODE, selectModeValue);

							OpenSubUIValue openSubUIValue_02 = new OpenSubUIValue(eSubUI.SU_POPUP_CHAPTER_SELECT);

							value = new uRaceToLobby.Value(openSubUIValue_01, openSubUIValue_02);
						}
						else if(GameManager.Instance.CurrentGameMode == eGameMode.IGP)
						{
							OpenSubUIValue openSubUIValue_01 = new OpenSubUIValue(eSubUI.SU_POPUP_SELECT_MODE);
							OpenSubUIValue openSubUIValue_02 = new OpenSubUIValue(eSubUI.SU_POPUP_MODE_IGP);
							value = new uRaceToLobby.Value(openSubUIValue_01, openSubUIValue_02);
						}
						else if(GameManager.Instance.CurrentGameMode == eGameMode.WGP)
						{
							uPopupMode_Wgp.Value wgpValue = new uPopupMode_Wgp.Value(true);
							OpenSubUIValue openSubUIValue_01 = new OpenSubUIValue(eSubUI.SU_POPUP_SELECT_MODE);
							OpenSubUIValue openSubUIValue_02 = new OpenSubUIValue(eSubUI.SU_POPUP_SELECT_WGP_RANK);
							OpenSubUIValue openSubUIValue_03 = new OpenSubUIValue(eSubUI.SU_POPUP_MODE_WGP, wgpValue);
							value = new uRaceToLobby.Value(openSubUIValue_01, openSubUIValue_02, openSubUIValue_03);
						}
						else if(GameManager.Instance.CurrentGameMode == eGameMode.LIMIT)
						{
							OpenSubUIValue openSubUIValue_01 = new OpenSubUIValue(eSubUI.SU_POPUP_SELECT_MODE);
							OpenSubUIValue openSubUIValue_02 = new OpenSubUIValue(eSubUI.SU_POPUP_LIMIT_RACE_SELECT);

							// The stage select receives a cleared count over IDs StartID to
							// StartID + MaxStageCount - 1, counting states equal to 1. For
							// example, states 1, 1 and 0 give 2.
							RV3_LimitGroupTable limitGroupInfo = DataManager.GetRV3_LimitGroupTable(GameManager.Instance.CurrentLimitGroupID);

							int cleardStageCount = 0;

							for(int i=0;i<Constants.Limit.MaxStageCount;++i)
							{
								int clearState = GameManager.Instance.UserData.GetCampaignClearState(limitGroupInfo.StartID+i);

								if(clearState == 1)
									++cleardStageCount;
							}

							uLimit_StageSelect.Value stageSelectValue = new uLimit_StageSelect.Value(limitGroupInfo, cleardStageCount);
							OpenSubUIValue openSubUIValue_03 = new OpenSubUIValue(eSubUI.SU_POPUP_LIMIT_STAGE_SELECT, stageSelectValue);

							value = new uRaceToLobby.Value(openSubUIValue_01, openSubUIValue_02, openSubUIValue_03);
						}

						UIManager.Instance.OpenMainUI(eMainUI.MU_RACE_TO_LOBBY, value, true);
					}					
				}, null);

			UIManager.Instance.OpenSubUI(eSubUI.SU_MSGBOX_YESNO, msgBoxValue);
		}
		public void	OnClick_Resume()
		{
			isResume_ = true;
			OnBtnClose();
		}
		#endregion
		#region Util	
		/// <summary>
		/// Sets the shared pause flag and forces a garbage collection while play is stopped.
		/// </summary>
		void Pause()
		{
			pause_ = true;
			System.GC.Collect();
		}

		/// <summary>
		/// Runs every frame while paused, so anything that raises the time scale is pushed back to
		/// zero.
		/// </summary>
		void Update()
		{
			if(pause_ && Time.timeScale > 0f)
				Time.timeScale = 0;
		}
		#endregion
	}
}
