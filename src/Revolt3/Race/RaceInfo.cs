using System.Collections.Generic;

using Revolt3.Car;

namespace Revolt3.Race
{
	/// <summary>
	/// One car's race: its progress in laps, lap times, place and finish. Progress counts laps from
	/// the start line (a car on the grid behind the line is just below 0), so a car finishes when its
	/// progress reaches the lap count.
	/// </summary>
	public class RaceInfo
	{
		public class Desc
		{
			public string pic_url = string.Empty;
			public string country = string.Empty;
			public string nickname = string.Empty;
		}

		public CarController Car { get; private set; }
		public Desc DescInfo { get; private set; }
		public bool IsPlayer { get; private set; }
		public bool IsBoss { get { return Car != null && Car.IsBoss; } }

		public float Progress { get; private set; }
		/// <summary>Laps finished.</summary>
		public int Lap { get; private set; }
		public List<float> LapTimes { get; private set; }
		public float BestLapTime { get; private set; }
		/// <summary>Seconds from the start to the finish (or to the end of the race).</summary>
		public float FinishLapTime { get; set; }

		public int Ranking { get; set; }
		public int FinalRanking { get; set; }
		public bool IsFinish { get; set; }
		public bool IsRetire { get; set; }
		/// <summary>Order of crossing the finish line, 1 for the first car.</summary>
		public int FinishOrder { get; set; }

		float lastRate_;
		float lapStartTime_;

		public RaceInfo(CarController _Car, Desc _Desc, bool _IsPlayer)
		{
			Car = _Car;
			DescInfo = _Desc;
			IsPlayer = _IsPlayer;
			LapTimes = new List<float>();
			Reset();
		}

		public void Reset()
		{
			lastRate_ = Car.CurRate;
			Progress = lastRate_ > 0.5f ? lastRate_ - 1.0f : lastRate_;
			Lap = 0;
			LapTimes.Clear();
			BestLapTime = 0.0f;
			FinishLapTime = 0.0f;
			lapStartTime_ = 0.0f;
			Ranking = 0;
			FinalRanking = 0;
			IsFinish = false;
			IsRetire = false;
			FinishOrder = 0;
		}

		/// <summary>
		/// Adds the car's move since the last update (the shorter way round the loop) and records
		/// each lap completed at _RaceTime.
		/// </summary>
		public void UpdateProgress(float _RaceTime)
		{
			float rate = Car.CurRate;
			float delta = rate - lastRate_;
			if (delta > 0.5f) delta -= 1.0f;
			else if (delta < -0.5f) delta += 1.0f;
			lastRate_ = rate;
			Progress += delta;

			while (Progress >= Lap + 1)
			{
				float lapTime = _RaceTime - lapStartTime_;
				lapStartTime_ = _RaceTime;
				LapTimes.Add(lapTime);
				if (BestLapTime <= 0.0f || lapTime < BestLapTime)
				{
					BestLapTime = lapTime;
				}
				++Lap;
			}
		}
	}
}
