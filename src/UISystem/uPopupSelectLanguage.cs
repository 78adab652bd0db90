/*
 * Language picker that fills grid items from the language table, two languages per item, and marks
 * the saved language. Outside a race, a pick saves the language and reopens the current main UI;
 * if that UI is the customize screen, its check runs first. During a race, a pick saves the
 * language, closes sub UIs and resets the pause popup's label text.
 */
using UnityEngine;
using System.Collections;

using Revolt3;
using MyData.Data;
using UISystem.Option;

namespace UISystem
{
    public class uPopupSelectLanguage : SubUIBase
    {
		#region UNITY_INSPECTOR
		[SerializeField]
		UIPanel							panelScroll_					= null;
		[SerializeField]
		UIPanel							panelArrow_						= null;
		[SerializeField]
		UIScrollView					scrollView_						= null;
		[SerializeField]
		UIScrollBar						scrollBar_						= null;
		[SerializeField]
		UIGrid							grid_							= null;
		[SerializeField]
		GameObject						objPrefab_						= null;
		[SerializeField]
		GameObject						objBg_							= null;

		[SerializeField]
		System.Collections.Generic.List<uLanguageItem>	item_			= new System.Collections.Generic.List<uLanguageItem>();
		#endregion
		public uPopupSelectLanguage() { }

		public override eSubUI GetUIType()
		{
			return eSubUI.SU_POPUP_SELECT_LANGUAGE;
		}

		override public IEnumerator OnOpen(UIValueBase _value)
		{
			// The scroll panel goes one depth above the parent and the arrow panel two, so the
			// arrows draw over the list.
			int depth = GetComponentInParent<UIPanel>().depth;
			panelScroll_.depth = depth + 1;
			panelArrow_.depth = depth + 2;

			if(GameManager.Instance.CurrentRaceMode != ePlayType.None)
			{
				objBg_.SetActive(false);
			}

			Init();

			return base.OnOpen(_value);
		}

		void Init()
		{

			// Falls back to English when no language is stored, and passes it to each item as an
			// int.
			SystemLanguage myLanguage = (SystemLanguage)PlayerPrefs.GetInt(Constants.PlayerPrefs.MyLanguage, (int)SystemLanguage.English);
			RV3_LanguageTable[] languageTable = DataManager.GetRV3_LanguageTables();
			int itemCount = 0;
			int itemIndex = 0;
			// itemCount is the slot (0 or 1) inside the current item and itemIndex is the item.
			// Five languages fill items 0, 0, 1, 1, 2 in slots 0, 1, 0, 1, 0.
			for(int i=0;i<languageTable.Length;++i)
			{

				// Items are created only when the list runs short, so a reopen reuses earlier
				// ones; each new item sits one cell height lower.
				if(itemIndex >= item_.Count)
				{
					Transform itemObj = Instantiate(objPrefab_).transform;
					itemObj.parent = grid_.transform;
					itemObj.localScale = Values.vector3One_;
					itemObj.localPosition = new Vector3(0, grid_.cellHeight * itemIndex * -1, 0);
					itemObj.gameObject.SetActive(true);
					uLanguageItem lanItem = itemObj.GetComponent<uLanguageItem>();
					item_.Add(lanItem);
				}

				// The callback is attached only once, so reusing an item does not add it again.
				if(item_[itemIndex].callback_ == null)
					item_[itemIndex].callback_ = new DelegateInt(SelectLanguage);
				
				item_[itemIndex].Set(itemCount, languageTable[i].ID, languageTable[i].LanguageName);
				item_[itemIndex].CheckMyLanguage(itemCount, (int)myLanguage);

				++itemCount;
				if(itemCount > 1)
				{
					itemIndex++;
					itemCount = 0;
				}
			}

			scrollBar_.value = 0f;

			// With fewer than seven items, scrolling, the scroll bar and the arrows are all turned
			// off.
			if(7 > item_.Count)
			{
				scrollView_.enabled = false;
				scrollBar_.gameObject.SetActive(false);
				panelArrow_.cachedGameObject.SetActive(false);
			}
		}

		void SelectLanguage(int _id)
		{
			if(GameManager.Instance.CurrentRaceMode == ePlayType.None)
			{
				StartCoroutine(CorSelectLanguage(_id));
			}
			else
			{
				// In a race the language is set at once and the main UI is not reopened.
				GameManager.Instance.ShowLoading(true);

				DataManager.SetMyLanguage((SystemLanguage)_id);

				GameManager.Instance.ShowLoading(false);

				UIManager.Instance.CloseSubUI(2);

				SubUIBase ui = UIManager.Instance.FindSubUI(eSubUI.SU_POPUP_PAUSE);
				if(ui != null)
				{
					// Resetting the pause popup's labels makes them take up the new language.
					UILabel[] labels = ui.gameObject.GetComponentsInChildren<UILabel>();
					for(int i=0;i<labels.Length;++i)
					{
						labels[i].ResetText();
					}
				}
			}
		}

		IEnumerator CorSelectLanguage(int _id)
		{
			// Shows loading across one fixed-update wait before the language change and one after
			// it.
			GameManager.Instance.ShowLoading(true);

			yield return new WaitForFixedUpdate();

			DataManager.SetMyLanguage((SystemLanguage)_id);
			yield return new WaitForFixedUpdate();

			GameManager.Instance.ShowLoading(false);

			MainUIBase _curMainUI = UIManager.Instance.GetCurMainUI();
			if(_curMainUI != null && _curMainUI.GetUIType() == eMainUI.MU_CUSTOMIZE)
			{
				uCustomize customize = (uCustomize)_curMainUI;
				customize.CheckCustomize(ResetScene);
			}
			else
				ResetScene();
		}

		void ResetScene()
		{
			// Reopening the current main UI type rebuilds it in the new language.
			UIManager.Instance.OpenMainUI(UIManager.Instance.GetCurMainUIType(), null, true);
		}
	}
}
