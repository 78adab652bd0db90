/*
 * Holds two small reward display classes. uItemCarInfo_Shop adds a kit count label to the car info
 * view. uMonthlyItem shows one reward icon with an "X n" count. The count comes from an item ID,
 * from a daily challenge row, or from a reward type with an amount.
 */
using Revolt3;
using UnityEngine;

namespace UISystem
{
    public class uItemCarInfo_Shop : uItemCarInfo
    {
        // ..Kit Count
        [SerializeField] private UILabel labKitCount_;

        // ..아이템 갯수 UI 갱신
        public void SetItemCount(int _count)
        {
            // Pads to two digits, e.g. 7 becomes "07".
            labKitCount_.text = _count.ToString("00");
        }


        public override void Release()
        {
            base.Release();
            // Drops the label reference after the base release has run.
            this.labKitCount_ = null;
        }
    }
}

namespace UISystem.Shop
{
    public class uMonthlyItem : MonoBehaviour
    {
        // Components
        // .. Item Icon
        [SerializeField] private UISprite iconItem_;

        // .. Item Count
        [SerializeField] private UILabel labCount_;

        // Methods
        /// <summary> 액션 세팅 </summary>
        public void Set(MyData.Data.RV3_DailyChallangeTable _table)
        {
            // The row's RewardType1 is passed on as an item ID to the item overload.
            Set(_table.RewardType1, _table.RewardCount1);
        }

        /// <summary> 액션 세팅 </summary>
        public void Set(int _itemID, int _itemCount)
        {
            MyData.Data.RV3_ItemTable itemTB = MyData.Data.DataManager.GetRV3_ItemTable(_itemID);
            // An unknown ID leaves the previous icon and count unchanged.
            if (itemTB == null)
            {
                Debug.Log("uMonthlyItem : " + _itemID + " is null");
                return;
            }

            if (itemTB.MaterialType != MyData.Data.eMaterialType.Piece)
            {
                iconItem_.spriteName = itemTB.MaterialIcon;
            }
            else
            {
                // Car pieces share one generic icon instead of their own material icon.
                iconItem_.spriteName = "icon_piece";
            }
            labCount_.text = "X " + _itemCount;
        }

        // .. 보상 정보 Set
        public void Set(MyData.Data.eRewardType _type, int _count)
        {
            // A zero count hides the slot and never re-shows it, so callers such as
            // uPackageItem.Set must re-enable slots themselves.
            if (_count == 0)
            {
                gameObject.SetActive(false);
                return;
            }

            labCount_.text = "X " + _count;
            iconItem_.spriteName = Constants.GetRewardIconName(_type);
        }
    }
}
