/*
 * Shows one car as an icon and a localized name, or hides the whole row when given -1.
 */
using UnityEngine;

namespace Revolt3.UI.Limit
{
	public class GroupCarItem : MonoBehaviour 
	{
		[SerializeField]
		MyUITexture Tex_Icon;
		[SerializeField]
		UILabel Label_CarName;
		
		
		
		public void Set(int _jointIndex)
		{
			// -1 means the slot has no car, so the row is hidden and no lookup is made.
			if(_jointIndex == -1)
			{
				this.gameObject.SetActive(false);
			}
			else
			{
				this.gameObject.SetActive(true);
				// Any other index is looked up in the user's car table, and both the icon and the
				// name string key come from its body table.
				Car.CarTableData carTableData = GameManager.Instance.UserData.GetCarTable(_jointIndex);
				BundleMgr.Ins.LoadCarIcon(Tex_Icon, carTableData.BodyTable.CarBodyIcon, null, false);
				Label_CarName.text = GameManager.GetString(carTableData.BodyTable.CarBodyName);
			}
		}
	}
}
