/*
 * Builds the paged banner of cash packages in the package shop. Init keeps only PackageShop goods
 * priced in cash, appending them to packageShop_, and sorts them by GoodsSlot. With more than one
 * package it turns on the wrap scroll view and the page indicator. With one package it turns
 * scrolling off and fills only the first card. While scrolling, the wrap callback refills recycled
 * cards from their real index and the center callback moves the page indicator to the centered
 * card's index_.
 */
using System.Collections.Generic;
using UnityEngine;
using Revolt3;

namespace UISystem.Shop
{
	public class uPackageShop : MonoBehaviour
	{
		// Components
		// .. 배너 Slide
		[SerializeField] private UIScrollView scrollView_;
		[SerializeField] private uPageIndicator pageIndicator_;
		[SerializeField] private UIWrapContent wrapContent_;
		[SerializeField] private UICenterOnChild centerOnChild_;

		// Components/다중 Object
		// .. 상품 Slide Item
		[SerializeField]
		private List<uPackageItem> items_ = new List<uPackageItem>();

		// ..ViewAD
		[SerializeField] private GameObject m_ViewAds;

		// 상품 리스트
		private List<MyData.Data.RV3_ShopGoodsTable> packageShop_ = new List<MyData.Data.RV3_ShopGoodsTable>();

		//--------------------
		//	Unity LifeCycle Method
		//--------------------

		// OnEnable
		private void OnEnable()
		{
			// The shop's scroll arrow follows whether Init enabled scrolling for this view.
			uPopupShop_Main.SetScrollArrow(scrollView_.enabled);
		}

		//--------------------
		// CenterOnChild Method
		//--------------------

		// 초기화
		public void Init()
		{
			if(m_ViewAds != null)
				m_ViewAds.SetActive(false);

			// The scroll panel sits one depth above its parent panel, so the cards draw on top of
			// it.
			scrollView_.GetComponent<UIPanel>().depth = GetComponentInParent<UIPanel>().depth + 1;

			// 상품 단계별 셋팅
			MyData.Data.RV3_ShopGoodsTable[] goodsTable = MyData.Data.DataManager.GetRV3_ShopGoodsTables();

			for (int i = 0; i < goodsTable.Length; i++)
			{
				if (goodsTable[i].ShopType == MyData.Data.eShopType.PackageShop &&
                    goodsTable[i].GoodsPriceType == MyData.Data.eCostType.Cash)
				{
					packageShop_.Add(goodsTable[i]);
				}
			}

			//sort
			packageShop_.Sort((MyData.Data.RV3_ShopGoodsTable _table1, MyData.Data.RV3_ShopGoodsTable _table2) => {
				// Orders packages by ascending GoodsSlot, which decides their page order.
				if (_table1.GoodsSlot > _table2.GoodsSlot)
				{
					return 1;
				}
				return -1;
			});


			// With exactly two packages, the third card is moved out of the wrap content's
			// children and hidden, then the remaining children are re-sorted so the wrap cycles
			// through two cards.
			if(packageShop_.Count == 2)
			{
				items_[2].transform.parent = transform;
				items_[2].gameObject.SetActive(false);
				wrapContent_.SortAlphabetically();
			}

			if (packageShop_.Count > 1)
			{
				scrollView_.enabled = true;

				pageIndicator_.Init(packageShop_.Count, 0);
				pageIndicator_.gameObject.SetActive(true);

				// Only cards with a matching package are filled now; the wrap callback fills cards
				// again as they scroll into view.
				for (int i = 0; i < items_.Count; i++)
				{
					if (i < packageShop_.Count)
					{
						// 슬릇 수만큼 reserve 활성화 + 정보 세팅
						items_[i].Set(i, packageShop_[i]);
					}
				}

				// Limits the real index to the last package, e.g. 3 packages gives a maximum real
				// index of 2.
				wrapContent_.maxIndex = packageShop_.Count - 1;
				wrapContent_.onInitializeItem = OnInitializeItem;
				centerOnChild_.onCenter = OnCenterCallback;
			}
			else
			{
				// scrollView_ component 비활성화
				scrollView_.enabled = centerOnChild_.enabled = wrapContent_.enabled = false;
				items_[0].Set(0, packageShop_[0]);

				pageIndicator_.gameObject.SetActive(false);
			}
		}

		// ..OnInitializeItem
		private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
		{
			uPackageItem item = go.GetComponent<uPackageItem>();
			// realIndex is the position in the sorted package list, so cards show packages in
			// GoodsSlot order.
			item.Set(realIndex, packageShop_[realIndex]);
		}

		// ..중앙에 위치한 item의 행동 정의
		private void OnCenterCallback(GameObject go)
		{
			uPackageItem item = go.GetComponent<uPackageItem>();
			// index_ was stored by uPackageItem.Set and matches the package's position in the
			// sorted list.
			pageIndicator_.CurrentPage_ = item.index_;
		}

		public void OnClick_ViewAD()
		{
			AnalyticsManager.Instance.SendEvent(Constants.Ananlytics.Category_Ads,
				Constants.Ananlytics.Action_FreeCoin, Constants.Ananlytics.Label_Video, Constants.Ananlytics.Value_Count);

			// 광고 Show
			AdsManager.Instance.Show();
		}
	}
}
