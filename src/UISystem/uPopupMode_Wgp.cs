/*
 * Shows the WGP mode popup. OnOpen lays out three bold title labels with empty text, writes a
 * class name for the current car rank into the World label's child, picks the WGP ticket type for
 * the top bar, and fills the widgets from GPMgr.Instance.WGPInfo_ through SetInfo. A value with
 * bRefreshInfo_ set also requests fresh WGP info, and the response redraws the popup through
 * SetInfo. A race start follows the battery-count, request and move-to-race pattern. OnDestroy
 * restores the top bar and calls TryUnlock on the rank select popup.
 */
using System.Collections;
using UISystem.Mode;
using UnityEngine;
using Boomlagoon.JSON;
using Revolt3.Mode;
using Revolt3;
using MyData.Data;
using Message = MyData.Data.Message;
using UISystem;
using Revolt3.UI.Ranking;

namespace UISystem
{
	public class uPopupMode_Wgp : SubUIBase {

		[SerializeField]
		private UISystem.Mode.uModeInfo seasonInfo_;

		[SerializeField]
		private UISystem.Mode.GP.uBottomMenu todayInfo_;

		[SerializeField]
		private UISystem.Mode.GP.uEndTimer seasonEndTimer_;

		[SerializeField]
		private UISystem.Mode.uRewardInfo rewardInfo_;

		[SerializeField]
		uBoldLabel blabWorld_;
		[SerializeField]
		uBoldLabel blabGrand_;
		[SerializeField]
		uBoldLabel blabPrix_;
		[SerializeField]
		UILabel labNo_; // 第
		[SerializeField]
		UILabel labValueNo_; // 5
		[SerializeField]
		private UISystem.Mode.uTrackInfo trackInfo_;

		private bool IsRaceStart_;

		/// <summary>
		/// Holds the last non-null value passed to OnOpen.
		/// </summary>
		public Value myValue_;


		public class Value : UIValueBase
		{
			/// <summary>
			/// When true, OnOpen requests WGP info from the server after drawing the cached info.
			/// </summary>
			public bool bRefreshInfo_;

			public Value(bool bRefreshInfo)
			{
				bRefreshInfo_ = bRefreshInfo;
			}
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public uPopupMode_Wgp()
		{
		}

		/// <summary>
		/// UIタイプ取得
		/// </summary>
		public override eSubUI GetUIType()
		{
			return eSubUI.SU_POPUP_MODE_WGP;
		}

		/// <summary>
		/// Openアニメーション終了時
		/// </summary>
		public override IEnumerator OnOpen(UIValueBase _value)
		{
			IsRaceStart_ = false;

			// "World"
			Vector3 pos = blabWorld_.transform.localPosition;
			blabWorld_.Set(uBoldLabel.eBoldPos.Front, uBoldLabel.eBoldType.Big, string.Empty);
			pos.x = blabWorld_.endPosX_ + 10f;
			// "Grand"
			blabGrand_.transform.localPosition = pos;
			blabGrand_.Set(uBoldLabel.eBoldPos.Front, uBoldLabel.eBoldType.Big, string.Empty);
			pos.x = blabGrand_.endPosX_ + 10f;
			// "Prix"
			blabPrix_.transform.localPosition = pos;
			blabPrix_.Set(uBoldLabel.eBoldPos.Front, uBoldLabel.eBoldType.Big, string.Empty);

			// ボディ名
			UILabel classLabel = blabWorld_.transform.FindChild("Label_Big").GetComponent<UILabel>();
			classLabel.SetDimensions(300, 50);
			switch (GPMgr.Instance.curGpxCarRank)
			{
				case eCarRankType.B: classLabel.text = GameManager.GetString(10890); break;
				case eCarRankType.C: classLabel.text = GameManager.GetString(10887); break;
				case eCarRankType.D: classLabel.text = GameManager.GetString(10774); break;
			}
			// "第 5 戦"
			labNo_.text = GameManager.GetString(Constants.STR.NumberNo);

			RV3_ModeTable modeTable = DataManager.GetRV3_ModeTable((int)eGameMode.WGP);
			ticketType = modeTable.ERType;
			if (LobbyManager.Instance.TopBar != null) {
				LobbyManager.Instance.TopBar.ticketSet_.SetActiveBigObj(ticketType);
			}
			SetInfo();
			// A null value skips the refresh and leaves myValue_ as it was.
			if (_value != null)
			{
				// update from Unlock popup.
				myValue_ = (Value)_value;
				if (myValue_.bRefreshInfo_)
				{
					RefreshWGPInfo();
				}
			}
			return base.OnOpen(_value);
		}

		public override bool IsHideParentUI()
		{
			return true;
		}

		private void SetInfo() {
			// With a table row, the label reads as the track number followed by ". " and the track
			// name, e.g. "5. " plus the name. Without a row, it shows only the N0-formatted
			// number.
			RV3_WGPTable wgpTable = DataManager.GetRV3_WGPTable(GPMgr.Instance.WGPInfo_.Id);
			if (wgpTable != null)
			{
				string strTrackName = GameManager.GetString(wgpTable.TrackStringID);
				labValueNo_.text = string.Format("{0}. {1}", GPMgr.Instance.WGPInfo_.TrackNum, strTrackName);
			}
			else {
				labValueNo_.text = GPMgr.Instance.WGPInfo_.TrackNum.ToString("N0");
			}

			seasonInfo_.Set(eGPType.WGP);
			todayInfo_.Set(eGPType.WGP);
			seasonEndTimer_.Set(eGPType.WGP);
			rewardInfo_.Set(eGPType.WGP);
			RV3_TrackTable track = DataManager.GetRV3_TrackTable(GPMgr.Instance.WGPInfo_.TrackID);
			trackInfo_.Set(track, GPMgr.Instance.WGPInfo_.Lap, false);
		}

