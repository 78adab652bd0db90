using UnityEngine;

namespace UISystem
{
	// 스크롤 다운/다운시점
	// 스크롤 업/업시점
	// 드래그 중인지 체크				move
	public class Btn_NGUIEvent_ScrollView : Btn_NGUIEvent
	{
		// btn의 sroll view
		private UIScrollView	scrollView_		= null;
		
		
		// refer 탐색 인터페이스
		private void FindScrollView()
		{
			scrollView_ = NGUITools.FindInParents<UIScrollView>( transform );
		}
		
		// 외부 설정 인터페이스
		public UIScrollView ScrollView
		{
			get{ return scrollView_; }
			set{ scrollView_ = value; }
		}

		private bool isDragging_ = false;

		private void OnDrag(Vector2 _drag)
		{
			if(scrollView_ == null) {
				FindScrollView();
			}

			if(scrollView_ != null) {
				if(scrollView_.isDragging) {
					isDragging_ = true;
				}
			}
		}

		// event handler
		public override void PressDown()
		{
			base.PressDown();

			// The drag flag is reset on each press. The base call runs first and fires events in
			// press-down mode before the reset.
			isDragging_ = false;
		}

		public override void PressUp()
		{
			// A press that scrolled the list does not count as a click.
			if(isDragging_) {
				return;
			}
			base.PressUp();
		}
	}
}
