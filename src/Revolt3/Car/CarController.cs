using UnityEngine;

using MyData.Data;
using Revolt3.AI;
using Revolt3.Race;
using Revolt3.Replay;

namespace Revolt3.Car
{
	/// <summary>
	/// Drives one car along the track path by its stats: Move turns steer, accel, brake, drift and
	/// boosters into speed and a sideways offset from the path, and the body's Rigidbody is given
	/// the velocity that brings it to the next point. CurRate is the car's fraction of a lap.
	/// </summary>
	public class CarController : MonoBehaviour
	{
		const float HalfTrackWidth = 5.0f;		// metres either side of the path
		const float AvoidWidth = 2.0f;			// sideways step around a car ahead
		const int MaxNitroCount = 3;			// nitro charges a car can hold
		const float NitroTime = 2.0f;			// seconds one charge lasts
		const float ItemInterval = 10.0f;		// seconds between item pick-ups in an item race
		const float HitTime = 1.5f;				// seconds a car hit by an item is slowed
		const float ProtectTime = 3.0f;			// seconds a star or shield protects
		const float SlideTime = 2.0f;			// seconds a car slides on butter
		const float SuperBoosterTime = 3.0f;
		const float ItemRange = 30.0f;			// metres a shockwave or pulse reaches

		public CarInfo.Control Control { get; private set; }
		public bool IsBoss { get; set; }
		public bool IsAiCollistionEnable { get; set; }
		public float AccelFactor { get; set; }

		public ReplaySet replaySet_;

		public eBodyType BodyType { get; private set; }

		/// <summary>The curve of the path shape the car follows.</summary>
		public int CurveIndex { get; private set; }
		/// <summary>Fraction of a lap, 0 at the start line.</summary>
		public float CurRate { get; private set; }
		/// <summary>Metres right (+) or left (-) of the path.</summary>
		public float Lateral { get; private set; }
		public float PathLength { get; private set; }
		/// <summary>Metres driven since the start.</summary>
		public float Distance { get; private set; }
		/// <summary>Speed in km/h.</summary>
		public float CurrentSpeed { get { return speed_ * 3.6f; } }
		public bool UseNitro { get { return nitroTime_ > 0.0f; } }
		/// <summary>The inputs of the last Move (brake: the harder of the two), for the multiplayer relay.</summary>
		public float InputSteering { get; private set; }
		public float InputAccel { get; private set; }
		public float InputBrake { get; private set; }
		public bool InputDrift { get; private set; }
		/// <summary>Nitro, item and flip used since the multiplayer relay last sent them; it clears them.</summary>
		public bool NitroPressed { get; set; }
		public bool ItemPressed { get; set; }
		public bool FlipPressed { get; set; }

		CarTableData tableData_;
		int[] raceItemLevel_;
		RV3_AICarSettingTable carSetting_;

		UserControl userControl_;
		AIInfo aiInfo_;
		AICollision aiCollision_;
		WheelEffects[] wheels_ = new WheelEffects[0];
		WheelCollider[] wheelColliders_ = new WheelCollider[0];
		bool inputSet_;

		MegaShape path_;
		float lane_;				// the offset an AI driver keeps, its grid slot's
		float speed_;				// m/s along the path, negative in reverse

		// stats
		float topSpeed_ = 20.0f;	// m/s
		float accelRate_ = 5.0f;	// m/s²
		float grip_ = 10.0f;		// sideways m/s² before the car slides out of a corner
		float steerRate_ = 4.0f;	// sideways m/s at full lock
		float nitroPower_ = 1.3f;	// top speed factor under nitro or a booster

		// boosters and items
		float nitroGauge_;
		int nitroCount_;
		float nitroTime_;
		float boosterTime_;
		float pendingBooster_;
		bool startBoosterArmed_;
		CarInfo.RaceItem raceItem_ = CarInfo.RaceItem.None;
		float itemTimer_;
		float itemCoolTimer_;
		float stunTime_;
		float protectTime_;
		float slideTime_;

		// driving state
		bool finished_;
		bool autoDrive_;
		bool drifting_;
		bool inCorner_;
		bool driftThisCorner_;
		float stoppedTime_;
		float flipCoolTime_;

