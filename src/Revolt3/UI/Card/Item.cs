using UnityEngine;
using MyData.Data;

namespace Revolt3.UI.Card
{
	/// <summary>
	/// The item face of a reward card: the material's icon and name, and how many.
	/// </summary>
	public class Item : MonoBehaviour
	{
		[SerializeField] private UISprite	iconItem_;
		[SerializeField] private UILabel	labName_;
		[SerializeField] private UILabel	labCount_;

		public void Set(RV3_ItemTable _table, int _count)
		{
			gameObject.SetActive(true);
			iconItem_.spriteName = _table.MaterialIcon;
			labName_.text = GameManager.GetString(_table.MaterialName);
			labCount_.text = Values.MakeString("x", _count.ToString());
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}
	}
}
