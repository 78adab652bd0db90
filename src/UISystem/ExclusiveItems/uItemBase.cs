using UnityEngine;
using MyData.Data;

namespace UISystem.ExclusiveItems
{
	public class uItemBase : MonoBehaviour
	{
        [SerializeField]
        protected Btn_NGUIEvent BtnBuy1_;
        [SerializeField]
        protected uWidgetWithLabel wwlPrice1_;
        [SerializeField]
        protected UISprite iconAsset1_;

        [SerializeField]
        protected uWidgetWithLabel wwlPriceBundle_;
        [SerializeField]
        protected UISprite iconAssetBundle_;

        [SerializeField]
        protected UILabel labBtnTitle_1_;
        [SerializeField]
        protected UILabel labBtnTitle_Bundle_;

        [SerializeField]
        protected UILabel labSaleValue_;

        protected RV3_DrawingTable myTable_;

        protected eDrawingType myType_;

        protected int basicPrice_;
        protected int bundlePrice_;
        protected bool freeGacha_;
        protected bool isBundle;

        public virtual void Set()
        {
            myTable_ = Revolt3.Constants.GetMyGachaTable(myType_);

            basicPrice_ = myTable_.BaiscDrawingPrice;
            bundlePrice_ = myTable_.BundleDrawingPrice;

            labSaleValue_.cachedGameObject.SetActive(false);

            labBtnTitle_1_.text = string.Format(Revolt3.Constants.STR.BuyCount, 1);
            labBtnTitle_Bundle_.text = string.Format(Revolt3.Constants.STR.BuyCount, myTable_.BundleDrawingCount);

            SetPrice(wwlPriceBundle_, iconAssetBundle_, myTable_.BundleDrawingPriceType, bundlePrice_);
        }

        protected void SetPrice(uWidgetWithLabel _label, UISprite _icon, eCostType _costType, int _value)
        {
            if (_costType == eCostType.Coin)
            {
                _icon.spriteName = "icon_coins";
                _icon.MakePixelPerfect();
                _label.labLabel_.color = Values.assetCoinColor_;
            }
            else if (_costType == eCostType.Gem)
            {
                _icon.spriteName = "icon_Dia";
                _icon.MakePixelPerfect();
                _label.labLabel_.color = Values.assetGemColor_;
            }

            _label.text_ = _value.ToString("#,0");
        }

        public void OnClick_Buy1()
        {
            isBundle = false;

            if (myTable_.BasicDrawingPriceType == eCostType.Coin && basicPrice_ > Revolt3.GameManager.Instance.UserData.Coin && !freeGacha_)
            {
                UIManager.OpenErrorPopup(Revolt3.NetworkManager.HttpResult.ERR_NOT_ENOUGH_GOLD);
                return;
            }

            if (myTable_.BasicDrawingPriceType == eCostType.Gem && basicPrice_ > Revolt3.GameManager.Instance.UserData.Gem && !freeGacha_)
            {
                UIManager.OpenErrorPopup(Revolt3.NetworkManager.HttpResult.ERR_NOT_ENOUGH_GEM);
                return;
            }

            Revolt3.NetworkManager.Instance.GetExclusiveItem(myTable_, freeGacha_, isBundle, OpenResult);
        }

        public void OnClick_Buy10()
        {
            isBundle = true;

            if (myTable_.BundleDrawingPriceType == eCostType.Coin && bundlePrice_ > Revolt3.GameManager.Instance.UserData.Coin)
            {
                UIManager.OpenErrorPopup(Revolt3.NetworkManager.HttpResult.ERR_NOT_ENOUGH_GOLD);
                return;
            }

            if (myTable_.BundleDrawingPriceType == eCostType.Gem && bundlePrice_ > Revolt3.GameManager.Instance.UserData.Gem)
            {
                UIManager.OpenErrorPopup(Revolt3.NetworkManager.HttpResult.ERR_NOT_ENOUGH_GEM);
                return;
            }

            Revolt3.NetworkManager.Instance.GetExclusiveItem(myTable_, false, isBundle, OpenResult);
        }

        void OpenResult(string _jsonString)
        {
#if _LIVE
            string actionParam = string.Empty;

            switch (myType_)
            {
                case eDrawingType.Normal:
                    actionParam = Revolt3.Constants.Ananlytics.Action_Standard;
                    break;
                case eDrawingType.Premium:
                    actionParam = Revolt3.Constants.Ananlytics.Action_Premium;
                    break;
                case eDrawingType.VIP:
                    actionParam = Revolt3.Constants.Ananlytics.Action_Vip;
                    break;
                default:
                    break;
            }

            if (actionParam.Length > 0)
            {
                string labelParam = string.Empty;

                if (isBundle)
                {
                    labelParam = Revolt3.Constants.Ananlytics.Label_Cost5;
                }
                else
                {
                    labelParam = (freeGacha_) ? Revolt3.Constants.Ananlytics.Label_Free : Revolt3.Constants.Ananlytics.Label_Cost1;
                }

                AnalyticsManager.Instance.SendEvent(Revolt3.Constants.Ananlytics.Category_ExclusiveItem, actionParam, labelParam, Revolt3.Constants.Ananlytics.Value_Count);
            }

#endif
            Set();

            uPopupExclusiveItems_Result.Value param = new uPopupExclusiveItems_Result.Value(_jsonString, myTable_);
            UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_EXCLUSIVE_ITEMS_RESULT, param);
        }
	}
}