		#region Setting
		public void SetScript(CarInfo.Control _Control)
		{
			Control = _Control;

			UserControl userControl = GetComponent<UserControl>();
			if (_Control == CarInfo.Control.LocalPlayer)
			{
				userControl_ = userControl != null ? userControl : gameObject.AddComponent<UserControl>();
			}
			else if (userControl != null)
			{
				Destroy(userControl);
			}

			IsAiCollistionEnable = _Control != CarInfo.Control.Player;

			// AI cars run at the stage's difficulty in campaign and limit races.
			AccelFactor = 1.0f;
			if (_Control == CarInfo.Control.AI &&
				(GameManager.Instance.CurrentGameMode == eGameMode.CAMPAIGN || GameManager.Instance.CurrentGameMode == eGameMode.LIMIT))
			{
				AccelFactor = GameManager.Instance.GetTrackDifficulty();
			}
		}

		public void SetData(CarTableData _Data, int[] _RaceItemLevel)
		{
			tableData_ = _Data;
			raceItemLevel_ = _RaceItemLevel;
			BodyType = _Data.BodyTable.BodyType;

			// Each race item group level adds to the stat it tunes.
			UIState stat = _Data.MajorStatWithReinforce;
			topSpeed_ = stat.UITopSpeed * (1.0f + 0.02f * ItemLevel(eCarRaceItem.고출력));
			// The acceleration stat is a time: the lower, the quicker to top speed.
			accelRate_ = topSpeed_ / (Mathf.Max(stat.UIAccelerator, 0.1f) * 4.0f) * (1.0f + 0.05f * ItemLevel(eCarRaceItem.가속놀이));
			grip_ = stat.UIHandling * 9.81f * (1.0f + 0.05f * ItemLevel(eCarRaceItem.핸들링));
			steerRate_ = 2.0f + stat.UIHandling * 2.0f;
			nitroPower_ = 1.2f + stat.UINitro * 0.03f;
		}

		public void SetCarSetting(RV3_AICarSettingTable _Setting)
		{
			carSetting_ = _Setting;
		}

		public bool IsDataLoadFinished(bool _IsRace)
		{
			return tableData_ != null;
		}

		public void LoadModelsToInit(bool _IsRace)
		{
			aiInfo_ = GetComponent<AIInfo>();
			aiCollision_ = GetComponentInChildren<AICollision>();

			System.Collections.Generic.List<WheelEffects> wheels = new System.Collections.Generic.List<WheelEffects>();
			foreach (WheelEffects wheel in GetComponentsInChildren<WheelEffects>())
			{
				if (wheel.GetComponent<WheelCollider>() != null && wheel.GetComponent<AudioSource>() != null)
				{
					wheel.SetSetting(this, wheels.Count);
					wheels.Add(wheel);
				}
			}
			wheels_ = wheels.ToArray();
			wheelColliders_ = GetComponentsInChildren<WheelCollider>();

			Rigidbody body = rigidbody;
			if (body != null)
			{
				body.useGravity = false;
				body.isKinematic = false;
				body.velocity = Vector3.zero;
			}

			if (_IsRace)
			{
				ResetRace();
			}
		}

		public void Release()
		{
			for (int i = 0; i < wheels_.Length; ++i)
			{
				wheels_[i].StopAudio();
			}
			wheels_ = new WheelEffects[0];
			path_ = null;
			inputSet_ = false;
		}
		#endregion

		#region Race
		/// <summary>
		/// Back to the car's start line at rest, with every booster, item and timer cleared.
		/// </summary>
		public void ResetRace()
		{
			transform.localPosition = Vector3.zero;
			transform.localRotation = Quaternion.identity;

			speed_ = 0.0f;
			Distance = 0.0f;
			nitroGauge_ = 0.0f;
			nitroCount_ = 0;
			nitroTime_ = 0.0f;
			boosterTime_ = 0.0f;
			pendingBooster_ = 0.0f;
			startBoosterArmed_ = false;
			raceItem_ = CarInfo.RaceItem.None;
			itemTimer_ = 0.0f;
			itemCoolTimer_ = 0.0f;
			stunTime_ = 0.0f;
			protectTime_ = 0.0f;
			slideTime_ = 0.0f;
			finished_ = false;
			autoDrive_ = false;
			inCorner_ = false;
			stoppedTime_ = 0.0f;
			SetDrift(false);

			if (userControl_ != null)
			{
				userControl_.enabled = true;
			}

			if (rigidbody != null)
			{
				rigidbody.velocity = Vector3.zero;
			}

			path_ = MapManager.Instance != null ? MapManager.Instance.MapPath : null;
			CurveIndex = 0;
			if (path_ != null)
			{
				TakeCurve(0);
				lane_ = Lateral;
			}
		}

