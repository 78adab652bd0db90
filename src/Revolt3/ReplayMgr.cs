using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Revolt3.Car;
using Revolt3.Replay;
using UISystem;

namespace Revolt3
{
	/// <summary>
	/// Records every car's moves while a race runs and plays them back in replay mode. Each car's
	/// frames live in its ReplaySet (CarController.replaySet_); the sets are also kept by grid line so
	/// a replay can rebuild the cars it needs.
	/// </summary>
	public class ReplayMgr : MonoBehaviour
	{
		public static ReplayMgr Ins { get; private set; }

		/// <summary>True while the race on screen is a replay.</summary>
		public bool IsReplayMode_;

		public bool Recording_ { get; private set; }

		List<ReplaySet> setList_ = new List<ReplaySet>();
		List<CarController> carList_ = new List<CarController>();
		int playFrame_;
		bool recordedRetire_;

		void Awake()
		{
			Ins = this;
		}

		/// <summary>
		/// A new race is loading: the sets of the last one are dropped.
		/// </summary>
		public void InitCarCount(int _count)
		{
			setList_ = new List<ReplaySet>(_count + 1);
		}

		public void SetCarInfo(ReplaySet _set, int _line)
		{
			while (setList_.Count <= _line)
				setList_.Add(null);

			setList_[_line] = _set;
		}

		public CarTableData GetCarData(int _line)
		{
			return _line < setList_.Count && setList_[_line] != null ? setList_[_line].CarData_ : null;
		}

		public int GetAiCarIndex(int _line)
		{
			return _line < setList_.Count && setList_[_line] != null ? setList_[_line].JointID_ : 0;
		}

		/// <summary>
		/// Drops what was recorded so a fresh race is recorded from its start.
		/// </summary>
		public void ResetRecording()
		{
			FindCars();
			for (int i = 0; i < carList_.Count; ++i)
			{
				if (carList_[i].replaySet_ != null)
					carList_[i].replaySet_.Reset();
			}
		}

		public void SetRecording(bool _recording)
		{
			Recording_ = _recording;
		}

		/// <summary>
		/// Back to the first frame; in replay mode every car starts playing its frames.
		/// </summary>
		public void ResetUpdate()
		{
			FindCars();
			playFrame_ = 0;
			for (int i = 0; i < carList_.Count; ++i)
			{
				if (carList_[i].replaySet_ != null)
					carList_[i].replaySet_.SetPlaying(IsReplayMode_);
			}
		}

		/// <summary>
		/// Shows the race just run again: the result popup closes and the race restarts in replay mode.
		/// </summary>
		public void PlayReplay()
		{
			StartCoroutine(PlayReplay_Coroutine());
		}

		IEnumerator PlayReplay_Coroutine()
		{
			bool closed = false;
			while (!UIManager.Instance.CloseSubUI(delegate () { closed = true; }))
			{
				yield return new WaitForEndOfFrame();
			}
			while (!closed)
			{
				yield return null;
			}

			// The race replayed ends as it did when recorded.
			recordedRetire_ = GameManager.Instance.RaceManager.IsRetire();
			IsReplayMode_ = true;

			MapManager.Instance.InitMapObject();
			GameManager.Instance.Restart();
			GameManager.Instance.StartCountDown();
		}

		void FindCars()
		{
			carList_.Clear();
			carList_.AddRange(FindObjectsOfType<CarController>());
		}

		void FixedUpdate()
		{
			if (GameManager.Instance == null || GameManager.Instance.RaceManager == null || !GameManager.Instance.RaceManager.IsRaceStart())
				return;

			if (IsReplayMode_)
			{
				bool playing = false;
				for (int i = 0; i < carList_.Count; ++i)
				{
					if (carList_[i] != null && carList_[i].replaySet_ != null)
					{
						carList_[i].replaySet_.Play(playFrame_, carList_[i]);
						playing |= carList_[i].replaySet_.IsPlaying_;
					}
				}
				++playFrame_;

				// The recording is played out: the race ends, and the replay's result follows.
				if (!playing)
					GameManager.Instance.RaceManager.EndReplay(recordedRetire_);
			}
			else if (Recording_)
			{
				for (int i = 0; i < carList_.Count; ++i)
				{
					if (carList_[i] != null && carList_[i].replaySet_ != null)
						carList_[i].replaySet_.Record(carList_[i].transform, carList_[i].CurrentSpeed);
				}
			}
		}
	}
}
