/*
 * Builds a horizontal list for a package shop popup from one item-set row. OnOpen stores the row,
 * shows its title, layers the scroll and arrow panels above the parent panel and starts
 * CorMakeItem. That coroutine gathers the row's eight item slots into info_, skipping any ID not
 * above zero. It then creates one list entry per frame through GetItem, adds a coin entry after
 * them when the row holds coins, and toggles the scroll arrow by the final entry count.
 */
using System.Collections.Generic;
using Revolt3;
using static Revolt3.Constants;
using Revolt3.Defines;
using UnityEngine;

namespace UISystem.Shop
{
    public class uPopupShopPackage : SubUIBase
    {
        [SerializeField]
        private UILabel labTitle_;
        [SerializeField]
        private UIPanel panelScroll_;
        [SerializeField]
        private UIPanel panelArrow_;
        [SerializeField]
        private UIScrollBar scrollBar_;
        [SerializeField]
        private UIGrid grid_;
        [SerializeField]
        private GameObject objPrefab_;

        private Value myValue_;

        /// <summary>
        /// One kept package entry: an item ID with its count, taken from a matching ID/count slot
        /// pair of the row.
        /// </summary>
        private class itemInfo
        {
            public int id_;
            public int count_;

            public itemInfo(int _id, int _count)
            {
                id_ = _id;
                count_ = _count;
            }
        }
        /// <summary>
        /// Filled by CorMakeItem; an entry's position in this list is its position in the grid.
        /// </summary>
        private List<itemInfo> info_ = new List<itemInfo>();

        public override eSubUI GetUIType()
        {
            return eSubUI.SU_POPUP_SHOP_PACKAGE;
        }

        public override System.Collections.IEnumerator OnOpen(UIValueBase _value)
        {
            myValue_ = (Value)_value;
            labTitle_.text = GameManager.GetString(myValue_.itemSet_.String1);

            // The scroll panel sits one depth above the nearest parent panel and the arrow panel
            // two above, so the arrow draws over the list.
            panelScroll_.depth = GetComponentInParent<UIPanel>().depth + 1;
            panelArrow_.depth = GetComponentInParent<UIPanel>().depth + 2;
            StartCoroutine(CorMakeItem());

            return base.OnOpen(_value);
        }

        /// <summary>
        /// Slots are tested in order 1 to 8, so entries keep slot order, and a slot with ID 0 or
        /// below leaves no gap in the row.
        /// </summary>
        System.Collections.IEnumerator CorMakeItem()
        {
            // 패키지 아이템 리스트 데이터 구성
            if (myValue_.itemSet_.ItemID1 > 0)
            {
                info_.Add(new itemInfo(myValue_.itemSet_.ItemID1, myValue_.itemSet_.ItemCount1));
            }
            if (myValue_.itemSet_.ItemID2 > 0)
            {
                info_.Add(new itemInfo(myValue_.itemSet_.ItemID2, myValue_.itemSet_.ItemCount2));
            }
            if (myValue_.itemSet_.ItemID3 > 0)
            {
                info_.Add(new itemInfo(myValue_.itemSet_.ItemID3, myValue_.itemSet_.ItemCount3));
            }
            if (myValue_.itemSet_.ItemID4 > 0)
            {
                info_.Add(new itemInfo(myValue_.itemSet_.ItemID4, myValue_.itemSet_.ItemCount4));
            }
            if (myValue_.itemSet_.ItemID5 > 0)
            {
                info_.Add(new itemInfo(myValue_.itemSet_.ItemID5, myValue_.itemSet_.ItemCount5));
            }
            if (myValue_.itemSet_.ItemID6 > 0)
            {
                info_.Add(new itemInfo(myValue_.itemSet_.ItemID6, myValue_.itemSet_.ItemCount6));
            }
            if (myValue_.itemSet_.ItemID7 > 0)
            {
                info_.Add(new itemInfo(myValue_.itemSet_.ItemID7, myValue_.itemSet_.ItemCount7));
            }
            if (myValue_.itemSet_.ItemID8 > 0)
            {
                info_.Add(new itemInfo(myValue_.itemSet_.ItemID8, myValue_.itemSet_.ItemCount8));
            }

            // 패키지 아이템 리스트 구성
            for (int i = 0; i < info_.Count; ++i)
            {
                var _item = GetItem(i);
                _item.Init(info_[i].id_, info_[i].count_);
                // Waiting for the end of the frame after each entry spreads the creation of a long
                // package over several frames.
                yield return new WaitForEndOfFrame();
            }

            // 코인 처리
            int _itemCount = info_.Count;
            if (myValue_.itemSet_.Coin > 0)
            {
                // The coin entry takes the index after the last item, so it lands at the right
                // end; with three items it goes to index 3.
                var _coinItem = GetItem(info_.Count);
                _coinItem.Init(myValue_.itemSet_.Coin);
                ++_itemCount;
            }

            // The arrow is shown from five entries up, coin included, when the list needs
            // scrolling.
            panelArrow_.cachedGameObject.SetActive(_itemCount > 4);
        }

        uPackageListItem GetItem(int _index)
        {
            // Places a fresh prefab copy under the grid at x = index * cellWidth, e.g. index 2
            // with a cellWidth of 150 gives x 300, and returns its uPackageListItem, which the
            // prefab must carry.
            float _width = grid_.cellWidth;
            Transform _trans = Instantiate(objPrefab_).transform;
            _trans.parent = grid_.transform;
            _trans.localScale = Values.vector3One_;
            _trans.localPosition = new Vector3(_index * _width, 0f, 0f);
            _trans.gameObject.SetActive(true);
            return _trans.GetComponent<uPackageListItem>();
        }

        /// <summary>
        /// Open argument for this popup, holding the item-set row to display.
        /// </summary>
        public class Value : UIValueBase
        {
            public MyData.Data.RV3_ItemSET itemSet_;
            
            public Value(MyData.Data.RV3_ItemSET _itemSet)
            {
                itemSet_ = _itemSet;
            }
        }
    }
}
