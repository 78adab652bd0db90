using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Revolt3;
using Revolt3.Mode;
using Revolt3.Race;
using Revolt3.User;
using UISystem.Stage;
using MyData.Data;

namespace UISystem
{
	/// <summary>
	/// The race screen: countdown, race time, lap and rank; the control buttons of the chosen control
	/// type (they press the input manager's buttons, which the local car's UserControl reads); nitro,
	/// race item, flip, camera, auto race and start booster; the pause button; and at the end the
	/// mode's result (campaign and limit popups, the grand prix panel, or after a replay the result
	/// again).
	/// </summary>
	public class uStage : MainUIBase
	{
		const float GoShowTime = 1.0f;			// seconds "GO" and the booster effect stay after the start
		const float ResumeCountTime = 3.0f;		// seconds of the countdown back from the pause
		const string NoTime = "--:--.--";

		/// <summary>The open race screen; null when none is open.</summary>
		public static uStage UI { get; private set; }

		#region UNITY_INSPECTOR
		[SerializeField] UILabel			labCountDown_		= null;
		[SerializeField] GameObject			objGo_				= null;
		[SerializeField] UILabel			labTime_			= null;
		[SerializeField] UILabel			labLap_				= null;
		[SerializeField] UILabel			labRank_			= null;

		// The driving controls, hidden in replays and under the results.
		[SerializeField] GameObject			objControl_			= null;
		// Steering on one side, pedals on the other; the flipped types swap the sides.
		[SerializeField] Transform			steerRoot_			= null;
		[SerializeField] Transform			pedalRoot_			= null;
		[SerializeField] GameObject			btnLeft_			= null;
		[SerializeField] GameObject			btnRight_			= null;
		[SerializeField] uRaceHandle		wheel_				= null;
		[SerializeField] uRaceHandle		slide_				= null;
		[SerializeField] GameObject			btnAccel_			= null;
		[SerializeField] GameObject			objAccelHint_		= null;
		[SerializeField] GameObject			objAutoAccel_		= null;
		[SerializeField] GameObject			btnRaceItem_		= null;
		[SerializeField] GameObject			btnStartBooster_	= null;
		[SerializeField] GameObject			objStartBoosterEF_	= null;
		[SerializeField] GameObject			objAutoRaceOn_		= null;
		[SerializeField] GameObject			objReplay_			= null;

		// The grand prix result.
		[SerializeField] GameObject			objGPResult_		= null;
		[SerializeField] UILabel			labGPTitle_			= null;
		[SerializeField] UILabel			labGPTime_			= null;
		[SerializeField] UILabel			labGPBestTime_		= null;
		[SerializeField] UILabel			labGPRank_			= null;
		[SerializeField] UILabel[]			labGPRankRows_		= null;
		[SerializeField] UILabel			labMultiReward_		= null;
		#endregion

		public bool IsTutorial { get; private set; }

		bool racing_;
		float goTime_;
		bool startBoosterUsed_;
		bool resuming_;
		Coroutine resume_;

		#region Override
		public override eMainUI GetUIType()
		{
			return eMainUI.MU_STAGE;
		}

		/// <summary>
		/// The race is set on its lines behind this screen, and the countdown starts once the screen
		/// is shown.
		/// </summary>
		public override IEnumerator OnOpen(UIValueBase _value)
		{
			UI = this;
			IsTutorial = _value != null && ((UIStageValue)_value).isTutorial_;

			GameManager.Instance.ReadyRace();
			GameManager.Instance.Restart();

			// The hint blinks on the accel button until it is first pressed.
			EnableTweenAlphaAccel(btnAccel_.activeSelf);

			StartCoroutine(StartCountDown_Coroutine());
			yield return null;
		}

		public override IEnumerator OnClose()
		{
			StartCountDown_Cancel();
			UI = null;
			return base.OnClose();
		}

		public override void OnKeyEscape()
		{
			OnClick_Pause();
		}
		#endregion

		IEnumerator StartCountDown_Coroutine()
		{
			while (UIManager.Instance.IsMainUILock)
			{
				yield return null;
			}
			GameManager.Instance.StartCountDown();
		}

