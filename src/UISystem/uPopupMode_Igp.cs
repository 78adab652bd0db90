/*
 * Shows the IGP mode popup. OnOpen lays out three bold title labels in a row, picks the IGP ticket
 * type for the top bar, and fills the widgets from GPMgr.Instance.IGPInfo_ through SetInfo. Update
 * watches for the end of the day and requests fresh info, and that response redraws the popup
 * through SetInfo. A race start requires at least one battery of the ticket type. A successful
 * response refreshes user data and opens the lobby-to-race screen in Speed play.
 */
using UnityEngine;
using UISystem;
using System.Collections;
using Boomlagoon.JSON;
using Revolt3;
using Revolt3.Mode;
using MyData.Data;
using UISystem.Mode.Campaign;

namespace UISystem
{
	public class uPopupMode_Igp : SubUIBase {

		[SerializeField]
		UISystem.Mode.uModeInfo seasonInfo_;
		[SerializeField]
		UISystem.Mode.GP.uBottomMenu todayInfo_;
		[SerializeField]
		UISystem.Mode.GP.uEndTimer seasonEndTimer_;
		[SerializeField]
		UISystem.Mode.uRewardInfo rewardInfo_;
		
		[SerializeField]
		uBoldLabel blabInternal_;
		[SerializeField]
		uBoldLabel blabGrand_;
		[SerializeField]
		uBoldLabel blabPrix_;
		[SerializeField]
		UILabel labNo_; // 第
		[SerializeField]
		UILabel labValueNo_; // 5
		[SerializeField]
		UISystem.Mode.uTrackInfo trackInfo_;

		private LobbyToRaceValue uiValue_;

		/// <summary>
		/// Taken from the IGP mode table in OnOpen and used to index the player's batteries when a
		/// race starts.
		/// </summary>
		eTicketType ticketType;

		private bool IsRaceStart_;
		/// <summary>
		/// True while an info request is outstanding. Only a successful response clears it.
		/// </summary>
		private bool IsSendInfo_;
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public uPopupMode_Igp()
		{
		}

		/// <summary>
		/// UIタイプ取得
		/// </summary>
		public override eSubUI GetUIType()
		{
			return eSubUI.SU_POPUP_MODE_IGP;
		}

		/// <summary>
		/// Openアニメーション終了時
		/// </summary>
		public override IEnumerator OnOpen(UIValueBase _value)
		{
			IsRaceStart_ = false;

			// "Internal"
			Vector3 pos = blabInternal_.transform.localPosition;
			blabInternal_.Set(uBoldLabel.eBoldPos.Front, uBoldLabel.eBoldType.Big, Constants.STR.Title_Internal);
			pos.x = blabInternal_.endPosX_ + 10f;
			// "Grand"
			blabGrand_.transform.localPosition = pos;
			blabGrand_.Set(uBoldLabel.eBoldPos.Front, uBoldLabel.eBoldType.Big, Constants.STR.Title_Grand);
			pos.x = blabGrand_.endPosX_ + 10f;
			// "Prix"
			blabPrix_.transform.localPosition = pos;
			blabPrix_.Set(uBoldLabel.eBoldPos.Front, uBoldLabel.eBoldType.Big, Constants.STR.Title_Prix);
			// "第 5 戦"
			labNo_.text = GameManager.GetString(Constants.STR.NumberNo);

			RV3_ModeTable modeTable = DataManager.GetRV3_ModeTable((int)eGameMode.IGP);
			ticketType = modeTable.ERType;
			if (LobbyManager.Instance.TopBar != null) {
				LobbyManager.Instance.TopBar.ticketSet_.SetActiveBigObj(ticketType);
			}
			SetInfo();
			return base.OnOpen(_value);
		}

		public override bool IsHideParentUI()
		{
			return true;
		}

