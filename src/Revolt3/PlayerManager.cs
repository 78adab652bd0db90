using UnityEngine;
using System.Collections.Generic;

using Revolt3.Car;

namespace Revolt3
{
	/// <summary>
	/// The cars in the current race, in the order they were loaded, and the one this device drives.
	/// </summary>
	public class PlayerManager : Library.Singleton<PlayerManager>
	{
		List<CarController> players_ = new List<CarController>();

		public List<CarController> Players { get { return players_; } }

		public CarController LocalPlayer { get; private set; }

		public void Clear()
		{
			players_.Clear();
			LocalPlayer = null;
		}

		public void Add(GameObject _Car)
		{
			CarController car = _Car.GetComponent<CarController>();
			if (car != null && !players_.Contains(car))
			{
				players_.Add(car);
			}
		}

		public void SetLocalPlayer(GameObject _Car)
		{
			LocalPlayer = _Car.GetComponent<CarController>();
		}
	}
}
