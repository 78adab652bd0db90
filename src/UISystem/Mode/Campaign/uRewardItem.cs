/*
 * Renders one campaign reward slot as a coin, a material or a car piece. SetItem picks the path
 * from the item's material type. Each path switches between the material sprite and the piece
 * texture, enables or disables the button, and stores in OpenInfo_ the popup that
 * OnClick_PieceInfo opens. The special label shows the material name only when the current sub UI
 * is the limit popup.
 */
using MyData.Data;

using Revolt3.Car;

using UnityEngine;

namespace UISystem.Mode.Campaign
{
    public class uRewardItem : MonoBehaviour
    {
        [SerializeField]
        private Btn_NGUIEvent btn_;
        [SerializeField]
        private UISprite iconBox_;
        [SerializeField]
        private UISprite iconMaterial_;
        [SerializeField]
        private MyUITexture texPiece_;
        [SerializeField]
        private GameObject objSpecial_;
        [SerializeField]
        private UILabel labSpecial_;

        /// <summary>
        /// Holds the popup action for the current reward. The material and piece paths set it, and
        /// it is cleared when the piece's car is unknown. SetCoin leaves it as it was, but disables
        /// the button.
        /// </summary>
        private DelegateDefault OpenInfo_;

        /// <summary>
        /// Set Coin Reward Icon
        /// </summary>
        public void SetCoin()
        {
            SetIcon(true);
            btn_.Disable();
            objSpecial_.SetActive(false);
            iconMaterial_.spriteName = "icon-coin";
        }

        /// <summary>
        /// Set Item Reward Icon
        /// </summary>
        /// <param name="_itemTable">Reward Item</param>
        public void SetItem(RV3_ItemTable _itemTable)
        {
            if(_itemTable.MaterialType == eMaterialType.Piece) {
                SetPiece(_itemTable.CarConnect);
            }
            else {
                SetMaterial(_itemTable);
            }
        }

        private void SetMaterial(RV3_ItemTable _itemTable)
        {
            SetIcon(true);
            btn_.Enable();
            // The delegate captures this item row, so a later click opens the inventory info for
            // the item set here.
            OpenInfo_ = delegate() { UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_INVENTORY_INFO, new uPopupInventory_Info.Value(_itemTable)); };
            iconMaterial_.spriteName = _itemTable.MaterialIcon;
            iconMaterial_.MakePixelPerfect();
            iconBox_.color = Values.white_;
            // The material name tag only appears on the limit popup. Materials outside the five
            // listed types turn the tag on without changing its text.
            if (UIManager.Instance.GetCurSubUIType() == eSubUI.SU_POPUP_LIMIT_MAIN)
            {
                objSpecial_.SetActive(true);
                if(_itemTable.MaterialType == eMaterialType.Iron)
                {
                    labSpecial_.text = Revolt3.Constants.tEXTS[(int)Revolt3.Constants.STR.IRON];
                }
                else if(_itemTable.MaterialType == eMaterialType.Gum)
                {
                    labSpecial_.text = Revolt3.Constants.tEXTS[(int)Revolt3.Constants.STR.RUBBER];
                }
                else if(_itemTable.MaterialType == eMaterialType.Carbon)
                {
                    labSpecial_.text = Revolt3.Constants.tEXTS[(int)Revolt3.Constants.STR.CARBON];
                }
                else if(_itemTable.MaterialType == eMaterialType.Plastic)
                {
                    labSpecial_.text = Revolt3.Constants.tEXTS[(int)Revolt3.Constants.STR.PLASTIC];
                }
                else if(_itemTable.MaterialType == eMaterialType.Titanium)
                {
                    labSpecial_.text = Revolt3.Constants.tEXTS[(int)Revolt3.Constants.STR.TITANIUM];
                }
            }
            else
            {
                objSpecial_.SetActive(false);
            }
        }

        private void SetPiece(int _jointID)
        {
            SetIcon(false);
            btn_.Enable();
            objSpecial_.SetActive(false);

            CarTableData carTable = Revolt3.GameManager.Instance.UserData.GetCarTable(_jointID);

            // Without a car row for the joint ID, the slot shows neither the material sprite nor
            // the piece texture, and clicks do nothing.
            if (carTable == null) {
                OpenInfo_ = null;
                texPiece_.cachedGameObject.SetActive(false);
                return;
            }

            OpenInfo_ = delegate() { UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_CARGO_INFO, new uPopupCargo_Info.Value(carTable)); };
            // The box is tinted by the car body's grade before the car icon texture is loaded into
            // the piece texture.
            iconBox_.color = Values.CarGradeBgColor[carTable.BodyTable.CarGrade];
            Revolt3.BundleMgr.Ins.LoadCarIcon(texPiece_, carTable.BodyTable.CarBodyIcon, null, true);
        }

        public void OnClick_PieceInfo()
        {
            if (OpenInfo_ == null) { return; }
            OpenInfo_();
        }

        /// <summary>
        /// True shows the material sprite and hides the piece texture; false does the reverse.
        /// </summary>
        private void SetIcon(bool _isItem)
        {
            iconMaterial_.cachedGameObject.SetActive(_isItem);
            texPiece_.cachedGameObject.SetActive(!_isItem);
        }
        
    }
}