		void Update()
		{
			RaceManager race = GameManager.Instance.RaceManager;

			if (!resuming_)
			{
				bool counting = race.CurState == RaceManager.State.CountDown;
				labCountDown_.gameObject.SetActive(counting);
				if (counting)
				{
					labCountDown_.text = Mathf.CeilToInt(race.CountDown).ToString();
				}
			}

			// The race BGM the loader set up plays from the start.
			bool racing = race.IsRaceStart();
			if (racing && !racing_)
			{
				goTime_ = GoShowTime;
				SoundMgr.Instance.PlayBgm();
			}
			racing_ = racing;

			if (goTime_ > 0.0f)
			{
				goTime_ -= Time.deltaTime;
				if (goTime_ <= 0.0f)
				{
					objStartBoosterEF_.SetActive(false);
				}
			}
			objGo_.SetActive(goTime_ > 0.0f);

			btnStartBooster_.SetActive(EnableStartBooster());

			RaceInfo local = race.LocalRaceInfo;
			if (local == null)
			{
				return;
			}

			bool over = local.IsFinish || local.IsRetire;
			labTime_.text = FormatTime((int)((over ? local.FinishLapTime : race.RaceTime) * 1000));
			labLap_.text = string.Format("{0} {1}/{2}", GameManager.GetString(Constants.STR.Laps), Mathf.Min(local.Lap + 1, race.LapCount), race.LapCount);

			int count = 0;
			while (count < Constants.MaxPlayer && race.GetRaceInfo(count) != null)
			{
				++count;
			}
			labRank_.text = string.Format("{0}/{1}", local.Ranking, count);
		}

		#region Race
		/// <summary>
		/// Back to the start of a race (GameManager.Restart): no countdown of the pause, the start
		/// booster ready, the results hidden, the controls shown unless the race is a replay.
		/// </summary>
		public void Reset()
		{
			StartCountDown_Cancel();

			racing_ = false;
			goTime_ = 0.0f;
			startBoosterUsed_ = false;
			objGo_.SetActive(false);
			objStartBoosterEF_.SetActive(false);
			objGPResult_.SetActive(false);

			bool replay = ReplayMgr.Ins.IsReplayMode_;
			objControl_.SetActive(!replay);
			objReplay_.SetActive(replay);
			objAutoRaceOn_.SetActive(GameManager.Instance.IsAutoRace);

			wheel_.Center();
			slide_.Center();
		}

		/// <summary>
		/// Links the race's buttons (speed and item races): the controls of the chosen type, the race
		/// item button in item races.
		/// </summary>
		public void LinkDelegate()
		{
			SetControl(GameManager.Instance.OptionInfo.Control);
			btnRaceItem_.SetActive(GameManager.Instance.CurrentRaceMode == ePlayType.Item);
		}

		/// <summary>
		/// The controls again after the options closed: the type may have changed.
		/// </summary>
		public void ResetControl()
		{
			SetControl(GameManager.Instance.OptionInfo.Control);
		}

		/// <summary>
		/// Buttons types steer with the left and right buttons, wheel types with the wheel, the
		/// sliding type with the slide pad, tilt types with the device; the types that accelerate by
		/// themselves have no accel button.
		/// </summary>
		void SetControl(ControlInfo _control)
		{
			ControlInfo.TYPE type = _control.Type;
			bool buttons = type <= ControlInfo.TYPE.ButtonD;
			bool wheel = type == ControlInfo.TYPE.Wheel || type == ControlInfo.TYPE.Wheel_Flip;
			bool flip = type == ControlInfo.TYPE.ButtonB_Flip || type == ControlInfo.TYPE.TiltA_Flip || type == ControlInfo.TYPE.Wheel_Flip;

			btnLeft_.SetActive(buttons);
			btnRight_.SetActive(buttons);
			wheel_.gameObject.SetActive(wheel);
			slide_.gameObject.SetActive(type == ControlInfo.TYPE.Sliding);
			btnAccel_.SetActive(!_control.IsAutoAcc);

			SetSide(steerRoot_, flip);
			SetSide(pedalRoot_, !flip);
		}

		static void SetSide(Transform _root, bool _right)
		{
			Vector3 pos = _root.localPosition;
			pos.x = _right ? Mathf.Abs(pos.x) : -Mathf.Abs(pos.x);
			_root.localPosition = pos;
		}

		public void AutoAccelHandling(bool _isAutoAccel)
		{
			objAutoAccel_.SetActive(_isAutoAccel);
		}

		public void EnableTweenAlphaAccel(bool _enable)
		{
			objAccelHint_.SetActive(_enable);
		}

		public void AutoRaceBtn(bool _on)
		{
			GameManager.Instance.IsAutoRace = _on;
			objAutoRaceOn_.SetActive(_on);
		}

