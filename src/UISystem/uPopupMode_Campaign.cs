/*
 * Drives the popup for one campaign stage. OnOpen takes the chapter and stage from a
 * CampaignModeValue, looks up that stage's campaign table row, and fills the info, track, reward
 * and bottom-menu widgets through SetInfo. Starting a race goes OnClick_RaceStart (entry checks
 * and an offroad warning), then RaceStart (battery check and server request, or a direct move when
 * offline), then ReceiveCampaignRaceStart, then MoveMainUI, which opens the lobby-to-race screen.
 * IsRaceStart_ blocks a second start while one is under way, and failures clear it. OnOpen
 * switches the top bar's ticket display to its big form, and OnDestroy switches it back.
 */
using MyData.Data;
using Revolt3;
using UISystem.Mode.Campaign;
using System.Collections;
using UnityEngine;
using AssetResource.Core;
using Revolt3.Mode;
using Revolt3.Library.Extenstion;
using UISystem.Mode;

namespace UISystem
{
	public class uPopupMode_Campaign : SubUIBase
	{
		#region     Field Inspector
		[SerializeField]
		private UILabel labChapter_;
		[SerializeField]
		private UILabel labChapterNum_;
		[SerializeField]
		private UILabel labChapterStage_;
		[SerializeField]
		private UISystem.Mode.Campaign.uModeInfo info_;
		[SerializeField]
		private UISystem.Mode.uTrackInfo trackInfo_;
		[SerializeField]
		private uRewards rewards_;
		[SerializeField]
		private uBottomMenu bottomMenu_;
		/// <summary>
		/// Set in OnOpen and read by every later step, including the callback handed to the
		/// car-select popup.
		/// </summary>
		private CampaignModeValue campaignValue_;
		/// <summary>
		/// The campaign table row for this chapter and stage. OnOpen must assign it before calling
		/// SetInfo, because SetInfo and the race-start checks read it.
		/// </summary>
		private RV3_CampaignModeTable modeTable_;
		/// <summary>
		/// Filled by SetInfo from the speed track. OnClick_RaceStart compares it with the car body
		/// type.
		/// </summary>
		private eTrackType trackType_;
		#endregion  // Field Inspector

		#region   Value Controll

		/// <summary>
		/// Payload for OnOpen. The same instance is forwarded to the car-select popup.
		/// </summary>
		public class CampaignModeValue : UIValueBase
		{
			public int chapterID_;
			public int stageNum_;
			public bool IsTutorial_;

			public CampaignModeValue(int _chapterID, int _stageNum, bool _isTutorial = false)
			{
				this.chapterID_ = _chapterID;
				this.stageNum_ = _stageNum;
				this.IsTutorial_ = _isTutorial;
			}
		}

		/// <summary>
		/// Set to true once a start request is sent or the offline move happens, so repeated clicks
		/// do nothing. It is cleared on a failed response and on each OnOpen.
		/// </summary>
		private bool IsRaceStart_;
		/// <summary>
		/// Created on first use and then reused for every move to the race screen.
		/// </summary>
		private LobbyToRaceValue uiValue_;
		#endregion  // Value Control

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public uPopupMode_Campaign()
		{
		}

		/// <summary>
		/// UIタイプ取得
		/// </summary>
		public override eSubUI GetUIType()
		{
			return eSubUI.SU_POPUP_MODE_CAMPAIGN;
		}

		/// <summary>
		/// Openアニメーション終了時
		/// </summary>
		public override IEnumerator OnOpen(UIValueBase _value)
		{
			IsRaceStart_ = false;

			// A value of another type throws InvalidCastException here, and a null value throws on
			// the following lines when its fields are read.
			campaignValue_ = (CampaignModeValue)_value;
			labChapter_.text = GameManager.GetString(Constants.STR.Chapter_);
			labChapterNum_.text = campaignValue_.chapterID_.ToString();
			// Chapter 3, stage 2 shows as "3" and "-2" in two separate labels.
			labChapterStage_.text = "-" + campaignValue_.stageNum_.ToString();

			modeTable_ = DataManager.GetRV3_CampaignModeTable(Values.MakeCampaignModeIndex(campaignValue_.chapterID_, campaignValue_.stageNum_));
			SetInfo(campaignValue_.chapterID_, campaignValue_.stageNum_);

			// The campaign mode's ERType decides which ticket type the top bar enlarges.
			RV3_ModeTable modeTable = DataManager.GetRV3_ModeTable((int)eGameMode.CAMPAIGN);
			if (LobbyManager.Instance.TopBar != null) {
				LobbyManager.Instance.TopBar.ticketSet_.SetActiveBigObj(modeTable.ERType);
			}

			return base.OnOpen(_value);
		}

