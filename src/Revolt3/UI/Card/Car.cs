using UnityEngine;
using MyData.Data;
using Revolt3.Car;

namespace Revolt3.UI.Card
{
	/// <summary>
	/// The car face of a reward card: the car a piece item belongs to (its icon, name and grade
	/// colour) and how many pieces, with a mark when the card is the one picked.
	/// </summary>
	public class Car : MonoBehaviour
	{
		[SerializeField] private MyUITexture	texCar_;
		[SerializeField] private UISprite		bgGrade_;
		[SerializeField] private UILabel		labName_;
		[SerializeField] private UILabel		labCount_;
		[SerializeField] private GameObject		objSelect_;

		/// <summary>
		/// False, with the face hidden, when the item or its car is unknown.
		/// </summary>
		public bool Set(int _itemID, int _count, bool _select)
		{
			objSelect_.SetActive(_select);

			RV3_ItemTable table = DataManager.GetRV3_ItemTable(_itemID);
			if (table == null)
			{
				Hide();
				return false;
			}
			return Set(table, _count);
		}

		public bool Set(RV3_ItemTable _table, int _count)
		{
			CarTableData car = GameManager.Instance.UserData.GetCarTable(_table.CarConnect);
			if (car == null)
			{
				Hide();
				return false;
			}

			gameObject.SetActive(true);
			labName_.text = GameManager.GetString(car.BodyTable.CarBodyName);
			labCount_.text = Values.MakeString("x", _count.ToString());
			bgGrade_.color = Values.CarGradeBgColor[car.BodyTable.CarGrade];
			BundleMgr.Ins.LoadCarIcon(texCar_, car.BodyTable.CarBodyIcon, null, true);
			return true;
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}
	}
}
