/*
 * Drives one entry of a shop list: a card showing either a coin pack or a gem pack, its price,
 * optional sale and best/new badges, and a selection highlight. The owning list calls Init first
 * with the slot index and a click callback, then one of SetCoinCard or SetCrystalCard, one
 * SetPrice overload and the badge setters. SetBestItem positions its badge from the sale type and
 * label widths left by SetSale, so it lines up only when called after SetSale. GetValue returns
 * the amount stored by the last card setter, which the list uses to choose a pack.
 */
using Revolt3;
using static Revolt3.Constants;
using UnityEngine;

namespace UISystem.Shop
{
    public class uShopItem : MonoBehaviour
    {
        [SerializeField]
        private UISprite bg_;

        [SerializeField]
        private UISprite cardCrystal_ = null;

        [SerializeField]
        private UISprite cardCoin_ = null;

        [SerializeField]
        private UISprite cardIcon_ = null;

        [SerializeField]
        private UILabel labVipExp_ = null;

        [SerializeField]
        private uWidgetWithLabel wwlCoinValue_ = null;

        [SerializeField]
        private uWidgetWithLabel wwlGemValue_ = null;

        [SerializeField]
        private UILabel labPriceCash_ = null;

        [SerializeField]
        private uWidgetWithLabel wwlPriceCrystal_ = null;

        [SerializeField]
        private GameObject objEvent_ = null;

        [SerializeField]
        private UILabel labSaleValue_ = null;

        [SerializeField]
        private UILabel labMoreValue_ = null;

        [SerializeField]
        private GameObject objTotalSale_ = null;

        [SerializeField]
        private UILabel labTSaleValue_ = null;

        [SerializeField]
        private UILabel labTMoreValue_ = null;

        [SerializeField]
        private Transform moreValue_ = null;

        [SerializeField]
        private GameObject objBest_ = null;

        [SerializeField]
        private GameObject objNew_ = null;

        /// <summary>
        /// Set only by the single-sale SetSale overload; SetBestItem branches on it to pick which
        /// label the best badge follows, and the two-value overload leaves it unchanged.
        /// </summary>
        private MyData.Data.eSaleType saleType_;

        /// <summary>
        /// Stored by Init and called directly from OnClick_Item, so Init has to run before the item
        /// can be clicked.
        /// </summary>
        private DelegateInt onClick_;

        /// <summary>
        /// Slot index from Init; it is passed back through the click callback and, in
        /// SetCrystalCard, used to look up the gem list entry for the VIP points.
        /// </summary>
        private int index_;

        /// <summary>
        /// Coin or gem amount from the last SetCoinCard or SetCrystalCard call; it stays zero until
        /// one of them runs.
        /// </summary>
        private int value_;

        private void Awake()
        {
            // The event group starts hidden; SetSale and SetBestItem turn it on when there is
            // something to show.
            this.objEvent_.SetActive(false);
        }

        public void OnClick_Item()
        {
            this.onClick_(this.index_);
        }

        public void Init(int _index, DelegateInt _onClick)
        {
            this.index_ = _index;
            this.onClick_ = _onClick;
        }

        public void SetCoinCard(int _value, MyData.Data.eGoodsIcon _icon, MyData.Data.eGoodsSubIcon _subIcon)
        {
            this.cardCoin_.cachedGameObject.SetActive(true);
            this.cardCrystal_.cachedGameObject.SetActive(false);
            // Sprite names come from the lowercased enum names behind fixed prefixes, so each enum
            // value needs a matching sprite carrying that prefix.
            this.cardCoin_.spriteName = Values.MakeString(new string[]
            {
                "card_",
                _icon.ToString().ToLower()
            });
            this.cardCoin_.MakePixelPerfect();
            this.cardIcon_.spriteName = Values.MakeString(new string[]
            {
                "coin_",
                _subIcon.ToString().ToLower()
            });
            this.cardIcon_.MakePixelPerfect();
            this.value_ = _value;
            // The format adds a leading space and groups thousands with no decimals, so 12500
            // shows as 12,500 in a comma-grouping culture.
            this.wwlCoinValue_.text_ = string.Format(" {0:#,0}", _value);
        }

        public void SetCrystalCard(int _value, MyData.Data.eGoodsSubIcon _icon)
        {
            this.cardCoin_.cachedGameObject.SetActive(false);
            this.cardCrystal_.cachedGameObject.SetActive(true);
            // Unlike the coin card, the gem icon uses the bare lowercased enum name with no
            // prefix.
            this.cardIcon_.spriteName = _icon.ToString().ToLower();
            this.cardIcon_.MakePixelPerfect();
            // The VIP points come from the goods table row of the gem list entry at index_, so
            // Init must have set an index that lies within shopGemList_.
            MyData.Data.RV3_ShopGoodsTable goodsTable = MyData.Data.DataManager.GetRV3_ShopGoodsTable(GameManager.Instance.UserData.shopGemList_[this.index_].id_);
            this.labVipExp_.text = string.Format(Revolt3.Constants.STR.GetVipExp, goodsTable.VIPPoint);
            this.value_ = _value;
            this.wwlGemValue_.text_ = string.Format(" {0:#,0}", _value);
        }

