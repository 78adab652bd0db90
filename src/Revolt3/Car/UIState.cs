using UnityEngine;

namespace Revolt3.Car
{
	/// <summary>
	/// A car's four stats as the screens show them, and its RC score. Acceleration is a time, so a
	/// lower value is better.
	/// </summary>
	public class UIState
	{
		public float UITopSpeed { get; private set; }
		public float UIAccelerator { get; private set; }
		public float UIHandling { get; private set; }
		public float UINitro { get; private set; }

		public UIState(float _topSpeed, float _accelerator, float _handling, float _nitro)
		{
			UITopSpeed = _topSpeed;
			UIAccelerator = _accelerator;
			UIHandling = _handling;
			UINitro = _nitro;
		}

		/// <summary>
		/// RC score, 0 to 100: each stat's share of its global range (acceleration reversed) counts
		/// a quarter.
		/// </summary>
		public float TotalScore
		{
			get
			{
				float speed = Mathf.InverseLerp(Constants.GlobalWeight_REAL.TopSpeedMin_, Constants.GlobalWeight_REAL.TopSpeedMax_, UITopSpeed);
				float accel = 1f - Mathf.InverseLerp(Constants.GlobalWeight_REAL.AccelerationMin_, Constants.GlobalWeight_REAL.AccelerationMax_, UIAccelerator);
				float handling = Mathf.InverseLerp(Constants.GlobalWeight_REAL.HandlingMin_, Constants.GlobalWeight_REAL.HandlingMax_, UIHandling);
				float nitro = Mathf.InverseLerp(Constants.GlobalWeight_REAL.NitroMin_, Constants.GlobalWeight_REAL.NitroMax_, UINitro);
				return 25f * (speed + accel + handling + nitro);
			}
		}
	}
}
