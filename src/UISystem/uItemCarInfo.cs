/*
 * Fills a car card from a car table: kit progress text, a grade background color, a scrolling name
 * label, a class icon and a car icon loaded through the bundle manager. SetCar stores the table
 * first, and the kit step, the texture step and carName_ all read that stored table. Subclasses
 * can replace the kit and texture steps, and destroying the component clears its widget references
 * through Release.
 */
using UnityEngine;
using MyData.Data;
using Revolt3;
using Revolt3.Car;

namespace UISystem
{
	public class uItemCarInfo : MonoBehaviour
	{
		[SerializeField] protected UILabel			labKitState_ = null;
		[SerializeField] protected UIPanel			panelCarName_ = null;
		[SerializeField] protected UISprite			carGradeBg_ = null;
		[SerializeField] protected UILabel			labCarName_ = null;
		[SerializeField] protected TweenPosition	twPosCarName_ = null;
		[SerializeField] protected UISprite			iconClass_ = null;
		[SerializeField] protected GameObject		objUpdate_ = null;
		[SerializeField] protected MyUITexture		carTex_ = null;
		[SerializeField] protected MyUITexture		carTexGray_ = null;
		protected CarTableData carTable_ = null;

		/// <summary>
		/// Reads the stored table, so it throws until SetCar has run.
		/// </summary>
		public string carName_ { get { return GameManager.GetString(carTable_.BodyTable.CarBodyName); } }



#region MonoBehaviour

#endregion

		public void SetCar(RV3_ItemTable _itemTable)
		{
			// Looks up the user's car table linked by the item's CarConnect field and hands it to
			// the table overload.
			var l_carTable = GameManager.Instance.UserData.GetCarTable(_itemTable.CarConnect);
			SetCar(l_carTable);
		}

		public void SetCar(CarTableData _carTable)
		{
			// Puts the name panel one depth above the nearest parent panel so the clipped name
			// draws over the card.
			var l_depth = NGUITools.FindInParents<UIPanel>(gameObject).depth;
			panelCarName_.depth = l_depth + 1;

			carTable_ = _carTable;

			SetKit();
			carGradeBg_.color = Values.CarGradeBgColor[_carTable.BodyTable.CarGrade];
			var l_carName = GameManager.GetString(carTable_.BodyTable.CarBodyName);
			labCarName_.text = l_carName;
			// Resizes the label to its text so its width can set the tween range below.
			labCarName_.MakePixelPerfect();
			// The name scrolls from the right edge of the clip region until the whole label has
			// passed its left edge; e.g. a 205-wide clip and a 300-wide label give from x = 102.5
			// and to x = -402.5. Because the clip width is read here, SetUpdate has to run before
			// SetCar for the range to match the current clip.
			twPosCarName_.from.x = panelCarName_.baseClipRegion.z * 0.5f;
			twPosCarName_.to.x = (panelCarName_.baseClipRegion.z * 0.5f + labCarName_.width) * -1.0f;
			twPosCarName_.ResetToBeginning();
			// Starts the tween 30 percent along its path instead of at the far right.
			twPosCarName_.tweenFactor = 0.3f;
			twPosCarName_.PlayForward();
			iconClass_.spriteName = Constants.GetCarClassIcon(carTable_);

			SetCarTexture();
		}

		protected virtual void SetCarTexture()
		{
			// Both icons stay hidden until the load callback fires, and then the gray copy takes
			// the same loaded texture.
			carTexGray_.cachedGameObject.SetActive(false);
			carTex_.cachedGameObject.SetActive(false);
			BundleMgr.Ins.LoadCarIcon(
				carTex_,
				carTable_.BodyTable.CarBodyIcon,
				() => {
					carTexGray_.mainTexture = carTex_.mainTexture;
					carTexGray_.cachedGameObject.SetActive(true);
					carTex_.cachedGameObject.SetActive(true);
				},
				false
			);
		}

		protected virtual void SetKit()
		{
			var l_haveCnt = GameManager.Instance.UserData.GetInvenCount(carTable_.BodyTable.CarKitID);
			bool l_bMax;
			var l_needKitCount = GameManager.Instance.UserData.GetNextPieceCount(carTable_, out l_bMax);
			// At the maximum the label shows the max string; otherwise it shows the owned kit
			// count against the count needed next.
			if (l_bMax) {
				labKitState_.text = Constants.STR.Max;
			}
			else {
				labKitState_.text = string.Format(Constants.STR.CompareValue, l_haveCnt, l_needKitCount);
			}

			// A fillAmount of 1 draws the colored icon in full for an owned car, and 0 draws none
			// of it.
			if (GameManager.Instance.UserData.CheckHaveCar(carTable_.CarJointID)) {
				carTex_.fillAmount = 1.0f;
			}
			else {
				carTex_.fillAmount = 0.0f;
			}
		}

		public void SetUpdate(bool _update)
		{
			// With the update marker shown, the clip region moves 17 left and narrows from 205 to
			// 165 wide.
			if (_update) {
				objUpdate_.SetActive(true);

				var l_clip = new Vector4(-17.0f, 0.0f, 165.0f, 32.0f);
				panelCarName_.baseClipRegion = l_clip;
			}
			else {
				objUpdate_.SetActive(false);

				var l_clip = new Vector4(0.0f, 0.0f, 205.0f, 32.0f);
				panelCarName_.baseClipRegion = l_clip;
			}
		}

		/// <summary>
		/// Clears the serialized widget references; OnDestroy calls it.
		/// </summary>
		public virtual void Release()
		{
			labKitState_ = null;
			panelCarName_ = null;
			labCarName_ = null;
			twPosCarName_ = null;
			iconClass_ = null;
			objUpdate_ = null;
			carTex_ = null;
			carTexGray_ = null;
		}

		void OnDestroy()
		{
			Release();
		}
	}
}
