/*
 * Runs a drop-down list. Items are created or relabeled by index, and opening the list scrolls it
 * to the current selection and moves a hover marker there. Clicking an item closes the list,
 * updates the shown label and reports the index through the stored callback. Every started list
 * registers in a static list, so opening one closes the other toggle-enabled lists that share its
 * group number. uPopupListItem forwards each row's hover and click to its owning list along with
 * the row index.
 */
using UnityEngine;
using System.Collections.Generic;

namespace UISystem
{
	public class uPopupList : MonoBehaviour
	{
		[SerializeField]
		private UILabel labSelect_;
		[SerializeField]
		private GameObject objPrefab_;
		[SerializeField]
		private UIPanel panelScroll_;
		[SerializeField]
		private UIScrollView scrollView_;
		[SerializeField]
		private TweenPosition hover_;
		[SerializeField]
		private GameObject objList_;
		[SerializeField]
		private int itemHeight_;
		//////////////////////////////////////////////////////////////////
		[SerializeField]
		private List<uPopupListItem> item_ = new List<uPopupListItem>();
		/// <summary>
		/// Shared by all instances; entries are added in Start and removed in OnDestroy.
		/// </summary>
		public static List<uPopupList> popupList_ = new List<uPopupList>();
		//////////////////////////////////////////////////////////////////
		public bool toggle_;
		public int toggleGroup_; // 그룹 넘버가 같은 애들끼리만 토글.
		//////////////////////////////////////////////////////////////////
		private DelegateInt onSelect_;
		private int selectIndex_;

		void Start()
		{
			popupList_.Add(this); // to Toggle list...
			// Puts the scroll panel one depth above the parent panel.
			panelScroll_.depth = GetComponentInParent<UIPanel>().depth + 1;
		}

		void OnDestroy()
		{
			popupList_.Remove(this);
		}

		public void Set(int _selectIndex, DelegateInt _onSelect)
		{
			// An index past the end falls back to the first item, so Add must have created at
			// least one item before this call.
			if (_selectIndex >= item_.Count) _selectIndex = 0;
			selectIndex_ = _selectIndex;
			onSelect_ = _onSelect;
			labSelect_.text = item_[selectIndex_].data_;
			objList_.SetActive(false);
		}

		public void Open()
		{
			SetActive(!objList_.activeSelf);
		}

		public void SetActive(bool _active)
		{
			if (_active) {
				objList_.SetActive(true);
				CenterOn(item_[selectIndex_].transform);
				OnHover(selectIndex_);
				// Runs after opening, so only this list stays open within its group.
				SetToggle();
			}
			else {
				objList_.SetActive(false);
			}
		}

		private void SetToggle()
		{
			// Other lists are closed only when their own toggle_ is set and they share this list's
			// group; this list's own flag is not checked.
			for (var i = 0; i < popupList_.Count; ++i) {
				if (!popupList_[i].toggle_) continue;
				if (popupList_[i] != this && popupList_[i].toggleGroup_ == toggleGroup_) {
					popupList_[i].SetActive(false);
				}
			}
		}

		public void Add(int _index, string _data)
		{
			if (_index < item_.Count) { // 이미 있는 건 text만 변경, 없으면 생성.
				item_[_index].Set(_index, _data, OnClick, OnHover);
			}
			else {
				var l_item = Instantiate(objPrefab_).transform;
				l_item.parent = panelScroll_.cachedTransform;
				l_item.name = "ListItem " + _index;
				l_item.localScale = Values.vector3One_;
				// Items stack downward from the panel origin; e.g. with itemHeight_ 40, index 3
				// sits at y = -120.
				l_item.localPosition = new Vector3(0.0f, itemHeight_ * _index * -1.0f);
				l_item.gameObject.SetActive(true);
				var l_listItem = l_item.GetComponent<uPopupListItem>();
				l_listItem.Set(_index, _data, OnClick, OnHover);
				item_.Add(l_listItem);
			}
		}

		private void OnClick(int _index)
		{
			objList_.SetActive(false);
			selectIndex_ = _index;
			labSelect_.text = item_[selectIndex_].data_;
			// Set must have stored a callback before any click, since it is invoked here without a
			// check.
			onSelect_(_index);
		}

		private void OnHover(int _index)
		{
			// The tween runs from wherever the marker is now to the hovered item's position.
			hover_.from = hover_.transform.localPosition;
			hover_.to = item_[_index].transform.localPosition;
			hover_.PlayForward();
		}

		private void CenterOn(Transform target)
		{
			// Corners 0 and 2 are opposite corners, so their midpoint is the panel center.
			Vector3[] corners = scrollView_.panel.worldCorners;

			Vector3 panelCenter = (corners[2] + corners[0]) * 0.5f;

			Transform panelTrans = scrollView_.panel.cachedTransform;
			Vector3 pickTargetPos = panelTrans.InverseTransformPoint(target.position);
			Vector3 panelCenterPos = panelTrans.InverseTransformPoint(panelCenter);

			Vector3 offset = pickTargetPos - panelCenterPos;

			// Offset components along axes the scroll view cannot move on are zeroed, leaving
			// those axes unchanged.
			if (!scrollView_.canMoveHorizontally)
				offset.x = 0f;
			if (!scrollView_.canMoveVertically)
				offset.y = 0f;
			offset.z = 0f;

			// The panel moves by the negated offset, and the clip offset is set opposite to the
			// new position so the clip window stays in place while the target reaches the center.
			Vector3 localPos = panelTrans.localPosition - offset;
			panelTrans.localPosition = localPos;
			scrollView_.panel.clipOffset = localPos * -1f;

			scrollView_.UpdateScrollbars();
			// Refreshes the scrollbars and ends any press state after the jump.
			scrollView_.Press(false);
		}
	}

	/// <summary>
	/// One row of a popup list; Set stores its index and the list's callbacks and binds them to the
	/// event listener.
	/// </summary>
	public class uPopupListItem : MonoBehaviour
	{
		[SerializeField]
		private UIEventListener eventListener_;
		[SerializeField]
		private UILabel labTitle_;
		[SerializeField]
		private GameObject objSelect_;
		/////////////////////
		public int index_;
		private DelegateInt onClick_;
		private DelegateInt onHover_;

		public string data_ { get { return labTitle_.text; } }

		public void Set(int _index, string _title, DelegateInt _onClick, DelegateInt _onHover)
		{
			index_ = _index;
			labTitle_.text = _title;
			onClick_ = _onClick;
			onHover_ = _onHover;
			eventListener_.onHover = OnItemHover;
			eventListener_.onClick = OnItemClick;
		}

		public void Select(bool _select)
		{
			objSelect_.SetActive(_select);
		}

		private void OnItemHover(GameObject go, bool isOver)
		{
			// Only the pointer entering the row reports a hover; leaving it does nothing.
			if (isOver) {
				onHover_(index_);
			}
		}

		private void OnItemClick(GameObject go)
		{
			onClick_(index_);
		}
	}
}