		/// <summary>
		/// The countdown began: the local player's input is linked once the race screen is up.
		/// </summary>
		public void ReadyRace()
		{
			if (Control == CarInfo.Control.LocalPlayer && userControl_ != null && !inputSet_ && UISystem.uStage.UI != null)
			{
				userControl_.SetInputSetting();
				inputSet_ = true;
			}
		}

		/// <summary>
		/// Past the last lap: the local player's car drives on by itself.
		/// </summary>
		public void OnFinish()
		{
			finished_ = true;
			if (Control == CarInfo.Control.LocalPlayer)
			{
				autoDrive_ = true;
				if (userControl_ != null)
				{
					userControl_.enabled = false;
				}
			}
		}

		/// <summary>
		/// A remote car's state as its owner's device reported it.
		/// </summary>
		public void SyncState(float _Rate, float _Lateral, float _Speed)
		{
			CurRate = Mathf.Repeat(_Rate, 1.0f);
			Lateral = Mathf.Clamp(_Lateral, -HalfTrackWidth, HalfTrackWidth);
			speed_ = _Speed;
		}

		bool IsRacing()
		{
			return GameManager.Instance != null && GameManager.Instance.RaceManager != null && GameManager.Instance.RaceManager.IsRaceStart();
		}
		#endregion

		#region Path
		Vector3 PathPoint(float _Rate)
		{
			return path_.InterpCurve3D(CurveIndex, Mathf.Repeat(_Rate, 1.0f), true);
		}

		Vector3 Tangent(float _Rate)
		{
			float step = 1.0f / Mathf.Max(PathLength, 1.0f);
			Vector3 dir = PathPoint(_Rate + step) - PathPoint(_Rate - step);
			return dir.sqrMagnitude > 0.0f ? dir.normalized : transform.forward;
		}

		static Vector3 Right(Vector3 _Tangent)
		{
			return Vector3.Cross(Vector3.up, _Tangent).normalized;
		}

		/// <summary>
		/// Bend of the path over the stretch ahead: _Curvature in radians per metre, _Turn 1 for a
		/// right-hand bend, -1 for a left-hand one.
		/// </summary>
		void Curvature(float _Rate, out float _Curvature, out float _Turn)
		{
			float look = Mathf.Max(5.0f, Mathf.Abs(speed_) * 0.5f);
			Vector3 t0 = Tangent(_Rate);
			Vector3 t1 = Tangent(_Rate + look / Mathf.Max(PathLength, 1.0f));
			_Curvature = Vector3.Angle(t0, t1) * Mathf.Deg2Rad / look;
			_Turn = Vector3.Cross(t0, t1).y >= 0.0f ? 1.0f : -1.0f;
		}

		float CornerLimit(float _Curvature, bool _Drift)
		{
			if (_Curvature < 0.0001f)
			{
				return float.MaxValue;
			}

			float grip = grip_ * (_Drift ? 1.3f : 1.0f) * (slideTime_ > 0.0f ? 0.3f : 1.0f);
			return Mathf.Sqrt(grip / _Curvature);
		}

		/// <summary>
		/// Follows another curve of the path shape from where the car is.
		/// </summary>
		void TakeCurve(int _Curve)
		{
			CurveIndex = _Curve;
			PathLength = path_.GetCurveLength(CurveIndex);
			CurRate = path_.FindNearestPointWorld(CurveIndex, transform.position);
			Vector3 point = PathPoint(CurRate);
			Lateral = Mathf.Clamp(Vector3.Dot(transform.position - point, Right(Tangent(CurRate))), -HalfTrackWidth, HalfTrackWidth);
		}

