/*
 * Stage detail popup for limit mode, opened with a LimitValue that names the group, its slot and
 * the stage row. OnOpen fills the title, rewards, mode, play count, track and bottom menu, and
 * switches the top bar to the large ticket display; OnDestroy switches it back. OnClick_RaceStart
 * runs a chain of entry checks, each of which can stop with a popup. When online it then asks
 * CampaignMgr to start the race, and ReceiveCampaignRaceStart loads the returned data; offline it
 * goes straight on. MoveMainUI then opens the lobby-to-race screen with the chosen stage, group
 * and track.
 */
using UnityEngine;
using System.Collections;
using Boomlagoon.JSON;
using MyData;
using MyData.Data;
using Revolt3;
using Revolt3.Library;
using Revolt3.Mode;
using Revolt3.UI.Limit;

namespace UISystem
{
	public class	uLimit_Main : SubUIBase
	{
		public class	LimitValue : UIValueBase
		{
			public RV3_LimitGroupTable				GroupTable_;
			public int								GroupSlot_;
			public RV3_CampaignModeTable			Table_;

			public LimitValue(RV3_LimitGroupTable _GroupTable, int _GroupSlot, RV3_CampaignModeTable _Table)
			{
				GroupTable_ = _GroupTable;
				GroupSlot_ = _GroupSlot;
				Table_ = _Table;
			}
		}

		[SerializeField] UILabel											labTitle_;
		[SerializeField] UILabel											labChapterNum_;
		[SerializeField] MainInfo											info_;
		[SerializeField] Mode.Campaign.uModeInfo							modeInfo_;
		[SerializeField] Mode.uTrackInfo									trackInfo_;
		[SerializeField] Mode.Campaign.uRewards							rewards_;
		[SerializeField] Mode.Campaign.uBottomMenu							bottomMenu_;

		private LimitValue													myValue_;
		private MyData.Data.ePlayType										selectType_;
		private	bool														IsRaceStart_;
		private LobbyToRaceValue uiValue_;


		public override eSubUI	GetUIType()	{	return eSubUI.SU_POPUP_LIMIT_MAIN; }

		public override IEnumerator	OnOpen(UIValueBase _value)
		{
			myValue_ = (LimitValue)_value;
			IsRaceStart_ = false;

			// 제목
			labTitle_.text = GameManager.GetString(myValue_.GroupTable_.GroupString);
			// The slot is zero-based, so slot 0 is shown as 1.
			labChapterNum_.text = (myValue_.GroupSlot_ + 1).ToString("0");

			// 보상
			bool IsClear = GameManager.Instance.UserData.GetCampaignClearState(myValue_.Table_.StageID) == 1 ? true : false;
			rewards_.Set(myValue_.Table_, IsClear);

			// 모드 정보
			modeInfo_.Set(myValue_.Table_);

			// 차량, 플레이 정보
			ResetPlayCount();

			// 트랙
			RV3_TrackTable t_track = DataManager.GetRV3_TrackTable(myValue_.Table_.TrackIDSpeed);
			trackInfo_.Set(t_track, myValue_.Table_.LapCount, IsClear);

			// 레이싱 시작, 차량 선택 버튼
			bottomMenu_.Set(myValue_.Table_, false);

			// 필요 비용
			RV3_ModeTable t_ticket = DataManager.GetRV3_ModeTable((int)eGameMode.LIMIT);
			if (LobbyManager.Instance.TopBar != null)
			{
				LobbyManager.Instance.TopBar.ticketSet_.SetActiveBigObj(t_ticket.ERType);
			}

			return base.OnOpen(_value);
		}

		public override bool	IsHideParentUI()	{	return true;	}

		/// <summary>
		/// Reads the stage's play count from user data on each call, so calling it again redraws
		/// info_ with any changed count.
		/// </summary>
		public void		ResetPlayCount()
		{
			int t_count = GameManager.Instance.UserData.GetCampaignClearPlayCount(myValue_.Table_.StageID);
			info_.Set(myValue_.Table_, t_count);
		}

		public void		OnClick_CarSelect()
		{
			// OnClick_RaceStart is handed to the car selection popup as its callback.
			uPopupCargo_Mode.Value value = new uPopupCargo_Mode.Value(eGameMode.LIMIT, myValue_, new DelegateDefault(OnClick_RaceStart));
			UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_CARGO_MODE, value);
		}