		public override bool IsHideParentUI()
		{
			return true;
		}

		/// <summary>
		/// isPlay is true when the player has already reached this stage. With progress at 2-5,
		/// stage 2-3 gives true (same chapter, 5 &gt;= 3), 2-6 gives false, and any stage in
		/// chapter 1 gives true. The track always comes from TrackIDSpeed, whatever the play type.
		/// </summary>
		private void SetInfo(int _chapterId, int _stageId)
		{
			bool isPlay = false;
			if (GameManager.Instance.UserData.ProgressChapterNum > _chapterId)
			{
				isPlay = true;
			}
			else if (GameManager.Instance.UserData.ProgressChapterNum == _chapterId && GameManager.Instance.UserData.ProgressStageNum >= _stageId)
			{
				isPlay = true;
			}

			RV3_TrackTable track = DataManager.GetRV3_TrackTable(modeTable_.TrackIDSpeed);
			trackType_ = track.TrackType;

			info_.Set(modeTable_);
			trackInfo_.Set(track, modeTable_.LapCount, isPlay);
			rewards_.Set(modeTable_, isPlay);
			bottomMenu_.Set(modeTable_, campaignValue_.IsTutorial_);
		}

		public void OnClick_CarSelect()
		{
			// OnClick_RaceStart is passed as the callback, so the car-select popup can start the
			// race from here.
			uPopupCargo_Mode.Value value = new uPopupCargo_Mode.Value(eGameMode.CAMPAIGN, campaignValue_, OnClick_RaceStart);
			UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_CARGO_MODE, value);
		}

		public void OnClick_RaceStart()
		{
			if (IsRaceStart_)
				return;

			// The entry requirements are checked only when IsCampaignEnter is false. Each failed
			// check opens an error popup and returns before IsRaceStart_ is set.
			if (!GameManager.Instance.IsCampaignEnter)
			{
				if (GameManager.Instance.UserData.SelectedCarTableData.MajorStatWithReinforce.TotalScore < modeTable_.EnterRC)
				{
					UIManager.OpenErrorPopup(NetworkManager.HttpResult.ERR_NOT_ENOUGH_VEHICLE_CONDITION_TO_CAMPAIGN);
					return;
				}
				if (modeTable_.EnterLevel > GameManager.Instance.UserData.MyInfo.level)
				{
					UIManager.OpenErrorPopup(NetworkManager.HttpResult.ERR_NOT_ENTER_CAMPAING_LEVEL);
					return;
				}
			}

			eBodyType bodyType = GameManager.Instance.UserData.SelectedCarTableData.BodyTable.BodyType;
			// An offroad track with an onroad body first shows a yes/no box whose yes action is
			// RaceStart. Every other pairing starts at once.
			if (trackType_ == eTrackType.Offroad && bodyType == eBodyType.Onroad)
			{
				string msg = GameManager.GetString(11296);
				uMsgBox_YesNo.Value value = new uMsgBox_YesNo.Value(msg, eCautionButtonType.YES_NO, RaceStart);
				value.msg_ = GameManager.GetString(11297);
				UIManager.Instance.OpenSubUI(eSubUI.SU_MSGBOX_YESNO, value);
			}
			else
			{
				RaceStart();
			}
		}

		private void RaceStart()
		{
			// When offline, the flag is set and the race screen opens with no battery check and no
			// server call.
			if (NetworkManager.Instance.connectServer_)
			{
				// If the battery is short, the ticket-charge popup opens and IsRaceStart_ stays
				// false, so the player can try again.
				if (GameManager.Instance.UserData.CheckBattery(eTicketType.Battery, modeTable_.EnterBattery))
				{
					// The last played chapter and stage are recorded before the request goes out,
					// whether it then succeeds or fails.
					GameManager.Instance.UserData.LastPlayChapterNum = campaignValue_.chapterID_;
					GameManager.Instance.UserData.LastPlayStageNum = campaignValue_.stageNum_;

					// The flag is set before sending, so a click made while the request is pending
					// is ignored.
					IsRaceStart_ = true;
					CampaignMgr.Instance.SendCampaignRaceStart(Values.MakeCampaignModeIndex(campaignValue_.chapterID_, campaignValue_.stageNum_), ReceiveCampaignRaceStart);
				}
				else
				{
					uTicketCharge.Value value = new uTicketCharge.Value(eGameMode.CAMPAIGN);
					UIManager.Instance.OpenSubUI(eSubUI.SU_MSGBOX_TICKETS_REFRESH, value);
				}
			}
			else
			{
				IsRaceStart_ = true;
				MoveMainUI();
			}
		}

