using Revolt3;
using Revolt3.Car;
using UnityEngine;

namespace UISystem.Cargo
{
	/// <summary>
	/// One side of the car change popup: a car's name, class, body type, RC score and stats, the
	/// new car's stats compared with the current car's.
	/// </summary>
	public class uCarChangeItem : MonoBehaviour
	{
		[SerializeField] private UILabel				labName_;
		[SerializeField] private UISprite				iconClass_;
		[SerializeField] private uCarBodyType			bodyType_;
		[SerializeField] private UILabel				labScore_;
		[SerializeField] private uCarStateItem_Compare[]	items_;

		/// <summary>
		/// The car as it is.
		/// </summary>
		public void Set(CarTableData _car)
		{
			SetInfo(_car);

			UIState state = _car.MajorStatWithReinforce;
			UIState max = _car.GetMaxStat();
			for (int i = 0; i < items_.Length; ++i)
			{
				items_[i].Set(state, max);
			}
		}

		/// <summary>
		/// _new, with each stat's difference from _now.
		/// </summary>
		public void Set(CarTableData _now, CarTableData _new)
		{
			SetInfo(_new);

			UIState nowState = _now.MajorStatWithReinforce;
			UIState newState = _new.MajorStatWithReinforce;
			UIState max = _new.GetMaxStat();
			for (int i = 0; i < items_.Length; ++i)
			{
				items_[i].Set(nowState, newState, max, false);
			}
		}

		private void SetInfo(CarTableData _car)
		{
			labName_.text = GameManager.GetString(_car.BodyTable.CarBodyName);
			iconClass_.spriteName = Constants.GetCarClassIcon(_car);
			bodyType_.Init(_car.BodyTable.BodyType);
			labScore_.text = Mathf.FloorToInt(_car.MajorStatWithReinforce.TotalScore).ToString();
		}
	}
}