		public void		OnClick_RaceStart()
		{
			// Blocks a second start while a request is pending or the race screen is opening; only
			// a failed server reply clears the flag.
			if (IsRaceStart_) return;

			// When IsCampaignEnter is set, the car score and level checks are skipped; the group
			// condition below still applies.
			if (GameManager.Instance.IsCampaignEnter == false)
			{
				if (myValue_.Table_.EnterRC > GameManager.Instance.UserData.SelectedCarTableData.MajorStatWithReinforce.TotalScore)
				{
					UIManager.OpenErrorPopup(NetworkManager.HttpResult.ERR_NOT_ENOUGH_VEHICLE_CONDITION_TO_CAMPAIGN);
					return;
				}

				if (myValue_.Table_.EnterLevel > GameManager.Instance.UserData.MyInfo.level)
				{
					UIManager.OpenErrorPopup(NetworkManager.HttpResult.ERR_NOT_ENTER_CAMPAING_LEVEL);
					return;
				}
			}

			// 제한모드 차량이 그룹 조건을 만족하지 못함
			if (Constants.GetLimitModeOpenState(myValue_.GroupTable_, GameManager.Instance.UserData.SelectedCarTableData) == false)
			{
				uMsgBox_Ok.Value value = new uMsgBox_Ok.Value
				(
					Constants.STR.LimitMode_ChangeCarErr_Title,
					Constants.STR.LimitMode_ChangeCarErr_Msg,
					() =>
					{
						// After the user confirms, the car selection popup opens 0.2 seconds
						// later, called by name through Invoke.
						Invoke("OnClick_CarSelect", 0.2f);
					}
				);
				UIManager.Instance.OpenSubUI(eSubUI.SU_MSGBOX_OK, value);
				return;
			}

			if (NetworkManager.Instance.connectServer_ == true)
			{
				// 정해진 횟수만큼 플레이하지 않았는지 검사
				if (GameManager.Instance.UserData.GetCampaignClearPlayCount(myValue_.Table_.StageID) < 1)
				{
					// With no plays left, the refresh popup opens for this stage ID, while the
					// battery case below passes 0 instead.
					uTicketCharge.Value t_value = new uTicketCharge.Value(eGameMode.LIMIT, myValue_.Table_.StageID);
					UIManager.Instance.OpenSubUI(eSubUI.SU_MSGBOX_TICKETS_REFRESH, t_value);
					return;
				}

				// 제한횟수와 배터리량검사 체크
				if (GameManager.Instance.UserData.CheckBattery(eTicketType.Battery, myValue_.Table_.EnterBattery) == false)
				{
                    uTicketCharge.Value t_value = new uTicketCharge.Value(eGameMode.LIMIT, 0);
                    UIManager.Instance.OpenSubUI(eSubUI.SU_MSGBOX_TICKETS_REFRESH, t_value);
                    return;
				}

				IsRaceStart_ = true;
				CampaignMgr.Instance.SendCampaignRaceStart(myValue_.Table_.StageID, ReceiveCampaignRaceStart);
			}
			else
			{
				// Without a server connection no request is sent and the race screen opens at
				// once.
				IsRaceStart_ = true;
				MoveMainUI();
			}
		}

		private void ReceiveCampaignRaceStart(NetworkManager.HttpResult _err, JSONObject _json)
		{
			if (_err == NetworkManager.HttpResult.Success)
			{
				// 애널리틱스 - 리밋 모드
				AnalyticsManager.Instance.SendEvent(Constants.Ananlytics.Category_Game, Constants.Ananlytics.Action_LimitMode, Constants.Ananlytics.Label_StagePlay + "_" + myValue_.Table_.ChapterNum.ToString() + "_" + myValue_.Table_.StageNum.ToString(), Constants.Ananlytics.Value_Count);
				AnalyticsManager.Instance.SendEvent(Constants.Ananlytics.Category_Game, Constants.Ananlytics.Action_LimitMode, Constants.Ananlytics.Label_TotalPlay, Constants.Ananlytics.Value_Count);
				AnalyticsManager.Instance.SendEvent(Constants.Ananlytics.Category_Game, Constants.Ananlytics.Action_ModeType, Mode.Campaign.uRaceType.PlayType.Equals(MyData.Data.ePlayType.Item) ? Constants.Ananlytics.Label_Mode_Item : Constants.Ananlytics.Label_Mode_Speed, Constants.Ananlytics.Value_Count);
				AnalyticsManager.Instance.SendEvent(Constants.Ananlytics.Category_Game, Constants.Ananlytics.Action_Car, GameManager.GetString(GameManager.Instance.UserData.SelectedCarTableData.BodyTable.CarBodyName), Constants.Ananlytics.Value_Count);

				// User data and battery are replaced from the reply before the race screen opens;
				// room_key is copied only when the reply contains it.
				GameManager.Instance.UserData.FromJsonObjectUserData(_json);
				GameManager.Instance.UserData.FromJsonObjectBattery(_json);

				if (_json.ContainsKey("room_key"))
				{
					CampaignMgr.Instance.room_key = (int)_json.GetNumber("room_key");
				}

				GameManager.Instance.UserData.FromJsonObjectSinglestage(_json);

				MoveMainUI();
			}
			else
			{
				// Clearing the flag lets the user press start again after the error.
				IsRaceStart_ = false;
				UIManager.OpenErrorPopup(_err);
			}
		}

		private void	MoveMainUI()
		{
			// The value object is created once and reused, so every field is overwritten on each
			// call.
			if (uiValue_ == null) uiValue_ = new LobbyToRaceValue();

			uiValue_.GameMode_ = eGameMode.LIMIT;
			uiValue_.raceMode_ = Mode.Campaign.uRaceType.PlayType;
			uiValue_.chapterNum_ = myValue_.Table_.ChapterNum;
			uiValue_.stageNum_ = myValue_.Table_.StageNum;
			uiValue_.stageID_ = myValue_.Table_.StageID;
			// The group is identified by the group table's StageID.
			uiValue_.LimitGroupID = myValue_.GroupTable_.StageID;
			uiValue_.LimitGroupSlot = myValue_.GroupSlot_;
			// 리밋모드 타입 체크해서 트랙세팅
			if (uiValue_.raceMode_ == MyData.Data.ePlayType.Item)
			{
				uiValue_.trackID_ = myValue_.Table_.TrackIDItem;
			}
			else
			{
				uiValue_.trackID_ = myValue_.Table_.TrackIDSpeed;
			}

			UIManager.Instance.OpenMainUI(eMainUI.MU_LOBBY_TO_RACE, uiValue_, true, new OpenSubUIValue[0]);
		}


		private void	OnDestroy()
		{
			if (LobbyManager.Instance.TopBar != null)
			{
				LobbyManager.Instance.TopBar.ticketSet_.SetActiveSmallObj();
			}
		}
	}
}
