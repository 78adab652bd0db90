using System.Collections;
using UnityEngine;
using MyData.Data;
using Revolt3.Car;

namespace Revolt3.UI
{
	/// <summary>
	/// The lobby's car: the selected car's body on the UI 3D main car object, the pivot the lobby
	/// camera turns around, the car's place per screen and the part animations of the upgrade
	/// screen. Nothing is animated by the engine, so an animation's callback runs once its time has
	/// passed.
	/// </summary>
	public class UIMainCar : MonoBehaviour
	{
		public static UIMainCar Ins { get; private set; }

		[SerializeField] private Transform	carRoot_;			// the car body is placed under it
		[SerializeField] private Transform	camPos_;			// pivot of the lobby camera
		[SerializeField] private Transform	posLobby_;			// car place on the lobby and the other screens
		[SerializeField] private Transform	posUpgrade_;		// car place on the upgrade screen
		[SerializeField] private Transform	posCustomize_;		// car place on the customize screen
		[SerializeField] private Transform	posUpgradeAni_;		// car place while a part animation plays
		[SerializeField] private Transform	camNormal_;			// camera pivot placement, normal view
		[SerializeField] private Transform	camUpgradeAni_;		// camera pivot placement, close-up of a part animation
		[SerializeField] private Animator	animator_;
		[SerializeField] private float		aniTime_Operation_	= 2.0f;
		[SerializeField] private float		aniTime_Control_	= 2.0f;
		[SerializeField] private float		aniTime_Tire_		= 2.0f;

		private GameObject		carBody_;
		private CarTableData	carTable_;

		public CarController MyCar { get; private set; }

		public Transform CamPos { get { return camPos_; } }

		void Awake()
		{
			Ins = this;
		}

		void OnDestroy()
		{
			if (Ins == this)
				Ins = null;
		}

		#region Car
		/// <summary>
		/// Loads the selected car's body, replacing the one shown, and returns it.
		/// </summary>
		public GameObject LoadCarResource()
		{
			GameObject _car = ResourceManager.Instance.GetCarBody(GameManager.Instance.UserData.SelectedCarBodyPrefabName);
			SetMyCar(_car);
			return _car;
		}

		/// <summary>
		/// Shows _car (a body loaded before) as the lobby car. Physics stays off until the caller
		/// turns it on.
		/// </summary>
		public void SetMyCar(GameObject _car)
		{
			if (carBody_ != null && carBody_ != _car)
				ReleaseCarBody();

			carBody_ = _car;
			MyCar = null;
			if (_car == null)
				return;

			Transform _tr = _car.transform;
			_tr.parent = carRoot_;
			_tr.localPosition = Values.vector3Zero_;
			_tr.localRotation = Values.rotateZero_;
			_tr.localScale = Values.vector3One_;
			_car.SetActive(true);

			MyCar = _car.GetComponent<CarController>();
			if (MyCar != null && MyCar.rigidbody != null)
				MyCar.rigidbody.isKinematic = true;

			UpdateCarTableData();
		}

		/// <summary>
		/// Swaps the shown car for the newly selected one, then refreshes the lobby's car panels and
		/// calls _callback.
		/// </summary>
		public void ChangeCar(DelegateDefault _callback)
		{
			StartCoroutine(CorChangeCar(_callback));
		}

		private IEnumerator CorChangeCar(DelegateDefault _callback)
		{
			GameObject _newCar = null;
			yield return StartCoroutine(ResourceManager.Instance.LoadCarBodyAsync(
				GameManager.Instance.UserData.SelectedCarBodyPrefabName, (GameObject _obj) => { _newCar = _obj; }));

			if (_newCar != null)
			{
				SetMyCar(_newCar);

				// As on the first load, physics starts one frame after the car is placed.
				yield return new WaitForEndOfFrame();
				if (MyCar != null && MyCar.rigidbody != null)
					MyCar.rigidbody.isKinematic = false;
			}

			if (LobbyManager.Instance != null)
				LobbyManager.Instance.SetCarInfo();

			if (_callback != null)
				_callback();
		}

		public void ReleaseCarBody()
		{
			if (carBody_ != null)
				ResourceManager.Instance.ReleaseCarBody(carBody_);

			carBody_ = null;
			MyCar = null;
		}

		/// <summary>
		/// Gives the shown car the selected car's current data (after a part step-up) and refreshes
		/// the car panels of the screen.
		/// </summary>
		public void UpdateCarTableData()
		{
			carTable_ = GameManager.Instance.UserData.SelectedCarTableData;
			if (LobbyManager.Instance != null)
				LobbyManager.Instance.SetCarInfo();
			if (MyCar == null || carTable_ == null)
				return;

			int[] _raceItemLevel = new int[13];
			CarManager.Instance.SetRaceItemLevel(GameManager.Instance.UserData.RaceItemGroupLevel, ref _raceItemLevel);
			MyCar.SetData(carTable_, _raceItemLevel);
		}
		#endregion

		#region Position
		/// <summary>
		/// Puts the car where the screen shows it: its own place on the upgrade and customize
		/// screens, the lobby place elsewhere.
		/// </summary>
		public void SetCarPos(eMainUI _ui)
		{
			if (_ui == eMainUI.MU_UPGRADE)
				Place(carRoot_, posUpgrade_);
			else if (_ui == eMainUI.MU_CUSTOMIZE)
				Place(carRoot_, posCustomize_);
			else
				Place(carRoot_, posLobby_);
		}

		public void SetCarPos_UpgradeAni()
		{
			Place(carRoot_, posUpgradeAni_);
		}

		/// <summary>
		/// Moves the camera pivot to the close-up of the part animations, or back to the normal view.
		/// </summary>
		public void SetCarCamView(bool _upgradeAni)
		{
			Place(camPos_, _upgradeAni ? camUpgradeAni_ : camNormal_);
		}

		private void Place(Transform _tr, Transform _place)
		{
			_tr.localPosition = _place.localPosition;
			_tr.localRotation = _place.localRotation;
		}
		#endregion

		#region Upgrade Animation
		public void PlayAni_Operation(DelegateDefault _callback)
		{
			PlayAni("Operation", aniTime_Operation_, _callback);
		}

		public void PlayAni_Control(DelegateDefault _callback)
		{
			PlayAni("Control", aniTime_Control_, _callback);
		}

		public void PlayAni_Tire(DelegateDefault _callback)
		{
			PlayAni("Tire", aniTime_Tire_, _callback);
		}

		private void PlayAni(string _state, float _time, DelegateDefault _callback)
		{
			if (animator_ != null)
				animator_.Play(_state);

			StartCoroutine(CorEndAni(_time, _callback));
		}

		private IEnumerator CorEndAni(float _time, DelegateDefault _callback)
		{
			yield return new WaitForSeconds(_time);

			if (_callback != null)
				_callback();
		}
		#endregion
	}
}