		private void SetInfo()
		{
			// "N0" prints the integer with group separators and no decimals, so 1234 becomes
			// "1,234" in a culture that groups with commas.
			labValueNo_.text = GPMgr.Instance.IGPInfo_.TrackNum.ToString("N0");

			// All four section widgets are given eGPType.DGP. Each successful info response
			// repeats these calls.
			seasonInfo_.Set(eGPType.DGP);
			todayInfo_.Set(eGPType.DGP);
			seasonEndTimer_.Set(eGPType.DGP);
			rewardInfo_.Set(eGPType.DGP);
			// The popup opens before the first info arrives, with no track yet.
			RV3_TrackTable track = DataManager.GetRV3_TrackTable(GPMgr.Instance.IGPInfo_.TrackID);
			if (track != null)
			{
				trackInfo_.Set(track, GPMgr.Instance.IGPInfo_.Lap, false);
			}
		}

		void OnDestroy()
		{
			if (LobbyManager.Instance.TopBar != null)
			{
				LobbyManager.Instance.TopBar.ticketSet_.SetActiveSmallObj();
			}
		}

		public void OnClick_CarSelect()
		{
			uPopupCargo_Mode.Value value = new uPopupCargo_Mode.Value(eGameMode.IGP, null, OnClick_RaceStart);
			UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_CARGO_MODE, value);
		}

		public void OnClick_RaceStart()
		{
			if (IsRaceStart_)
				return;

			// This checks only that the ticket type's battery count is above zero, not any
			// per-race amount.
			if (GameManager.Instance.UserData.MyInfo.battery[ticketType].Count > 0)
			{
				IsRaceStart_ = true;
				GPMgr.Instance.SendIGPRaceStart(ReceiveIGPRaceStart);
			}
			else
			{
				uTicketCharge.Value value = new uTicketCharge.Value(eGameMode.IGP);
				UIManager.Instance.OpenSubUI(eSubUI.SU_MSGBOX_TICKETS_REFRESH, value);
			}
		}

		private void ReceiveIGPRaceStart(NetworkManager.HttpResult _err, JSONObject _json)
		{
			if (_err == NetworkManager.HttpResult.Success)
			{
				// User data and battery are updated from the response before the race screen
				// opens.
				GameManager.Instance.UserData.FromJsonObjectUserData(_json);
				GameManager.Instance.UserData.FromJsonObjectBattery(_json);
				MoveMainUI();
			}
			else
			{
				IsRaceStart_ = false;
				UIManager.OpenErrorPopup(_err);
			}
		}

		/// <summary>
		/// CurrentGameMode is set before the screen opens, and the play type is always Speed, with
		/// the track taken from IGPInfo_.
		/// </summary>
		private void MoveMainUI()
		{
			if (uiValue_ == null)
				uiValue_ = new LobbyToRaceValue();

			GameManager.Instance.CurrentGameMode = eGameMode.IGP;

			uiValue_.GameMode_ = eGameMode.IGP;
			uiValue_.raceMode_ = ePlayType.Speed;
			uiValue_.trackID_ = GPMgr.Instance.IGPInfo_.TrackID;
			uiValue_.LoadingType = uLobbyToRace.eTYPE.Base;

			UIManager.Instance.OpenMainUI(eMainUI.MU_LOBBY_TO_RACE, uiValue_);
		}

		public void OnClick_Leaderboard()
		{
		}

		void Update()
		{
			// When the day end time has passed, a new info request is sent, one at a time; a
			// failed one is not sent again while the popup stays open.
			if (IsSendInfo_ == false && GPMgr.Instance.IGPInfo_.ToDayEndTime < Time.realtimeSinceStartup) {
				IsSendInfo_ = true;
				GPMgr.Instance.SendIGPInfo(ReceiveIGPInfo);
			}
		}

		private void ReceiveIGPInfo(NetworkManager.HttpResult _err, JSONObject _json) {
			if (_err == NetworkManager.HttpResult.Success) {
				// The info is parsed before the flag is cleared and the popup redrawn, so the next
				// Update compares against the new day end time.
				GPMgr.Instance.IGPInfo_.FromJsonObject(_json);
				IsSendInfo_ = false;
				SetInfo();
			} else {
				UIManager.OpenErrorPopup(_err);
			}
		}
	}
}
