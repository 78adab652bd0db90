using UnityEngine;
using System.Collections.Generic;

using MyData.Data;
using Revolt3.Car;
using Revolt3.AI;
using Revolt3.Mode;

namespace Revolt3.Race
{
	/// <summary>
	/// Runs a race for GameManager: Restart puts the cars on their lines, ReadyRace starts the
	/// countdown, Update (every frame) counts down, times the race and each car's laps, ranks the
	/// cars and ends the race when the local player finishes or retires.
	/// </summary>
	public class RaceManager
	{
		public enum State
		{
			None = 0,
			Ready,			// cars on their lines, waiting for the countdown
			CountDown,
			Race,
		}

		const float CountDownTime = 3.0f;

		public eGameMode GameMode { get; set; }
		public ePlayType Mode { get; set; }

		public State CurState { get; private set; }
		/// <summary>Seconds left of the countdown.</summary>
		public float CountDown { get; private set; }
		/// <summary>Seconds since the start.</summary>
		public float RaceTime { get; private set; }
		public int LapCount { get; private set; }
		public RaceInfo LocalRaceInfo { get; private set; }

		List<RaceInfo> raceInfos_ = new List<RaceInfo>();
		bool isRaceFinished_;
		bool isRetire_;
		int finishCount_;

		public RaceManager()
		{
			GameMode = eGameMode.NONE;
			Mode = ePlayType.None;
		}

		public bool IsRaceStart()
		{
			return CurState == State.Race;
		}

		/// <summary>
		/// The local player has finished or retired.
		/// </summary>
		public bool IsRaceFinished()
		{
			return isRaceFinished_;
		}

		public bool IsRetire()
		{
			return isRetire_;
		}

		public RaceInfo GetRaceInfo(int _Index)
		{
			if (_Index < 0 || _Index >= raceInfos_.Count)
			{
				return null;
			}
			return raceInfos_[_Index];
		}

		public RaceInfo GetRaceInfo(CarController _Car)
		{
			for (int i = 0; i < raceInfos_.Count; ++i)
			{
				if (raceInfos_[i].Car == _Car)
				{
					return raceInfos_[i];
				}
			}
			return null;
		}

		/// <summary>
		/// Every loaded car back on its start line, a new race info for each, waiting for ReadyRace.
		/// </summary>
		public void Restart()
		{
			raceInfos_.Clear();
			LocalRaceInfo = null;
			isRaceFinished_ = false;
			isRetire_ = false;
			finishCount_ = 0;
			RaceTime = 0.0f;
			CountDown = 0.0f;
			LapCount = GetLapCount();

			CarController local = PlayerManager.Instance.LocalPlayer;
			foreach (CarController car in PlayerManager.Instance.Players)
			{
				if (car == null)
				{
					continue;
				}

				car.ResetRace();
				RaceInfo info = new RaceInfo(car, MakeDesc(car, car == local), car == local);
				raceInfos_.Add(info);
				if (car == local)
				{
					LocalRaceInfo = info;
				}
			}

			UpdateRanking();
			CurState = State.Ready;
		}

		public void ReadyRace()
		{
			CountDown = CountDownTime;
			CurState = State.CountDown;

			for (int i = 0; i < raceInfos_.Count; ++i)
			{
				raceInfos_[i].Car.ReadyRace();
			}
		}

		/// <summary>
		/// The local player gives up: last place, and the race ends for the player.
		/// </summary>
		public void Retire()
		{
			if (isRaceFinished_ || LocalRaceInfo == null)
			{
				return;
			}

			isRetire_ = true;
			LocalRaceInfo.IsRetire = true;
			LocalRaceInfo.FinishLapTime = RaceTime;
			EndRace();
		}

		/// <summary>
		/// A replay has played out its recording: the race ends as the recorded one did, by the
		/// player's give-up or finish.
		/// </summary>
		public void EndReplay(bool _retire)
		{
			if (isRaceFinished_ || LocalRaceInfo == null)
			{
				return;
			}

			if (_retire)
			{
				Retire();
				return;
			}

			LocalRaceInfo.IsFinish = true;
			LocalRaceInfo.FinishOrder = ++finishCount_;
			LocalRaceInfo.FinishLapTime = RaceTime;
			EndRace();
		}

		public void Update()
		{
			switch (CurState)
			{
				case State.CountDown:
					CountDown -= Time.deltaTime;
					if (CountDown <= 0.0f)
					{
						CountDown = 0.0f;
						RaceTime = 0.0f;
						CurState = State.Race;
					}
					break;

				case State.Race:
					UpdateRace();
					break;
			}
		}

