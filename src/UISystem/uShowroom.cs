using System.Collections;
using Revolt3;
using Revolt3.Car;
using UnityEngine;

namespace UISystem
{
	/// <summary>
	/// Showroom screen, opened with a NewCarValue from the new-car scenario and the lobby: the car
	/// on the showroom stage with its name and class, the spin camera turned on it.
	/// </summary>
	public class uShowroom : MainUIBase
	{
		[SerializeField] private UILabel labCarName_;
		[SerializeField] private UISprite iconClass_;

		public override eMainUI GetUIType()
		{
			return eMainUI.MU_SHOWROOM;
		}

		public override IEnumerator OnOpen(UIValueBase _value)
		{
			NewCarValue value = (NewCarValue)_value;
			CarTableData carTable = GameManager.Instance.UserData.GetCarTable(value.jointID_);

			labCarName_.text = GameManager.GetString(carTable.BodyTable.CarBodyName);
			iconClass_.spriteName = Constants.GetCarClassIcon(carTable);

			LobbyManager.Instance.SetActiveLobbyObj(false);
			yield return StartCoroutine(LobbyManager.Instance.LoadShowroomCar(carTable));

			if (uShowroomCar.Instance != null)
				uShowroomCar.Instance.Set(carTable);

			LobbyManager.Instance.ShowroomUISetting();
			GameManager.Instance.ShowLoading(false);
		}

		public override IEnumerator OnClose()
		{
			if (uShowroomCar.Instance != null)
				Destroy(uShowroomCar.Instance.gameObject);

			LobbyManager.Instance.SetActiveLobbyObj(true);
			yield return null;
		}

		public override void OnBtnClose()
		{
			UIManager.Instance.OpenMainUI(eMainUI.MU_LOBBY);
		}

		public override void OnKeyEscape()
		{
			OnBtnClose();
		}
	}
}
