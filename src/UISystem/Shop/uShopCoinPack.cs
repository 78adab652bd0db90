/*
 * Lists package goods priced in coins from the static goods table as a horizontal row of cards.
 * Init keeps only rows whose goods type is Package and price type is Coin, then instantiates
 * objPrefab_ once per kept row and hands it the row.
 */
namespace UISystem.Shop
{
    using MyData.Data;
    using Revolt3;
    using static Revolt3.Constants;
    using System.Collections.Generic;
    using UnityEngine;


    public class uShopCoinPack : MonoBehaviour
    {
        [SerializeField] private UIPanel panelScroll_;
        [SerializeField] private GameObject objPrefab_;
        [SerializeField] private Transform grid_;

        [SerializeField]
        GameObject m_ViewAds;

        private List<RV3_ShopGoodsTable> goodsList_ = new List<RV3_ShopGoodsTable>();

        public void Init()
        {
            if (m_ViewAds != null)
            {
                m_ViewAds.SetActive(false);
            }

            panelScroll_.depth = GetComponentInParent<UIPanel>().depth + 1;
            // Clearing keeps repeated Init calls from adding the same rows twice to the list.
            goodsList_.Clear();

            RV3_ShopGoodsTable[] _tables = DataManager.GetRV3_ShopGoodsTables();

            for (int i = 0; i < _tables.Length; ++i)
            {
                if (_tables[i].GoodsType == eGoodsType.Package && _tables[i].GoodsPriceType == eCostType.Coin)
                {
                    goodsList_.Add(_tables[i]);
                }
            }

            for (int i = 0; i < goodsList_.Count; ++i)
            {
                Transform _trans = Instantiate(objPrefab_).transform;
                _trans.parent = grid_;
                // Fixed spacing of 250 units: the third pack (i = 2) sits at x = 500.
                _trans.localPosition = new Vector3(i * 250, 0.0f, 0.0f);
                _trans.localScale = Values.vector3One_;

                uCoinPackItem _item = _trans.GetComponent<uCoinPackItem>();

                _item.Set(goodsList_[i]);
            }
        }


        public void OnClick_ViewAD()
        {
            AnalyticsManager.Instance.SendEvent(Ananlytics.Category_Ads, Ananlytics.Action_FreeCoin, Ananlytics.Label_Video, Ananlytics.Value_Count);
            AdsManager.Instance.Show();
        }
    }
}
