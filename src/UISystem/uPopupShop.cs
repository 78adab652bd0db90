/*
 * Shop popup with tabs for special, coin, gem, BP and aftermarket pages, exposed through a static
 * Instance while it exists. Opening hooks each tab to SetButton by index and fetches the shop
 * list. On the first fetch, a coroutine waits for the billing manager, initialises every page and
 * opens the tab for the requested shop type. A refresh fetch resets only the BP and aftermarket
 * items.
 */
using UnityEngine;
using System.Collections;

using Revolt3;

using UISystem.Shop;

using MyData.Data;

namespace UISystem
{
    public class uPopupShop : SubUIBase
    {
		#region Inspector
		[SerializeField]
		UIPanel							panelArrow_						= null;
		[SerializeField]
		UIScrollBar						scrollBar_						= null;
		[SerializeField]
		GameObject						objBgOutGame_					= null;
		[SerializeField]
		GameObject						objBgInGame_					= null;

		[SerializeField]
		uTopMenuBase[]					menu_							= null;
		[SerializeField]
		GameObject[]					objMenu_						= null;

		[SerializeField]
		uShopSpecial					specialShop_					= null;
		[SerializeField]
		uShopCoin						coinShop_						= null;
		[SerializeField]
		uShopGem						crystalShop_					= null;
		[SerializeField]
		uShopBp							bpShop_							= null;
		[SerializeField]
		uShopAftermarket				afterShop_						= null;
		#endregion
		/// <summary>
		/// Set in Awake and cleared in OnDestroy, so it is null while no shop popup exists.
		/// </summary>
		public static uPopupShop Instance;

		Value							myValue_						= null;

		public uPopupShop() { }

		void Awake()
		{
			Instance = this;
		}

		public class Value : UIValueBase
		{
			public eShopType openType_;
			public Value(eShopType _openType)
			{
				openType_ = _openType;
			}
		}

		public override eSubUI GetUIType()
		{
			return eSubUI.SU_POPUP_SHOP;
		}

		override public IEnumerator OnOpen(UIValueBase _value)
		{	
			panelArrow_.depth = GetComponentInParent<UIPanel>().depth + 2;
			myValue_ = (Value)_value;

			for(int i=0;i<menu_.Length;++i)
				menu_[i].Set(i, new DelegateCallback<int>(SetButton));

			GetShopList(false);

			objBgOutGame_.SetActive(GameManager.Instance.CurrentRaceMode == ePlayType.None);
			objBgInGame_.SetActive(!(GameManager.Instance.CurrentRaceMode == ePlayType.None));

			return base.OnOpen(_value);
		}

		public override bool IsHideParentUI()
		{
			return true;
		}

		public void GetShopList(bool _refresh)
		{
			// Loading is shown before the request; the refresh path hides it in the callback, and
			// the first-load path leaves that to CorInitShop.
			GameManager.Instance.ShowLoading(true);
			NetworkManager.Instance.GetShopList(delegate
				{	
					if(_refresh)
					{
						bpShop_.ResetItem();
						afterShop_.ResetItem();
						GameManager.Instance.ShowLoading(false);
					}
					else
						StartCoroutine(CorInitShop());
					scrollBar_.value = 0f;
				});
		}

		IEnumerator CorInitShop()
		{
			GameManager.Instance.ShowLoading(true);

			// Polls once per frame and initialises no page until billing is ready.
			while(!IABMgr.Instance.Initialized_)
				yield return new WaitForEndOfFrame();

			specialShop_.Init();
			coinShop_.Init();
			crystalShop_.Init();
			bpShop_.Init();
			afterShop_.Init();

			// With no open value, tab 0 is shown.
			if(myValue_ != null)
				SetButton(myValue_.openType_);
			else
				SetButton(eShopType.ReceiptList);

			GameManager.Instance.ShowLoading(false);
		}

		public void SetButton(eShopType _type)
		{
			// Maps shop types to tabs: ReceiptList is 0, CoinShop 1, GemShop 2, BPShop 3, and any
			// other type 4.
			if(eShopType.ReceiptList == _type)
				SetButton(0);
			else if(eShopType.CoinShop == _type)
				SetButton(1);
			else if(eShopType.GemShop == _type)
				SetButton(2);
			else if(eShopType.BPShop == _type)
				SetButton(3);
			else
				SetButton(4);
		}

		void SetButton(int _onButtonIndex)
		{	
			// Tab 0 hides the scroll arrows; every other tab shows them.
			if(0 == _onButtonIndex)
				panelArrow_.cachedGameObject.SetActive(false);
			else
				panelArrow_.cachedGameObject.SetActive(true);

			// objMenu_ is indexed by menu_'s indices, so it needs at least as many entries as
			// menu_.
			for(int i=0;i<menu_.Length;++i)
			{
				if(i == _onButtonIndex)
				{					
					menu_[i].SetActive(true);
					objMenu_[i].SetActive(true);
					// The scroll returns to the top whenever a tab is shown.
					scrollBar_.value = 0f;
				}
				else
				{
					menu_[i].SetActive(false);
					objMenu_[i].SetActive(false);
				}
			}
		}

		public void SetScrollArrow(bool _active)
		{
			panelArrow_.cachedGameObject.SetActive(_active);
		}

		public void Release()
		{
		}

		void OnDestroy()
		{
			Instance = null;
			Release();
		}
	}
}