		/// <summary>
		/// On success it sends four analytics events, the first labelled like Label_StagePlay +
		/// "_3_2" for stage 3-2. It then refreshes user data and battery from the response before
		/// moving. On failure it clears the flag and shows the ticket-charge popup for
		/// ERR_NOT_ENOUGH_BATTERY, or the generic error popup for any other error.
		/// </summary>
		private void ReceiveCampaignRaceStart(NetworkManager.HttpResult _err, Boomlagoon.JSON.JSONObject _json)
		{
			if (_err == NetworkManager.HttpResult.Success)
			{
				string strLabel = Constants.Ananlytics.Label_StagePlay + "_" + campaignValue_.chapterID_.ToString() + "_" + campaignValue_.stageNum_.ToString();
				AnalyticsManager.Instance.SendEvent(Constants.Ananlytics.Category_Game, Constants.Ananlytics.Action_CampaignMode, strLabel, Constants.Ananlytics.Value_Count);
				AnalyticsManager.Instance.SendEvent(Constants.Ananlytics.Category_Game, Constants.Ananlytics.Action_CampaignMode, Constants.Ananlytics.Label_TotalPlay, Constants.Ananlytics.Value_Count);
				AnalyticsManager.Instance.SendEvent(Constants.Ananlytics.Category_Game, Constants.Ananlytics.Action_ModeType, uRaceType.PlayType.Equals(ePlayType.Item) ? Constants.Ananlytics.Label_Mode_Item : Constants.Ananlytics.Label_Mode_Speed, Constants.Ananlytics.Value_Count);
				AnalyticsManager.Instance.SendEvent(Constants.Ananlytics.Category_Game, Constants.Ananlytics.Action_Car, GameManager.GetString(GameManager.Instance.UserData.SelectedCarTableData.BodyTable.CarBodyName), Constants.Ananlytics.Value_Count);

				GameManager.Instance.UserData.FromJsonObjectUserData(_json);
				GameManager.Instance.UserData.FromJsonObjectBattery(_json);
				MoveMainUI();
			}
			else
			{
				IsRaceStart_ = false;
				if (_err == NetworkManager.HttpResult.ERR_NOT_ENOUGH_BATTERY)
				{
					uTicketCharge.Value value = new uTicketCharge.Value(eGameMode.CAMPAIGN);
					UIManager.Instance.OpenSubUI(eSubUI.SU_MSGBOX_TICKETS_REFRESH, value);
				}
				else
				{
					UIManager.OpenErrorPopup(_err);
				}
			}
		}

		/// <summary>
		/// The track follows uRaceType.PlayType: Item uses TrackIDItem, and every other type uses
		/// TrackIDSpeed.
		/// </summary>
		private void MoveMainUI()
		{
			if (uiValue_ == null)
				uiValue_ = new LobbyToRaceValue();

			uiValue_.GameMode_ = eGameMode.CAMPAIGN;
			uiValue_.raceMode_ = uRaceType.PlayType;
			uiValue_.chapterNum_ = campaignValue_.chapterID_;
			uiValue_.stageID_ = modeTable_.StageID;
			uiValue_.stageNum_ = campaignValue_.stageNum_;
			if (uiValue_.raceMode_ == ePlayType.Item)
			{
				uiValue_.trackID_ = modeTable_.TrackIDItem;
			}
			else
			{
				uiValue_.trackID_ = modeTable_.TrackIDSpeed;
			}

			UIManager.Instance.OpenMainUI(eMainUI.MU_LOBBY_TO_RACE, uiValue_);
		}

		public void OnClick_Skip()
		{

		}

		/// <summary>
		/// Pairs with SetActiveBigObj in OnOpen and returns the top bar's ticket display to its
		/// small form.
		/// </summary>
		void OnDestroy()
		{
			if (LobbyManager.Instance.TopBar != null)
			{
				LobbyManager.Instance.TopBar.ticketSet_.SetActiveSmallObj();
			}
		}
	}
}