		/// <summary>
		/// Once per race, during the countdown, not in a replay.
		/// </summary>
		public bool EnableStartBooster()
		{
			return !startBoosterUsed_
				&& GameManager.Instance.RaceManager.CurState == RaceManager.State.CountDown
				&& !ReplayMgr.Ins.IsReplayMode_;
		}

		public void SetStartBoosterEF()
		{
			startBoosterUsed_ = true;
			btnStartBooster_.SetActive(false);
			objStartBoosterEF_.SetActive(true);
		}

		/// <summary>Degrees in [0, 360): the wheel's z rotation.</summary>
		public float HandlingWheelAngle
		{
			get { return wheel_.transform.localEulerAngles.z; }
		}

		public bool PressedHandlingWheel
		{
			get { return wheel_.IsPressed; }
		}

		/// <summary>Pixels, + to the right.</summary>
		public float HandlingSlideDistance
		{
			get { return slide_.Value; }
		}

		public bool PressedHandlingSlide
		{
			get { return slide_.IsPressed; }
		}
		#endregion

		#region Pause
		public void OnClick_Pause()
		{
			if (resuming_ || GameManager.Instance.RaceManager.IsRaceFinished() || UIManager.Instance.GetCurSubUIType() != eSubUI.SU_NONE)
			{
				return;
			}

			UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_PAUSE);
		}

		/// <summary>
		/// The pause closed: a countdown in real time, then time runs again.
		/// </summary>
		public void StartCountDown_Resume()
		{
			StartCountDown_Cancel();
			resume_ = StartCoroutine(Resume_Coroutine());
		}

		public void StartCountDown_Cancel()
		{
			if (resume_ != null)
			{
				StopCoroutine(resume_);
				resume_ = null;
			}

			if (resuming_)
			{
				resuming_ = false;
				labCountDown_.gameObject.SetActive(false);
			}
		}

		IEnumerator Resume_Coroutine()
		{
			resuming_ = true;
			labCountDown_.gameObject.SetActive(true);

			float left = ResumeCountTime;
			while (left > 0.0f)
			{
				labCountDown_.text = Mathf.CeilToInt(left).ToString();
				yield return null;
				left -= Time.unscaledDeltaTime;
			}

			labCountDown_.gameObject.SetActive(false);
			resuming_ = false;
			resume_ = null;
			Time.timeScale = 1.0f;
		}
		#endregion

		#region Result
		/// <summary>
		/// Campaign and limit: the win or loss banner, which leads on through the result popups. The
		/// tutorial race goes on to the lobby loader instead.
		/// </summary>
		public void ShowCampaignResult(bool _isSuccess)
		{
			if (IsTutorial)
			{
				UILoadLobbyValue lobbyValue = new UILoadLobbyValue();
				lobbyValue.isTutorial_ = true;
				UIManager.Instance.OpenMainUI(eMainUI.MU_LOADLOBBY, lobbyValue, true);
				return;
			}

			objControl_.SetActive(false);

			UIRaceRsultValue value = new UIRaceRsultValue(GameManager.Instance.CurrentGameMode, _isSuccess);
			value.IsRetire_ = GameManager.Instance.RaceManager.IsRetire();
			UIManager.Instance.OpenSubUI(eSubUI.SU_RACE_RESULT_SUCCESS_FAILED, value);
		}

		/// <summary>
		/// The replay is over: the result it replayed is shown again, and a retry from it is a live
		/// race.
		/// </summary>
		public void ShowReplayResult()
		{
			ReplayMgr.Ins.IsReplayMode_ = false;
			objReplay_.SetActive(false);

			switch (GameManager.Instance.CurrentGameMode)
			{
				case eGameMode.WGP:
					WGPResult();
					break;

				case eGameMode.IGP:
					IGPResult();
					break;

				case eGameMode.MULTIPLAY:
					MultiResult();
					break;

				default:
					objControl_.SetActive(false);
					UIManager.Instance.OpenSubUI(eSubUI.SU_RACE_RESULT_FINISH, new UIRaceRsultValue(GameManager.Instance.CurrentGameMode, CampaignMgr.Instance.IsMissionSuccess_));
					break;
			}
		}

		public void WGPResult()
		{
			ShowGPResult(Constants.STR.Title_World);
		}

		public void IGPResult()
		{
			ShowGPResult(Constants.STR.Title_Internal);
		}

