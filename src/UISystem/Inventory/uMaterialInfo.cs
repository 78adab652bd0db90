/*
 * Fills the material info panel from an item table with its icon, type name and grade stars, and
 * the player's owned count. The second Set overload shows owned against required instead and marks
 * a shortfall in red.
 */
using UnityEngine;
using Revolt3;
using MyData.Data;

namespace UISystem.Inventory
{
	public class uMaterialInfo : MonoBehaviour
	{
        [SerializeField]
        UISprite iconMaterial_;
        [SerializeField]
        UILabel labTitle_MaterialType_;
        [SerializeField]
        UILabel labValue_MaterialType_;
        [SerializeField]
        UILabel labTitle_AvailableCount_;
        [SerializeField]
        UILabel labValue_AvailableCount_;

        [SerializeField]
        uClassStar star_;

        public void Set(RV3_ItemTable _itemTable)
		{
            SetItemInfo(_itemTable);
            
            int invenCount = GameManager.Instance.UserData.GetInvenCount(_itemTable.ID);
            labValue_AvailableCount_.text = invenCount.ToString("#,0");
        }

        /// <summary>
        /// Formats the count as owned against required using CompareValue. For example, holding 3
        /// when 5 are needed turns the text red; holding 5 when 5 are needed keeps it white.
        /// </summary>
        public void Set(RV3_ItemTable _itemTable, int _upgradeCount)
        {
            SetItemInfo(_itemTable);

            int invenCount = GameManager.Instance.UserData.GetInvenCount(_itemTable.ID);
            labValue_AvailableCount_.text = string.Format(Revolt3.Constants.STR.CompareValue, invenCount.ToString("#,0"), _upgradeCount.ToString("#,0"));

            // The colour is set on both branches, so an earlier red does not carry over when the
            // panel is reused.
            if (_upgradeCount > invenCount)
            {
                labValue_AvailableCount_.color = Color.red;
            }
            else
            {
                labValue_AvailableCount_.color = Color.white;
            }
        }

        /// <summary>
        /// Shared by both Set overloads. A material type other than the five listed leaves the type
        /// label with its previous text.
        /// </summary>
        void SetItemInfo(RV3_ItemTable _itemTable)
        {
            iconMaterial_.spriteName = _itemTable.MaterialIcon;
            iconMaterial_.MakePixelPerfect();

            if (_itemTable.MaterialType == eMaterialType.Iron)
            {
                labValue_MaterialType_.text = Revolt3.Constants.STR.IRON;
            }
            else if (_itemTable.MaterialType == eMaterialType.Gum)
            {
                labValue_MaterialType_.text = Revolt3.Constants.STR.RUBBER;
            }
            else if (_itemTable.MaterialType == eMaterialType.Carbon)
            {
                labValue_MaterialType_.text = Revolt3.Constants.STR.CARBON;
            }
            else if (_itemTable.MaterialType == eMaterialType.Plastic)
            {
                labValue_MaterialType_.text = Revolt3.Constants.STR.PLASTIC;
            }
            else if (_itemTable.MaterialType == eMaterialType.Titanium)
            {
                labValue_MaterialType_.text = Revolt3.Constants.STR.TITANIUM;
            }
            
            star_.Set(_itemTable.MaterialGrade);
        }
	}
}
