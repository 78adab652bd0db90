/*
 * Fills one slot of a random shop whose goods are bought with BP, gems or coins. The owner calls
 * Init with the slot index and click callback, then Set with a ShopRandomItem. Set chooses the car
 * view for piece-type items and the item view for everything else, sets the price icon and colour
 * by cost type, and shows either a sold overlay or the timer. OnClick_Item reports only the stored
 * index back to the owner. itemName_ reads from whichever view Set made visible.
 */
using UnityEngine;

namespace UISystem.Shop
{
    public class uBpShopItem : MonoBehaviour
    {
        // Components
        // ..Object
        [SerializeField] private GameObject objCar_;
        [SerializeField] private GameObject objItem_;

        // ..Info
        [SerializeField] private uItemCarInfo_Shop carInfo_;

        // ..Star
        [SerializeField] private uClassStar star_;

        // .. Item
        [SerializeField] private UILabel labItemName_;
        [SerializeField] private UISprite iconItem_;
        [SerializeField] private UILabel labItemCount_;

        // ..Price
        [SerializeField] private UISprite iconPrice_;
        [SerializeField] private uWidgetWithLabel wwlPrice_;

        // ..SoldOut
        [SerializeField] private UIPanel panelSold_;
        [SerializeField] private UILabel labSold_;

        // ..Timer
        [SerializeField] private Transform traTimer_;
        [SerializeField] private uTimer timer_;

        /// <summary>
        /// Slot position handed back to onClick_ so the owner knows which item was pressed.
        /// </summary>
        private int index_;
        private DelegateInt onClick_;
        private MyData.Data.RV3_ItemTable itemTable_;

        /// <summary>
        /// Reads the name from the visible view, so it is meaningful only after Set has run.
        /// </summary>
        public string itemName_ { get { if (objItem_.activeSelf == true) { return labItemName_.text; } return carInfo_.carName_; } }
        /// <summary>
        /// itemTable_ is assigned in Set, so this must not be read before Set.
        /// </summary>
        public MyData.Data.eMaterialType itemType { get { return itemTable_.MaterialType; } }

        // 선택
        public void OnClick_Item()
        {
            // Init must have been called first, since onClick_ is invoked with no null check.
            onClick_.Invoke(index_);
        }

        // 초기화
        public void Init(int _index, DelegateInt _onClick)
        {
            index_ = _index;
            onClick_ = _onClick;
        }

        // 정보 세팅
        public void Set(Revolt3.User.Data.ShopRandomItem _item)
        {
            // The sold panel sits two depth levels above the nearest parent panel, so the overlay
            // draws over the slot's contents.
            int depth = NGUITools.FindInParents<UIPanel>(gameObject).depth;
            panelSold_.depth = depth + 2;

            itemTable_ = MyData.Data.DataManager.GetRV3_ItemTable(_item.itemId_);

            // ..icon_Item
            if (itemTable_.MaterialType == MyData.Data.eMaterialType.Piece)
            {
                objItem_.SetActive(false);
                objCar_.SetActive(true);

                carInfo_.SetCar(itemTable_);
                carInfo_.SetItemCount(_item.count_);
            }
            else
            {
                SetItem(_item, itemTable_);
            }

            // ..price
            SetPriceIcon(_item.priceType_);
            // Formats with digit grouping, e.g. 12500 becomes "12,500" under a comma-grouping
            // culture.
            wwlPrice_.text_ = _item.price_.ToString("#,0");

            // ..sold_out
            if (_item.sold_ == true)
            {
                panelSold_.cachedGameObject.SetActive(true);
                labSold_.text = Revolt3.Constants.STR.Sold;

                // A sold item hides its timer; an unsold one shows it again, so the timer follows
                // the latest Set.
                traTimer_.gameObject.SetActive(false);
            }
            else
            {
                panelSold_.cachedGameObject.SetActive(false);
                traTimer_.gameObject.SetActive(true);
            }
        }

        // Item 정보
        private void SetItem(Revolt3.User.Data.ShopRandomItem _item, MyData.Data.RV3_ItemTable _itemTable)
        {
            objItem_.SetActive(true);
            objCar_.SetActive(false);

            labItemName_.text = Revolt3.GameManager.GetString(_itemTable.MaterialName);

            // ..icon_Item
            iconItem_.spriteName = _itemTable.MaterialIcon;
            iconItem_.MakePixelPerfect();

            star_.Set(_itemTable.MaterialGrade);

            // Pads to two digits, e.g. 5 becomes "05", while 123 stays "123".
            labItemCount_.text = _item.count_.ToString("00");
        }

        // Set Price Icon
        private void SetPriceIcon(MyData.Data.eCostType _type)
        {
            // Any cost type other than BP or Gem falls through to the coin icon and colour.
            if (_type == MyData.Data.eCostType.BP)
            {
                iconPrice_.spriteName = "icon_battle-points";
                wwlPrice_.labLabel_.color = Values.assetBpColor_;
            }
            else if (_type == MyData.Data.eCostType.Gem)
            {
                iconPrice_.spriteName = "icon_Dia";
                wwlPrice_.labLabel_.color = Values.assetGemColor_;
            }
            else
            {
                iconPrice_.spriteName = "icon_coins";
                wwlPrice_.labLabel_.color = Values.assetCoinColor_;
            }
            // Resizes the sprite to its native size after the sprite name changed.
            iconPrice_.MakePixelPerfect();
        }

        public void Release()
        {

        }

        // 파괴
        void OnDestroy()
        {
            Release();
        }
    }
}