		/// <summary>
		/// The race time (none when retired), today's rank and best time from the server, and the
		/// ranking rows it sent.
		/// </summary>
		void ShowGPResult(string _title)
		{
			GPMgr.ResultInfo result = GPMgr.Instance.Result_;

			objControl_.SetActive(false);
			objGPResult_.SetActive(true);

			labGPTitle_.text = Values.MakeString(_title, " ", Constants.STR.Title_Grand, " ", Constants.STR.Title_Prix);

			bool retire = GameManager.Instance.RaceManager.IsRetire() || GPMgr.Instance.MyRaceInfo_ == null;
			labGPTime_.text = retire ? NoTime : FormatTime((int)(GPMgr.Instance.MyRaceInfo_.FinishLapTime * 1000));
			labGPBestTime_.text = result.MyBestTime > 0 ? FormatTime(result.MyBestTime) : NoTime;
			labGPRank_.text = result.MyRank.ToString();

			ShowRankRows(result.RankList);
		}

		void ShowRankRows(List<GPMgr.ResultRank> _ranks)
		{
			for (int i = 0; i < labGPRankRows_.Length; ++i)
			{
				bool shown = i < _ranks.Count;
				labGPRankRows_[i].gameObject.SetActive(shown);
				if (shown)
				{
					labGPRankRows_[i].text = string.Format("{0}. {1}  {2}", _ranks[i].rank, _ranks[i].nickname, FormatTime(_ranks[i].laptime));
				}
			}
		}

		/// <summary>
		/// Back to the lobby with the grand prix (or multiplayer) popups reopened.
		/// </summary>
		public void OnClick_GPLobby()
		{
			OpenSubUIValue selectMode = new OpenSubUIValue(eSubUI.SU_POPUP_SELECT_MODE);
			uRaceToLobby.Value value;
			if (GameManager.Instance.CurrentGameMode == eGameMode.WGP)
			{
				value = new uRaceToLobby.Value(selectMode,
					new OpenSubUIValue(eSubUI.SU_POPUP_SELECT_WGP_RANK),
					new OpenSubUIValue(eSubUI.SU_POPUP_MODE_WGP, new uPopupMode_Wgp.Value(true)));
			}
			else if (GameManager.Instance.CurrentGameMode == eGameMode.MULTIPLAY)
			{
				value = new uRaceToLobby.Value(new OpenSubUIValue(eSubUI.SU_POPUP_SELECT_MODE, new uPopupModeSelect.Value(eGameMode.MULTIPLAY)),
					new OpenSubUIValue(eSubUI.SU_POPUP_MULTI_MAIN, new uMultiMain.Value(uMultiMain.eTYPE.Main)));
			}
			else
			{
				value = new uRaceToLobby.Value(selectMode, new OpenSubUIValue(eSubUI.SU_POPUP_MODE_IGP));
			}

			UIManager.Instance.OpenMainUI(eMainUI.MU_RACE_TO_LOBBY, value, true);
		}

		public void OnClick_GPReplay()
		{
			ReplayMgr.Ins.PlayReplay();
		}

		/// <summary>
		/// Multiplayer, on the grand prix panel: the race time and best lap, the place in the room's
		/// finish order with the LP and BP it won (none when retired), and the room's finishers so far.
		/// </summary>
		public void MultiResult()
		{
			MultiMgr multi = MultiMgr.Instance;

			objControl_.SetActive(false);
			objGPResult_.SetActive(true);

			labGPTitle_.text = GameManager.GetString(Constants.STR.MULTIPLAYRACE);

			bool retire = GameManager.Instance.RaceManager.IsRetire();
			labGPTime_.text = retire ? NoTime : FormatTime((int)(multi.MyRaceInfo_.FinishLapTime * 1000));
			labGPBestTime_.text = retire ? NoTime : FormatTime((int)(multi.MyRaceInfo_.BestLapTime * 1000));
			labGPRank_.text = retire ? "-" : multi.Result_.MyRank.ToString();
			labMultiReward_.text = string.Format("LP +{0}  BP +{1}", multi.ResultLP, multi.ResultBP);

			ShowRankRows(multi.Result_.RankList);
		}
		#endregion

		/// <summary>
		/// Milliseconds as "mm:ss.hh": 83456 gives "01:23.45".
		/// </summary>
		public static string FormatTime(int _ms)
		{
			return string.Format("{0:00}:{1:00}.{2:00}", _ms / 60000, (_ms / 1000) % 60, (_ms % 1000) / 10);
		}
	}
}