		void UpdateRace()
		{
			RaceTime += Time.deltaTime;

			for (int i = 0; i < raceInfos_.Count; ++i)
			{
				RaceInfo info = raceInfos_[i];
				if (info.Car == null || info.IsFinish || info.IsRetire)
				{
					continue;
				}

				info.UpdateProgress(RaceTime);
				if (info.Lap >= LapCount)
				{
					info.IsFinish = true;
					info.FinishOrder = ++finishCount_;
					info.FinishLapTime = RaceTime;
					info.Car.OnFinish();
				}
			}

			UpdateRanking();

			if (!isRaceFinished_ && LocalRaceInfo != null && LocalRaceInfo.IsFinish)
			{
				EndRace();
			}
		}

		/// <summary>
		/// Finished cars by finish order, then the rest by progress; a retired player is last.
		/// </summary>
		void UpdateRanking()
		{
			List<RaceInfo> order = new List<RaceInfo>(raceInfos_);
			order.Sort((a, b) =>
			{
				if (a.IsRetire != b.IsRetire) return a.IsRetire ? 1 : -1;
				if (a.IsFinish != b.IsFinish) return a.IsFinish ? -1 : 1;
				if (a.IsFinish) return a.FinishOrder.CompareTo(b.FinishOrder);
				return b.Progress.CompareTo(a.Progress);
			});

			for (int i = 0; i < order.Count; ++i)
			{
				order[i].Ranking = i + 1;
			}
		}

		/// <summary>
		/// Fixes every final ranking and hands the local player's result to its mode.
		/// </summary>
		void EndRace()
		{
			isRaceFinished_ = true;
			UpdateRanking();

			int bossRanking = Constants.MaxPlayer + 1;
			for (int i = 0; i < raceInfos_.Count; ++i)
			{
				raceInfos_[i].FinalRanking = raceInfos_[i].Ranking;
				if (raceInfos_[i].IsBoss)
				{
					bossRanking = raceInfos_[i].FinalRanking;
				}
			}

			RaceInfo local = LocalRaceInfo;
			local.Car.OnFinish();
			bool isReplay = ReplayMgr.Ins != null && ReplayMgr.Ins.IsReplayMode_;

			switch (GameMode)
			{
				case eGameMode.CAMPAIGN:
				case eGameMode.LIMIT:
					CampaignMgr.Instance.SendCampaignRaceEnd(local, bossRanking);
					return;

				case eGameMode.WGP:
					if (!isReplay)
					{
						GPMgr.Instance.SendWGPRaceEnd(local.Car.Distance, local);
						return;
					}
					break;

				case eGameMode.IGP:
					if (!isReplay)
					{
						GPMgr.Instance.SendIGPRaceEnd(local.Car.Distance, local);
						return;
					}
					break;

				case eGameMode.MULTIPLAY:
					if (!isReplay)
					{
						MultiMgr.Instance.SendRaceEnd(local);
						return;
					}
					break;
			}

			if (isReplay && UISystem.uStage.UI != null)
			{
				UISystem.uStage.UI.ShowReplayResult();
			}
		}

		int GetLapCount()
		{
			int lap = 1;
			switch (GameMode)
			{
				case eGameMode.CAMPAIGN:
				case eGameMode.LIMIT:
					{
						RV3_CampaignModeTable table = GameManager.Instance.GetCurrentCampaignModeTable();
						if (table != null)
						{
							lap = table.LapCount;
						}
					}
					break;

				case eGameMode.WGP:
					lap = GPMgr.Instance.WGPInfo_.Lap;
					break;

				case eGameMode.IGP:
					lap = GPMgr.Instance.IGPInfo_.Lap;
					break;

				case eGameMode.MULTIPLAY:
					lap = MultiMgr.Instance.Info_.Lap;
					break;
			}
			return Mathf.Max(lap, 1);
		}

		/// <summary>
		/// Name, country and picture shown for a car: the user's, a multiplayer user's or the AI
		/// driver's from its setting.
		/// </summary>
		RaceInfo.Desc MakeDesc(CarController _Car, bool _IsLocal)
		{
			RaceInfo.Desc desc = new RaceInfo.Desc();
			if (GameMode == eGameMode.MULTIPLAY)
			{
				for (int i = 0; i < MultiMgr.Instance.UserList.Count; ++i)
				{
					var user = MultiMgr.Instance.UserList[i];
					bool isThis = _IsLocal ? user.uuid.Equals(GameManager.Instance.UserData.UUID) : (user.InputControl != null && user.InputControl.gameObject == _Car.gameObject);
					if (isThis)
					{
						desc.pic_url = user.pic_url;
						desc.country = user.nationflag.ToString();
						desc.nickname = user.name;
						return desc;
					}
				}
			}

			if (_IsLocal)
			{
				desc.nickname = GameManager.Instance.UserData.Nickname;
				desc.country = GameManager.Instance.myNation.ToString();
				return desc;
			}

			AIInfo aiInfo = _Car.GetComponent<AIInfo>();
			if (aiInfo != null && aiInfo.CarSetting != null)
			{
				desc.nickname = GameManager.GetString(aiInfo.CarSetting.AIName);
				desc.country = aiInfo.CarSetting.AINation.ToString();
			}
			return desc;
		}
	}
}
