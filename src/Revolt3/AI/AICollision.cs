using UnityEngine;
using MyData.Data;
using Revolt3.Car;

namespace Revolt3.AI
{
	/// <summary>
	/// The front sensor of a car driven along the path: finds a car ahead in its lane within the
	/// avoid distance of its setting, so the driver steers around it and eases off.
	/// </summary>
	public class AICollision : MonoBehaviour
	{
		float frontCrashArea_ = 2.0f;
		float crashAvoidDistance_ = 10.0f;
		float crashAvoidSpeedRate_ = 1.0f;

		public void Setting(RV3_AICarSettingTable _Setting)
		{
			if (_Setting == null)
			{
				return;
			}

			frontCrashArea_ = _Setting.AICarFrontCrashArea;
			crashAvoidDistance_ = _Setting.AICarCrashAvoidDistance;
			crashAvoidSpeedRate_ = _Setting.AICarCrashAvoidSpeedRate;
		}

		/// <summary>
		/// True when a car is ahead in the lane; _AvoidSide is the side to move to (-1 left, 1 right)
		/// and _SpeedRate the share of speed to keep.
		/// </summary>
		public bool Check(CarController _Car, out float _AvoidSide, out float _SpeedRate)
		{
			_AvoidSide = 0.0f;
			_SpeedRate = 1.0f;

			float nearest = crashAvoidDistance_;
			bool found = false;
			foreach (CarController other in PlayerManager.Instance.Players)
			{
				if (other == null || other == _Car)
				{
					continue;
				}

				// Metres ahead along the path, across the start line as well.
				float ahead = (Mathf.Repeat(other.CurRate - _Car.CurRate + 0.5f, 1.0f) - 0.5f) * _Car.PathLength;
				if (ahead <= 0.0f || ahead > nearest)
				{
					continue;
				}

				float side = other.Lateral - _Car.Lateral;
				if (Mathf.Abs(side) > frontCrashArea_)
				{
					continue;
				}

				nearest = ahead;
				found = true;
				_AvoidSide = side >= 0.0f ? -1.0f : 1.0f;
				_SpeedRate = crashAvoidSpeedRate_;
			}

			return found;
		}
	}
}
