using UnityEngine;

namespace UISystem
{
	// Toggle된 상태를 항상 Enable/Disable Image로 유지한다.
	// press 시 enable/disable된 상태가 송신된다.
	public class Btn_Base_Toggle : MonoBehaviour
	{
		[SerializeField]	private UISprite	btnImg_					= null;
						
		private bool	isEnable_				= false;
		[SerializeField]	private string	enableImg_				= string.Empty;
		[SerializeField]	private string	disableImg_				= string.Empty;

		[SerializeField]	private string	btnSound_				= "UI_click";

		public	UISprite	BtnImg		{ get { return btnImg_; } }
		public	string		EnableImg	{ get { return enableImg_; } protected set { enableImg_ = value; } }
		public	string		DisableImg	{ get { return disableImg_; } }

		void Awake()
		{
			OnAwake();
		}

		protected virtual void OnAwake()
		{
		}

		private void OnEnable()
		{
			// Enabling the object shows the image of the current state.
			if (btnImg_)
			{
				btnImg_.spriteName = isEnable_ ? enableImg_ : disableImg_;
			}
		}
		
		private void OnPress(bool _press)
		{
			if (_press)
			{
				PressDown();
			}
			else 
			{
				if( btnImg_ != null && UICamera.currentTouch.pressed == UICamera.currentTouch.current ){
					// The state flips on a release over the button, as PressUp runs. It does not
					// flip when btnImg_ is null.
					SetEnable( !isEnable_ );
				}
				
				if(UICamera.currentTouch.pressed == UICamera.currentTouch.current)
				{
					PressUp();
				}
			}
		}
		
		public virtual void PressDown() {}
		public virtual void PressUp() {}
		
		public void Enable()
		{
			isEnable_ = true;
			
			// An empty image name changes the state but keeps the current sprite.
			if( btnImg_ != null && enableImg_ != string.Empty){
				btnImg_.spriteName = enableImg_;
			}
		}
		
		public void Disable()
		{
			isEnable_ = false;
			
			if( btnImg_ != null && disableImg_ != string.Empty){
				btnImg_.spriteName = disableImg_;
			}
		}
		
		public void SetEnable(bool _isEnable)
		{
			if( _isEnable ){
				Enable();
			}
			else{
				Disable();
			}
		}
	}
}
