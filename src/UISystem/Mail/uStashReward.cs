/*
 * Shows one reward in a mail stash entry by turning on the single widget that matches the reward
 * type and writing the amount into it. Item rewards are looked up in the item table to choose
 * between the piece widget and the material widget, whose icon is resized from the item's sprite.
 * An unhandled type hides the whole entry.
 */
using MyData.Data;

using UnityEngine;

namespace UISystem.Mail
{
    public class uStashReward : MonoBehaviour
    {
        [SerializeField]
        private uWidgetWithLabel wwlCoin_;
        [SerializeField]
        private uWidgetWithLabel wwlGem_;
        [SerializeField]
        private uWidgetWithLabel wwlBp_;
        [SerializeField]
        private uWidgetWithLabel wwlMaterial_;
        [SerializeField]
        private UISprite iconMaterial_;
        [SerializeField]
        private uWidgetWithLabel wwlPiece_;
        [SerializeField]
        private uWidgetWithLabel wwlLp_;
        [SerializeField]
        private uWidgetWithLabel wwlXp_;

        /// <summary>
        /// Only activates a widget and never deactivates the others, so one call on a fresh entry
        /// shows one reward. Amounts use the "#,#" format, so 12345 becomes "12,345" and 0 becomes
        /// an empty string.
        /// </summary>
        public void Set(eRewardType _type, int _value, int _itemIndex = 0)
        {
            if (_type == eRewardType.Coin) {
                wwlCoin_.gameObject.SetActive(true);
                wwlCoin_.text_ = _value.ToString("#,#");
            }
            else if (_type == eRewardType.Gem) {
                wwlGem_.gameObject.SetActive(true);
                wwlGem_.text_ = _value.ToString("#,#");
            }
            else if (_type == eRewardType.BP) {
                wwlBp_.gameObject.SetActive(true);
                wwlBp_.text_ = _value.ToString("#,#");

            }
            else if (_type == eRewardType.LP) {
                wwlLp_.gameObject.SetActive(true);
                wwlLp_.text_ = _value.ToString("#,#");
            }
            else if (_type == eRewardType.XP) {
                wwlXp_.gameObject.SetActive(true);
                wwlXp_.text_ = _value.ToString("#,#");
            }
            else if (_type == eRewardType.Item) {
                var itemTable = MyData.Data.DataManager.GetRV3_ItemTable(_itemIndex);
                // With no table row for the index, the piece widget shows "ERROR" and its inner
                // widget object is hidden.
                if(itemTable == null) {
                    wwlPiece_.gameObject.SetActive(true);
                    wwlPiece_.text_ = "ERROR";
                    wwlPiece_.widget_.cachedGameObject.SetActive(false);

                    return;
                }
                if (itemTable.MaterialType == eMaterialType.Piece) {
                    wwlPiece_.gameObject.SetActive(true);
                    wwlPiece_.text_ = _value.ToString("#,#");
                }
                else {
                    iconMaterial_.spriteName = itemTable.MaterialIcon;
                    iconMaterial_.MakePixelPerfect();
                    // Scales the pixel-perfect size to 35%, so a 100x80 sprite ends up 35x28 after
                    // the int casts.
                    iconMaterial_.width = (int)(iconMaterial_.width * 0.35f);
                    iconMaterial_.height = (int)(iconMaterial_.height * 0.35f);
                    wwlMaterial_.gameObject.SetActive(true);
                    wwlMaterial_.text_ = _value.ToString("#,#");
                }
            }
            else {
                // Any type not matched above hides this whole entry.
                this.gameObject.SetActive(false);
            }
        }


    }
}