        public void SetSale(MyData.Data.eSaleType _type, float _value)
        {
            this.saleType_ = _type;
            // None only records the type and leaves the event group as Awake left it.
            if (_type == MyData.Data.eSaleType.None)
            {
                return;
            }
            this.objEvent_.SetActive(true);
            // Single-sale mode hides the combined panel and switches on one label: the discount
            // label for Discount, and the bonus label for any other type.
            this.objTotalSale_.SetActive(false);
            if (_type == MyData.Data.eSaleType.Discount)
            {
                this.labSaleValue_.cachedGameObject.SetActive(true);
                this.labSaleValue_.text = string.Format(Revolt3.Constants.STR.SaleMsg_Discount, _value);
            }
            else
            {
                this.labMoreValue_.cachedGameObject.SetActive(true);
                this.labMoreValue_.text = string.Format(Revolt3.Constants.STR.SaleMsg_More, _value);
            }
        }

        /// <summary>
        /// Shows discount and bonus together in the total panel; because saleType_ is not touched,
        /// a later SetBestItem takes its None branch and aligns against this panel.
        /// </summary>
        public void SetSale(float _saleValue, float _moreValue)
        {
            this.objEvent_.SetActive(true);
            this.objTotalSale_.SetActive(true);
            this.labTSaleValue_.text = string.Format(Revolt3.Constants.STR.SaleMsg_Discount, _saleValue);
            this.labTMoreValue_.text = string.Format(Revolt3.Constants.STR.SaleMsg_More, _moreValue);
            // The labels are resized to their text before their widths are read below.
            this.labTSaleValue_.MakePixelPerfect();
            this.labTMoreValue_.MakePixelPerfect();
            Vector3 localPosition = this.moreValue_.localPosition;
            // The bonus group starts 10 units past the discount label: a label at x 20 with width
            // 80 puts it at 20 + 80 + 10 = 110.
            localPosition.x = this.labTSaleValue_.cachedTransform.localPosition.x + this.labTSaleValue_.width + 10f;
            this.moreValue_.localPosition = localPosition;
        }

        public void SetSelect(bool _select)
        {
            if (_select)
            {
                this.bg_.spriteName = "carbox_gray";
            }
            else
            {
                this.bg_.spriteName = "background_box_yellow";
            }
        }

        public void SetBestItem(bool _best)
        {
            if (!_best)
            {
                return;
            }
            this.objEvent_.SetActive(true);
            this.objBest_.SetActive(true);
            // With no single sale, the badge moves only when the combined panel is active;
            // otherwise it keeps its prefab position.
            if (this.saleType_ == MyData.Data.eSaleType.None)
            {
                if (this.objTotalSale_.activeSelf)
                {
                    Vector3 localPosition = this.labTMoreValue_.cachedTransform.localPosition;
                    // The bonus label's x is taken relative to moreValue_, so the parent's x, the
                    // label width and a 10-unit gap are added: label x 5, parent x 110 and width
                    // 60 give 185.
                    localPosition.x += this.moreValue_.localPosition.x + this.labTMoreValue_.width + 10f;
                    this.objBest_.transform.localPosition = localPosition;
                }
                return;
            }
            if (this.saleType_ == MyData.Data.eSaleType.Discount)
            {
                Vector3 localPosition = this.labSaleValue_.cachedTransform.localPosition;
                localPosition.x += this.labSaleValue_.width + 10f;
                this.objBest_.transform.localPosition = localPosition;
            }
            else
            {
                Vector3 localPosition = this.labMoreValue_.cachedTransform.localPosition;
                localPosition.x += this.labMoreValue_.width + 10f;
                this.objBest_.transform.localPosition = localPosition;
            }
        }

        public void SetNewItem(bool _new)
        {
            this.objNew_.SetActive(_new);
        }

        public void SetPrice(float _value)
        {
            // A numeric price is shown in the crystal widget with two leading spaces, and the cash
            // label is hidden.
            this.labPriceCash_.cachedGameObject.SetActive(false);
            this.wwlPriceCrystal_.SetActive(true);
            this.wwlPriceCrystal_.text_ = string.Format("  {0:#,0}", _value);
        }

        /// <summary>
        /// A string price is shown as given in the cash label, and the crystal widget is hidden.
        /// </summary>
        public void SetPrice(string _value)
        {
            this.labPriceCash_.cachedGameObject.SetActive(true);
            this.wwlPriceCrystal_.SetActive(false);
            this.labPriceCash_.text = _value;
        }

        public int GetValue()
        {
            return this.value_;
        }

        public Transform GetTransform()
        {
            return base.transform;
        }

        public void Release()
        {
            // Clears every serialized widget reference, after which no setter can be used;
            // OnDestroy calls this.
            this.bg_ = null;
            this.cardCrystal_ = null;
            this.cardCoin_ = null;
            this.cardIcon_ = null;
            this.wwlCoinValue_ = null;
            this.wwlGemValue_ = null;
            this.labPriceCash_ = null;
            this.wwlPriceCrystal_ = null;
            this.objEvent_ = null;
            this.labSaleValue_ = null;
            this.labMoreValue_ = null;
            this.objTotalSale_ = null;
            this.labTSaleValue_ = null;
            this.labTMoreValue_ = null;
            this.moreValue_ = null;
            this.objBest_ = null;
            this.objNew_ = null;
        }

        private void OnDestroy()
        {
            this.Release();
        }
    }
}
