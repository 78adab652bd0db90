/*
 * A sprite button driven by NGUI's OnPress message. Pressing shows pressImg_, plays the click
 * sound when clickSound_ is set and calls PressDown; releasing restores normalImg_ and calls
 * PressUp only for a real click. Awake caches go_ and trans_ before the OnAwake hook, so
 * subclasses can use them there. Enable and Disable swap the sprite and switch any collider on the
 * object.
 */
using UnityEngine;
using Revolt3;

namespace UISystem
{
	// image 만으로 구성된 가장 일반적인 버튼
	// 버튼 이미지에 이벤트를 보낸다.
	public class Btn_Base : MonoBehaviour 
	{
		[SerializeField]	private UISprite	btnImg_				= null;
		public	GameObject	go_ = null;
		public	Transform	trans_ = null;

		[SerializeField] private string normalImg_	= string.Empty;
		[SerializeField] private string pressImg_	= string.Empty;
		[SerializeField] private string disableImg_	= string.Empty;

		[SerializeField] private bool	clickSound_		= true;

		public UISprite BtnImg {
			get { return btnImg_; }
		}
		
		public string NormalImg {
			get {
				return normalImg_;
			}		
			set {
				normalImg_ = value;
			}
		}
		
		public string PressImg {
			get {
				return pressImg_;
			}		
			set {
				pressImg_ = value;
			}
		}
		
		public string DisableImg {
			get {
				return disableImg_;
			}		
			set {
				disableImg_ = value;
			}
		}
		
		private void Awake()
		{
			go_ = gameObject;
			trans_ = transform;
			OnAwake();
		}

		protected virtual void OnAwake()
		{
		}

		private void OnEnable()
		{
			if (btnImg_) {
				btnImg_.spriteName = normalImg_;
			}
		}

		// BoxColider가 있는 오브젝트에서만 사용할 수 있음 (UBoxCollider는 Editor에서 에러 발생으로 사용 불가)
		private void OnPress(bool _press)
		{
			if (_press) {
				if(btnImg_ != null) {
					btnImg_.spriteName = pressImg_;
				}
				if (clickSound_) {
					SoundMgr.Instance.OnClickSound();
				}
				PressDown();
			} else {
				if(btnImg_ != null) {
					btnImg_.spriteName = normalImg_;
				}
				// A click needs no drag to have started and the touch to end over the same object
				// it pressed, so releasing elsewhere or after a drag skips PressUp.
				if(!UICamera.currentTouch.dragStarted && UICamera.currentTouch.pressed == UICamera.currentTouch.current) {
					PressUp();
				}
			}
		}
		
		public virtual void PressDown() {}
		public virtual void PressUp() {}
		
		public void Enable(){
			// set image
			if(btnImg_ != null && normalImg_ != null && normalImg_ != string.Empty) {
				btnImg_.spriteName = normalImg_;
			}

			// set collider(if has)
			if(GetComponent<Collider>() != null) {
				GetComponent<Collider>().enabled = true;
			}
		}
		
		public void Disable(){
			// set image
			if(btnImg_ != null && disableImg_ != null && disableImg_ != string.Empty) {
				btnImg_.spriteName = disableImg_;
			}
			
			// set collider(if has)
			if(GetComponent<Collider>() != null) {
				GetComponent<Collider>().enabled = false;
			}
		}

		public void BtnActive(bool _active)
		{
			// go_ stays null until Awake, which has not run on an object that was never active.
			if(go_ == null){
				go_ = gameObject;
			}
			go_.SetActive(_active);
		}

		public void SetCurImg(bool _isPress)
		{
			if(_isPress){
				btnImg_.spriteName = pressImg_;
			}
			else{
				btnImg_.spriteName = normalImg_;
			}
		}

		public void SetCurColor(Color _color)
		{
			btnImg_.color = _color;
		}

		public void SetCurSprite(string _name)
		{
			btnImg_.spriteName = _name;
		}
	}
}