		public void ChangeCurveID(int _Curve)
		{
			if (path_ == null || _Curve < 0 || _Curve >= path_.CurveCount)
			{
				return;
			}

			TakeCurve(_Curve);
		}
		#endregion

		#region Driving
		/// <summary>
		/// Steer (-1 left .. 1 right), accel (-1 reverse .. 1), brake (0..1). Before the start the car
		/// is held on its line; a start booster given here fires at the start.
		/// </summary>
		public void Move(float _Steering, float _Accel, float _FootBrake, float _HandBrake, bool _Drift, bool _StartBooster)
		{
			InputSteering = _Steering;
			InputAccel = _Accel;
			InputBrake = Mathf.Max(_FootBrake, _HandBrake);
			InputDrift = _Drift;
			if (path_ == null)
			{
				return;
			}

			float dt = Time.fixedDeltaTime;
			if (_StartBooster && pendingBooster_ > 0.0f)
			{
				startBoosterArmed_ = true;
			}

			if (!IsRacing())
			{
				speed_ = 0.0f;
				if (rigidbody != null)
				{
					rigidbody.velocity = Vector3.zero;
				}
				return;
			}

			if (startBoosterArmed_)
			{
				boosterTime_ = pendingBooster_;
				startBoosterArmed_ = false;
				pendingBooster_ = 0.0f;
			}

			UpdateTimers(dt);

			// Speed: up to the top speed, boosted by nitro and boosters, held down while hit.
			float top = topSpeed_ * AccelFactor;
			float accelRate = accelRate_ * AccelFactor;
			if (UseNitro || boosterTime_ > 0.0f)
			{
				top *= nitroPower_;
				accelRate *= 2.0f;
			}
			if (stunTime_ > 0.0f)
			{
				top *= 0.3f;
			}

			float brake = Mathf.Max(_FootBrake, _HandBrake);
			if (brake > 0.0f && speed_ > 0.0f)
			{
				speed_ = Mathf.Max(0.0f, speed_ - (accelRate * 2.0f + 10.0f) * brake * dt);
			}
			else if (_Accel > 0.0f)
			{
				float target = top * _Accel;
				speed_ = Mathf.MoveTowards(speed_, target, (speed_ > target ? 5.0f : accelRate) * dt);
			}
			else if (_Accel < 0.0f)
			{
				speed_ = Mathf.MoveTowards(speed_, top * 0.3f * _Accel, accelRate * dt);
			}
			else
			{
				speed_ = Mathf.MoveTowards(speed_, 0.0f, 5.0f * dt);
			}

			// A drift bleeds a little speed and keeps more grip in the bend; too fast for the bend
			// pushes the car outwards and scrubs speed.
			if (_Drift && speed_ > 0.0f)
			{
				speed_ = Mathf.Max(0.0f, speed_ - 2.0f * dt);
			}
			SetDrift(_Drift && speed_ > 1.0f);

			float curvature, turn;
			Curvature(CurRate, out curvature, out turn);
			float over = Mathf.Abs(speed_) - CornerLimit(curvature, drifting_);
			if (over > 0.0f)
			{
				Lateral -= turn * over * 0.5f * dt;
				speed_ -= Mathf.Sign(speed_) * over * 0.5f * dt;
			}

			// Steering moves the car across the track, more easily the faster it rolls (up to 5 m/s).
			Lateral += _Steering * steerRate_ * Mathf.Clamp01(Mathf.Abs(speed_) / 5.0f) * dt;
			if (Mathf.Abs(Lateral) > HalfTrackWidth)
			{
				// Along the wall.
				Lateral = Mathf.Clamp(Lateral, -HalfTrackWidth, HalfTrackWidth);
				speed_ *= 1.0f - 1.5f * dt;
			}

			// Nitro fills over time, faster while drifting.
			ChargeNitro(dt);
			PickItem(dt);

			Advance(dt);
		}

