using UnityEngine;

namespace Revolt3.Car
{
	/// <summary>
	/// Drives another player's car from what the multiplayer room relays of it: its place on the
	/// path and its inputs. Between relays the car goes on with the last inputs.
	/// </summary>
	[RequireComponent(typeof(CarController))]
	public class MultiControl : MonoBehaviour
	{
		CarController carController_;

		float steering_;
		float accel_;
		float brake_;
		bool drift_;

		void Awake()
		{
			carController_ = GetComponent<CarController>();
		}

		/// <summary>
		/// One relayed state: "rate", "lateral", "speed" place the
		/// car; "steer", "accel", "brake", "drift" are its inputs; "nitro", "item", "flip" are the
		/// buttons pressed since the last relay.
		/// </summary>
		public void Receive(Boomlagoon.JSON.JSONObject _Json)
		{
			if (_Json.ContainsKey("rate"))
			{
				carController_.SyncState((float)_Json.GetNumber("rate"), (float)_Json.GetNumber("lateral"), (float)_Json.GetNumber("speed"));
			}

			steering_ = _Json.ContainsKey("steer") ? (float)_Json.GetNumber("steer") : 0.0f;
			accel_ = _Json.ContainsKey("accel") ? (float)_Json.GetNumber("accel") : 0.0f;
			brake_ = _Json.ContainsKey("brake") ? (float)_Json.GetNumber("brake") : 0.0f;
			drift_ = _Json.ContainsKey("drift") && _Json.GetBoolean("drift");

			if (_Json.ContainsKey("nitro") && _Json.GetBoolean("nitro"))
			{
				carController_.NitroItemEvent();
			}
			if (_Json.ContainsKey("item") && _Json.GetBoolean("item"))
			{
				carController_.RaceItemEvent();
			}
			if (_Json.ContainsKey("flip") && _Json.GetBoolean("flip"))
			{
				carController_.Flip();
			}
		}

		void FixedUpdate()
		{
			if (ReplayMgr.Ins == null || ReplayMgr.Ins.IsReplayMode_)
			{
				return;
			}

			carController_.Move(steering_, accel_, brake_, 0.0f, drift_, false);
		}
	}
}
