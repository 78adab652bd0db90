/*
 * Prepares the pre-race car selection for one game mode. OnOpen takes the mode and its
 * mode-specific value from Value, sets up the bottom menu and the car sort for that mode, and then
 * initializes the car list. In WGP mode Race Start first checks the selected car against the
 * current GP rank; otherwise it runs the caller's raceStart_ callback.
 */
using Revolt3;
using System.Collections;
using UISystem.Cargo;
using UnityEngine;


namespace UISystem
{
	/*
	 * 차고 차량 모드별 옵션 설정 팝업 (ex. 캠페인)
	 */
	public class uPopupCargo_Mode : SubUIBase
	{
		public class Value : UIValueBase
		{
			public eGameMode	gameMode_;
			public UIValueBase	modeValue_;
			public DelegateDefault	raceStart_;

			public Value(eGameMode	_gameMode, UIValueBase _modeValue, DelegateDefault _raceStart)
			{
				this.gameMode_ 	= _gameMode;
				this.modeValue_	= _modeValue;
				this.raceStart_	= _raceStart;
			}
		}

		[SerializeField]
		private uCargoMode cargo_;

		[SerializeField]
		private uBottomMenu	bottomMenu_;

		public Value			myValue_		= null;

		#region INITIALIZE
		public override eSubUI GetUIType() { return eSubUI.SU_POPUP_CARGO_MODE; }


		public override bool IsHideParentUI()
		{
			return true;
		}


		public override IEnumerator OnOpen(UIValueBase _value)
		{
			// A null value keeps the Value from the previous open, so the same mode settings are
			// used again.
			if (_value != null)
				myValue_ = (Value)_value;

			// Each mode casts modeValue_ to its own type, so the caller must pass the class that
			// matches gameMode_. A mode not listed skips this setup but still sets the bottom menu
			// and initializes the cargo list.
			if (myValue_.gameMode_ == eGameMode.CAMPAIGN)
			{
				SetCampaignMode();
			}
			else if (myValue_.gameMode_ == eGameMode.LIMIT)
			{
				SetLimitMode();
			}
			else if (myValue_.gameMode_ == eGameMode.IGP)
			{
				SetDGPMode();
			}
			else if (myValue_.gameMode_ == eGameMode.WGP)
			{
				SetWGPMode();
			}
			else if (myValue_.gameMode_ == eGameMode.MULTIPLAY)
			{
				SetMultiplayMode();
			}

			bottomMenu_.SetMode(myValue_.gameMode_);
			cargo_.Init();

			return base.OnOpen(_value);
		}


		public override IEnumerator OnClose()
		{
			cargo_.Close();
			return base.OnClose();
		}
		#endregion

		#region DIVERSITY
		private void SetCampaignMode()
		{
			uPopupMode_Campaign.CampaignModeValue value = (uPopupMode_Campaign.CampaignModeValue)myValue_.modeValue_;

			// The campaign row is found by an index built from chapter and stage, and its
			// EnterBattery sets the battery cost on the start button.
			MyData.Data.RV3_CampaignModeTable table = MyData.Data.DataManager.GetRV3_CampaignModeTable(Values.MakeCampaignModeIndex(value.chapterID_, value.stageNum_));

			bottomMenu_.campaignMenu_.Set(table, value.IsTutorial_);
			bottomMenu_.SetStartButton(MyData.Data.eTicketType.Battery, table.EnterBattery);
			cargo_.SetSort();
		}


		private void SetLimitMode()
		{
			uLimit_Main.LimitValue value = (uLimit_Main.LimitValue)myValue_.modeValue_;

			bottomMenu_.campaignMenu_.Set(value.Table_);
			bottomMenu_.SetStartButton(MyData.Data.eTicketType.Battery, value.Table_.EnterBattery);

			// Limit mode sorts by the group table and EnterRC; the other modes use the default
			// sort or the WGP variant.
			cargo_.SetSort(value.GroupTable_, value.Table_.EnterRC);
		}


		private void SetDGPMode()
		{
			bottomMenu_.gpMenu_.Set(MyData.Data.eGPType.DGP);
			// Starting a GP mode costs one ticket.
			bottomMenu_.SetStartButton(MyData.Data.eTicketType.Ticket, 1);

			cargo_.SetSort();
		}


		private void SetWGPMode()
		{
			bottomMenu_.gpMenu_.Set(MyData.Data.eGPType.WGP);
			bottomMenu_.SetStartButton(MyData.Data.eTicketType.Ticket, 1);

			cargo_.SetSort_WGP();
		}


		private void SetMultiplayMode()
		{

		}
		#endregion

		#region CALLBACK
		public void OnClick_RaceStart()
		{
			if (myValue_.gameMode_ == eGameMode.WGP)
			{
                if (false == IsValidCarToWGP())
                {
					string msg   = GameManager.GetString(11326);
					string sub   = GameManager.GetString(11327);
					// The two-argument constructor makes the first string the title and the second
					// the message.
					uMsgBox_Ok.Value value = new uMsgBox_Ok.Value(msg, sub);
					
					UIManager.Instance.OpenSubUI(eSubUI.SU_MSGBOX_OK, value);
					return;
                }
			}

			myValue_.raceStart_();
        }

		
        /// <summary>
        /// Maps the current GP car rank to a required BodyStartGrade: D needs 1, C needs 2 and B
        /// needs 3, and any other rank accepts every car. With rank C and a grade-3 car it returns
        /// false, and the race does not start.
        /// </summary>
        bool IsValidCarToWGP()
		{
			if (Revolt3.Library.Singleton<Revolt3.Mode.GPMgr>.Instance.curGpxCarRank == MyData.Data.eCarRankType.D)
			{
				return (1 == GameManager.Instance.UserData.SelectedCarTableData.BodyTable.BodyStartGrade);
			}
			else if (Revolt3.Library.Singleton<Revolt3.Mode.GPMgr>.Instance.curGpxCarRank == MyData.Data.eCarRankType.C)
			{
				return (2 == GameManager.Instance.UserData.SelectedCarTableData.BodyTable.BodyStartGrade);
			}
			else if (Revolt3.Library.Singleton<Revolt3.Mode.GPMgr>.Instance.curGpxCarRank == MyData.Data.eCarRankType.B)
			{
				return(3 == GameManager.Instance.UserData.SelectedCarTableData.BodyTable.BodyStartGrade);
			}
			
			return true;
		}
		#endregion
	}
}