		void Advance(float _Dt)
		{
			float ds = speed_ * _Dt;
			Distance += Mathf.Abs(ds);
			CurRate = Mathf.Repeat(CurRate + ds / Mathf.Max(PathLength, 1.0f), 1.0f);

			Vector3 tangent = Tangent(CurRate);
			Vector3 target = PathPoint(CurRate) + Right(tangent) * Lateral;
			transform.rotation = Quaternion.LookRotation(tangent);
			if (rigidbody != null)
			{
				// The body reaches the point by its velocity in this fixed step.
				rigidbody.velocity = (target - transform.position) / _Dt;
			}
			else
			{
				transform.position = target;
			}

			for (int i = 0; i < wheelColliders_.Length; ++i)
			{
				wheelColliders_[i].rpm = speed_ / (2.0f * Mathf.PI * wheelColliders_[i].radius) * 60.0f;
			}
		}

		void UpdateTimers(float _Dt)
		{
			nitroTime_ = Mathf.Max(0.0f, nitroTime_ - _Dt);
			boosterTime_ = Mathf.Max(0.0f, boosterTime_ - _Dt);
			stunTime_ = Mathf.Max(0.0f, stunTime_ - _Dt);
			protectTime_ = Mathf.Max(0.0f, protectTime_ - _Dt);
			if (slideTime_ > 0.0f)
			{
				slideTime_ -= _Dt;
				if (slideTime_ <= 0.0f)
				{
					slideTime_ = 0.0f;
					for (int i = 0; i < wheels_.Length; ++i)
					{
						wheels_[i].EndSlidingByButter();
					}
				}
			}
		}

		void SetDrift(bool _Drift)
		{
			if (drifting_ == _Drift)
			{
				return;
			}

			drifting_ = _Drift;

			// The rear wheels (slots 2 and up) leave skid marks and squeal.
			for (int i = 2; i < wheels_.Length; ++i)
			{
				if (_Drift)
				{
					wheels_[i].StartSkidTrail();
					wheels_[i].PlayAudio(true);
				}
				else
				{
					wheels_[i].EndSkidTrail();
					wheels_[i].StopAudio();
				}
			}
		}

		void ChargeNitro(float _Dt)
		{
			if (nitroCount_ >= MaxNitroCount || GameManager.GetNitroChargeTimeTablesCount() == 0)
			{
				return;
			}

			// The fuel item level picks the charge step.
			int step = ItemLevel(eCarRaceItem.연료);
			float chargeTime = GameManager.GetNitroChargeTimeTables(step).ChargeTime;
			float chargeSpeed = drifting_ ? GameManager.GetNitroChargeSpeedTable(step).ChargeSpeed : 1.0f;
			nitroGauge_ += _Dt / Mathf.Max(chargeTime, 0.1f) * chargeSpeed;
			if (nitroGauge_ >= 1.0f)
			{
				nitroGauge_ = 0.0f;
				++nitroCount_;
			}
		}

		/// <summary>
		/// In an item race a car picks an item up every ItemInterval seconds while its hands are free.
		/// </summary>
		void PickItem(float _Dt)
		{
			if (GameManager.Instance.CurrentRaceMode != ePlayType.Item || raceItem_ != CarInfo.RaceItem.None)
			{
				return;
			}

			itemTimer_ += _Dt;
			if (itemTimer_ >= ItemInterval)
			{
				itemTimer_ = 0.0f;
				raceItem_ = (CarInfo.RaceItem)Random.Range(1, (int)CarInfo.RaceItem.Max);
			}
		}

		int ItemLevel(eCarRaceItem _Item)
		{
			if (raceItemLevel_ == null || (int)_Item >= raceItemLevel_.Length)
			{
				return 0;
			}
			return raceItemLevel_[(int)_Item];
		}
		#endregion

		#region AI
		void FixedUpdate()
		{
			if (path_ == null || ReplayMgr.Ins == null)
			{
				return;
			}

			// A replay moves the car: its place on the path is read back from where it is.
			if (ReplayMgr.Ins.IsReplayMode_)
			{
				if (IsRacing())
				{
					float rate = path_.FindNearestPointWorld(CurveIndex, transform.position);
					float delta = Mathf.Repeat(rate - CurRate + 0.5f, 1.0f) - 0.5f;
					speed_ = delta * PathLength / Time.fixedDeltaTime;
					Distance += Mathf.Abs(delta * PathLength);
					CurRate = rate;
				}
				return;
			}

			if (Control == CarInfo.Control.AI || autoDrive_)
			{
				float steering, accel;
				bool drift;
				AutoRace(out steering, out accel, out drift);
				Move(steering, accel, 0.0f, 0.0f, drift, false);

				if (Control == CarInfo.Control.AI && IsRacing())
				{
					UpdateAI(Time.fixedDeltaTime);
				}
			}
		}

