using System.Collections.Generic;
using UnityEngine;
using Revolt3.Car;

namespace Revolt3.Replay
{
	/// <summary>
	/// One car's replay: the data the car was built from and its recorded moves, one frame per fixed
	/// step of the race.
	/// </summary>
	public class ReplaySet
	{
		struct Frame
		{
			public Vector3 position_;
			public Quaternion rotation_;
			public float speed_;
		}

		List<Frame> frames_ = new List<Frame>();

		public CarTableData CarData_ { get; private set; }
		public bool IsLocalPlayer_ { get; private set; }
		/// <summary>Joint table id the car was built from (0 for the local player's own car).</summary>
		public int JointID_ { get; private set; }

		/// <summary>True while a replay moves the car and frames remain.</summary>
		public bool IsPlaying_ { get; private set; }
		/// <summary>Speed (km/h) of the frame last played.</summary>
		public float Speed_ { get; private set; }

		public ReplaySet(CarTableData _data, bool _isLocalPlayer, int _jointID)
		{
			CarData_ = _data;
			IsLocalPlayer_ = _isLocalPlayer;
			JointID_ = _jointID;
		}

		public void Reset()
		{
			frames_.Clear();
			IsPlaying_ = false;
			Speed_ = 0f;
		}

		public void Record(Transform _tr, float _speed)
		{
			frames_.Add(new Frame { position_ = _tr.position, rotation_ = _tr.rotation, speed_ = _speed });
		}

		public void SetPlaying(bool _playing)
		{
			IsPlaying_ = _playing && frames_.Count > 0;
		}

		/// <summary>
		/// Puts the car where it was at that frame; past the last frame the car stays there and the
		/// replay stops.
		/// </summary>
		public void Play(int _frame, CarController _car)
		{
			if (!IsPlaying_)
				return;

			if (_frame >= frames_.Count)
			{
				IsPlaying_ = false;
				Speed_ = 0f;
				return;
			}

			Frame frame = frames_[_frame];
			_car.transform.position = frame.position_;
			_car.transform.rotation = frame.rotation_;
			Speed_ = frame.speed_;

			Rigidbody body = _car.GetComponent<Rigidbody>();
			if (body != null)
				body.velocity = Vector3.zero;
		}
	}
}