		void OnDestroy()
		{
			if (LobbyManager.Instance.TopBar != null)
			{
				LobbyManager.Instance.TopBar.ticketSet_.SetActiveSmallObj();
			}

			// Looks up the rank select sub UI and asks it to TryUnlock when this popup goes away.
			uPopupModeSelectWgpRank popup = UIManager.Instance.FindSubUI(eSubUI.SU_POPUP_SELECT_WGP_RANK) as uPopupModeSelectWgpRank;
			popup.TryUnlock();
		}

		/// <summary>
		/// Set in OnOpen from the WGP mode table's ERType and used to index the player's batteries.
		/// </summary>
		eTicketType ticketType;
		LobbyToRaceValue uiValue_;

		public void OnClick_CarSelect()
		{
			uPopupCargo_Mode.Value value = new uPopupCargo_Mode.Value(eGameMode.WGP, null, OnClick_RaceStart);
			UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_CARGO_MODE, value);
		}

		public void OnClick_RaceStart()
		{
			if (IsRaceStart_)
				return;

			// This checks only that the ticket type's battery count is above zero.
			if (GameManager.Instance.UserData.MyInfo.battery[ticketType].Count > 0)
			{
				IsRaceStart_ = true;
				GPMgr.Instance.SendWGPRaceStart(ReceiveWGPRaceStart);
			}
			else
			{
				uTicketCharge.Value value = new uTicketCharge.Value(eGameMode.WGP);
				UIManager.Instance.OpenSubUI(eSubUI.SU_MSGBOX_TICKETS_REFRESH, value);
			}
		}

		/// <summary>
		/// On success it sends three analytics events, refreshes user data and battery, then moves
		/// to the race screen. On failure it clears the flag so the player can retry.
		/// </summary>
		private void ReceiveWGPRaceStart(NetworkManager.HttpResult _err, JSONObject _json)
		{
			if (_err == NetworkManager.HttpResult.Success)
			{
				AnalyticsManager.Instance.SendEvent(Constants.Ananlytics.Category_Game, Constants.Ananlytics.Action_WGPMode, Constants.Ananlytics.Label_StagePlay, Constants.Ananlytics.Value_Count);
				AnalyticsManager.Instance.SendEvent(Constants.Ananlytics.Category_Game, Constants.Ananlytics.Action_WGPMode, Constants.Ananlytics.Label_TotalPlay, Constants.Ananlytics.Value_Count);
				AnalyticsManager.Instance.SendEvent(Constants.Ananlytics.Category_Game, Constants.Ananlytics.Action_Car, GameManager.GetString(GameManager.Instance.UserData.SelectedCarTableData.BodyTable.CarBodyName), Constants.Ananlytics.Value_Count);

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
		/// CurrentGameMode is set to WGP before the screen opens, and the play type is always
		/// Speed, with the track taken from WGPInfo_.
		/// </summary>
		private void MoveMainUI()
		{
			if (uiValue_ == null)
				uiValue_ = new LobbyToRaceValue();

			GameManager.Instance.CurrentGameMode = eGameMode.WGP;

			uiValue_.GameMode_ = eGameMode.WGP;
			uiValue_.raceMode_ = ePlayType.Speed;
			uiValue_.trackID_ = GPMgr.Instance.WGPInfo_.TrackID;
			uiValue_.LoadingType = uLobbyToRace.eTYPE.Base;

			UIManager.Instance.OpenMainUI(eMainUI.MU_LOBBY_TO_RACE, uiValue_);
		}

		public void OnClick_Leaderboard()
		{
			// ランキング
			uRankingMain.Value value = null;
			// Each of B, C and D opens its own class tab. Any other rank leaves value null, and it
			// is passed to OpenSubUI as null.
			switch (GPMgr.Instance.curGpxCarRank)
			{
				case eCarRankType.B:
					value = new uRankingMain.Value(Revolt3.UI.Ranking.eTAB_TYPE.B_CLASS);
					break;

				case eCarRankType.C:
					value = new uRankingMain.Value(Revolt3.UI.Ranking.eTAB_TYPE.C_CLASS);
					break;

				case eCarRankType.D:
					value = new uRankingMain.Value(Revolt3.UI.Ranking.eTAB_TYPE.D_CLASS);
					break;
			}
			UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_RANKING, value);
		}

		/// <summary>
		/// A failed response shows an error popup and sends no new request.
		/// </summary>
		private void ReceiveWGPInfo(NetworkManager.HttpResult _err, JSONObject _json) {
			if (_err == NetworkManager.HttpResult.Success) {
				GPMgr.Instance.WGPInfo_.FromJsonObject(_json);
				SetInfo();
			} else {
				UIManager.OpenErrorPopup(_err);
			}
		}

		private void RefreshWGPInfo()
		{
			// The rank goes to the server as its enum name, e.g. "B".
			GPMgr.Instance.SendWGPInfo(GPMgr.Instance.curGpxCarRank.ToString(), ReceiveWGPInfo);
		}
	}
}