		/// <summary>
		/// The driver's inputs for the path ahead: keep its lane (the path itself for the player),
		/// go around a car in front, ease off and drift into bends too fast to take flat out.
		/// </summary>
		public void AutoRace(out float _Steering, out float _Accel, out bool _Drift)
		{
			_Steering = 0.0f;
			_Accel = 1.0f;
			_Drift = false;

			if (path_ == null)
			{
				return;
			}

			float target = Control == CarInfo.Control.AI ? lane_ : 0.0f;
			float speedRate = 1.0f;
			float side;
			if (IsAiCollistionEnable && aiCollision_ != null && aiCollision_.Check(this, out side, out speedRate))
			{
				target = Mathf.Clamp(Lateral + side * AvoidWidth, 1.0f - HalfTrackWidth, HalfTrackWidth - 1.0f);
			}

			float curvature, turn;
			Curvature(CurRate, out curvature, out turn);
			float flatOut = CornerLimit(curvature, false);

			// The drift choice is made once per bend, by the setting's drift use rate.
			if (flatOut < topSpeed_ * AccelFactor)
			{
				if (!inCorner_)
				{
					inCorner_ = true;
					driftThisCorner_ = carSetting_ != null && Random.Range(0, 100) < carSetting_.AICarDriftUseRate;
				}
			}
			else
			{
				inCorner_ = false;
			}
			_Drift = inCorner_ && driftThisCorner_;

			float limit = CornerLimit(curvature, _Drift);
			if (speed_ > limit || speed_ > topSpeed_ * AccelFactor * speedRate + 0.5f)
			{
				_Accel = 0.0f;
			}

			// Steer toward the target offset, leaning into the bend when pushed outwards.
			_Steering = (target - Lateral) * 0.5f;
			if (speed_ > limit * 0.9f)
			{
				_Steering += turn * Mathf.Clamp01((speed_ - limit * 0.9f) / 5.0f);
			}
			_Steering = Mathf.Clamp(_Steering, -1.0f, 1.0f);
		}

		void UpdateAI(float _Dt)
		{
			// A car stuck at a standstill is put back on the track.
			if (speed_ < 1.0f)
			{
				stoppedTime_ += _Dt;
				if (carSetting_ != null && stoppedTime_ >= carSetting_.AICarCrashStopFlipTime)
				{
					stoppedTime_ = 0.0f;
					Flip();
				}
			}
			else
			{
				stoppedTime_ = 0.0f;
			}

			// Nitro on a straight, by the setting's use rate per second.
			if (carSetting_ != null && nitroCount_ > 0 && !UseNitro && !inCorner_ && Random.value < carSetting_.AICarNitroUseRate / 100.0f * _Dt)
			{
				NitroItemEvent();
			}

			// Items after the cool time, by the item-use table.
			if (raceItem_ != CarInfo.RaceItem.None && aiInfo_ != null && aiInfo_.ItemUseProb != null)
			{
				itemCoolTimer_ += _Dt;
				if (itemCoolTimer_ >= aiInfo_.ItemUseProb.CoolTime)
				{
					itemCoolTimer_ = 0.0f;
					if (Random.value < aiInfo_.GetItemUseRate(raceItem_, NeighbourByRank(-1)))
					{
						RaceItemEvent();
					}
				}
			}
		}
		#endregion

		#region Events
		/// <summary>
		/// Puts the car back upright on the track at its place, at rest.
		/// </summary>
		public void Flip()
		{
			if (path_ == null || flipCoolTime_ > Time.time)
			{
				return;
			}

			flipCoolTime_ = Time.time + 1.0f;
			FlipPressed = true;
			speed_ = 0.0f;
			Lateral = Mathf.Clamp(Lateral, 1.0f - HalfTrackWidth, HalfTrackWidth - 1.0f);

			Vector3 tangent = Tangent(CurRate);
			transform.position = PathPoint(CurRate) + Right(tangent) * Lateral;
			transform.rotation = Quaternion.LookRotation(tangent);
			if (rigidbody != null)
			{
				rigidbody.velocity = Vector3.zero;
			}
		}

