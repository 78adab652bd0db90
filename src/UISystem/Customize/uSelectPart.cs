/*
 * One part entry in a list. Set stores a zero-based index and a callback and titles the entry from
 * index + 1, so index 4 shows "PART 05". SetSelect shows a highlight object and tints box_ with
 * selectColor_, or hides it and tints box_ white. A click reports the stored index through the
 * callback.
 */
using UnityEngine;

namespace UISystem.Customize
{	
	public class uSelectPart: MonoBehaviour 
	{
		public void Set(int _index, DelegateInt _selectCallback)
		{
			selectIndex_ = _index;
			selectCallback_ = _selectCallback;
			labTitle_.text = Values.MakeString("PART ", (selectIndex_ + 1).ToString("00"));
		}
		public int selectIndex_
		{
			get;
			// The setter is private, so the index can change only through Set.
			private set;	
		}
		
		public void SetSelect(bool _select)
		{
			if(_select)
			{
				objSelectBox_.SetActive(true);
				box_.color = selectColor_;
			}
			else
			{
				objSelectBox_.SetActive(false);
				box_.color = Values.white_;
			}
		}
		public void SetActive(bool _active)
		{
			this.gameObject.SetActive(_active);
		}
		public void OnClick_Item()
		{
			selectCallback_.Invoke(selectIndex_);
		}
		//Custom Inspector
		[SerializeField] private UISprite box_;
		[SerializeField] private UILabel labTitle_;
		[SerializeField] private GameObject objSelectBox_;
		private DelegateInt selectCallback_;
		private Color32 selectColor_ = new Color32(9, 229, 255, 255);
	}
}
