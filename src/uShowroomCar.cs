using UnityEngine;
using Revolt3;
using Revolt3.Car;

/// <summary>
/// The showroom stage (the UI3DShowroomCar prefab): the car shown on its stand and the point the
/// spin camera turns around.
/// </summary>
public class uShowroomCar : MonoBehaviour
{
	[SerializeField] private Transform camPos_;
	[SerializeField] private Transform carPos_;

	private GameObject car_;

	public static uShowroomCar Instance { get; private set; }

	public Transform CamPos { get { return camPos_; } }

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		if (Instance == this)
			Instance = null;

		ResourceManager.Instance.ReleaseCarBody(car_);
	}

	/// <summary>
	/// Puts the body of _table (its decal group's prefab) on the stand, replacing the one shown.
	/// </summary>
	public void Set(CarTableData _table)
	{
		ResourceManager.Instance.ReleaseCarBody(car_);

		car_ = ResourceManager.Instance.GetCarBody(_table.DecalGroupTable.Prefab);
		if (car_ == null)
			return;

		car_.transform.parent = carPos_;
		car_.transform.localPosition = Values.vector3Zero_;
		car_.transform.localRotation = Values.rotateZero_;
	}
}