		public void NitroItemEvent()
		{
			if (!IsRacing() || nitroCount_ <= 0 || UseNitro)
			{
				return;
			}

			--nitroCount_;
			nitroTime_ = NitroTime;
			NitroPressed = true;
		}

		public void RaceItemEvent()
		{
			if (!IsRacing() || raceItem_ == CarInfo.RaceItem.None)
			{
				return;
			}

			CarInfo.RaceItem item = raceItem_;
			raceItem_ = CarInfo.RaceItem.None;
			ItemPressed = true;

			switch (item)
			{
				case CarInfo.RaceItem.Firework:
				case CarInfo.RaceItem.Waterbomb:
				case CarInfo.RaceItem.PowerRocket:
				case CarInfo.RaceItem.IceBullet:
				case CarInfo.RaceItem.MagneticBomb:
					{
						CarController target = NeighbourByRank(-1);
						if (target != null)
						{
							target.Hit();
						}
					}
					break;

				case CarInfo.RaceItem.Shockwave:
				case CarInfo.RaceItem.Electropulse:
					foreach (CarController other in PlayerManager.Instance.Players)
					{
						if (other != null && other != this && Vector3.Distance(other.transform.position, transform.position) <= ItemRange)
						{
							other.Hit();
						}
					}
					break;

				case CarInfo.RaceItem.Butter:
					{
						CarController target = NeighbourByRank(1);
						if (target != null)
						{
							target.Slide();
						}
					}
					break;

				case CarInfo.RaceItem.Star:
				case CarInfo.RaceItem.Shield:
					protectTime_ = ProtectTime;
					break;

				case CarInfo.RaceItem.SuperBooster:
					boosterTime_ = SuperBoosterTime;
					break;

				case CarInfo.RaceItem.Nitro:
					nitroCount_ = Mathf.Min(nitroCount_ + 1, MaxNitroCount);
					break;
			}
		}

		void Hit()
		{
			if (protectTime_ <= 0.0f)
			{
				stunTime_ = HitTime;
			}
		}

		void Slide()
		{
			if (protectTime_ > 0.0f)
			{
				return;
			}

			slideTime_ = SlideTime;
			for (int i = 0; i < wheels_.Length; ++i)
			{
				wheels_[i].StartSlidingByButter();
			}
		}

		/// <summary>
		/// The car one place ahead (-1) or behind (1) in the race order.
		/// </summary>
		CarController NeighbourByRank(int _Offset)
		{
			RaceManager raceManager = GameManager.Instance.RaceManager;
			RaceInfo mine = raceManager.GetRaceInfo(this);
			if (mine == null)
			{
				return null;
			}

			for (int i = 0; i < Constants.MaxPlayer; ++i)
			{
				RaceInfo info = raceManager.GetRaceInfo(i);
				if (info != null && info.Ranking == mine.Ranking + _Offset)
				{
					return info.Car;
				}
			}
			return null;
		}

		/// <summary>
		/// Pressed during the countdown: the last half second gives the excellent booster, the last
		/// second the good one; earlier gives none.
		/// </summary>
		public bool SetStartBooster()
		{
			RaceManager raceManager = GameManager.Instance.RaceManager;
			if (raceManager.IsRaceStart() || raceManager.CountDown <= 0.0f)
			{
				return false;
			}

			if (raceManager.CountDown <= 0.5f)
			{
				pendingBooster_ = GameManager.Instance.ExcellentStartBoosterTime;
			}
			else if (raceManager.CountDown <= 1.0f)
			{
				pendingBooster_ = GameManager.Instance.GoodStartBoosterTime;
			}
			else
			{
				pendingBooster_ = 0.0f;
			}
			return pendingBooster_ > 0.0f;
		}

		public void ResetControl()
		{
			if (userControl_ != null)
			{
				userControl_.ResetControl();
			}
		}
		#endregion
	}
}
