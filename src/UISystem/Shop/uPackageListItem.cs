/*
 * Fills one entry of a package contents list, either with an item or car piece given by ID and
 * count, or with a coin amount. The item overload hides the cost view, looks up the item table,
 * uses the car view for piece-type materials and the item view otherwise. The coin overload hides
 * both the car and item views and shows the coin reward.
 */
using MyData.Data;
using Revolt3.UI;
using Revolt3.UI.Card;
using UnityEngine;

namespace UISystem.Shop
{
    public class uPackageListItem : MonoBehaviour
    {
        [SerializeField] protected BackBG Front;

        [SerializeField] private Car CarInfo;
        [SerializeField] private Item ItemInfo;

        [SerializeField] private uReward CostInfo;

        //--------------------
        //Method
        //--------------------

        /// <summary> 아이템 세팅 </summary>
        public void Init(int _itemID, int _count)
        {
            CostInfo.Hide();

            RV3_ItemTable itemTable = DataManager.GetRV3_ItemTable(_itemID);

            // An unknown ID hides the whole entry, and neither overload makes it active again.
            if (itemTable == null)
            {
                Debug.Log("PackageListItem : " + _itemID + " is null");
                gameObject.SetActive(false);
                return;
            }

            Front.Set(eTYPE.Standard, BackBG.eSHADOW_TYPE.UI);

            // Non-piece materials use the item view; the else-if branch covers every remaining
            // piece.
            if (itemTable.MaterialType != eMaterialType.Piece)
            {
                //아이템

                CarInfo.Hide();
                ItemInfo.Set(itemTable, _count);
            }
            else if (itemTable.MaterialType == eMaterialType.Piece)
            {
                //자동차

                ItemInfo.Hide();
                CarInfo.Set(itemTable, _count);
            }
        }

        /// <summary> 코인 세팅 </summary>
        public void Init(int _coinValue)
        {
            CarInfo.Hide();
            ItemInfo.Hide();

            Front.Set(eTYPE.Standard, BackBG.eSHADOW_TYPE.UI);
            CostInfo.Set(eRewardType.Coin, _coinValue, true);
        }
    }
}
