using UnityEngine;


// Effect UI를 가진 버튼은 BUTTON 클래스를 상속하지 않고 
// 이 클래스를 상속한다.
// 이펙트 UI는 prefab으로 생성된 UI이펙트이다. 


namespace UISystem
{
	public class Btn_Base_Active : MonoBehaviour
	{
		// 버튼의 이펙트를 담당하는 UI 이펙트 게임오브젝트
		[SerializeField]
		private GameObject		effectUI_					= null;

		[SerializeField]
		private bool clickSound_							= true;	// 클릭시 기본 클릭 사운드 ON
		
		public	GameObject		EffectUI					{ get { return effectUI_; } }

		//==the end of variables==
		//==the start of functions==
		
		
		public void Enable()
		{
			// A Collider is required here, unlike Btn_Base, which checks for one first.
			GetComponent<Collider>().enabled = true;
		}
		
		public void Disable()
		{
			GetComponent<Collider>().enabled = false;
		}

		private void OnEnable()
		{
			// Effect UI 가 등록되어있다면 비활성화시킨다.
			// ( 버튼이 비활성화 되었다가 다시 활성화되었을때 이펙트가 사라지지 않는 버그를 방지하기위해 )
			if(effectUI_ != null){
				effectUI_.SetActive(false);
			}
		}

		// BoxColider가 있는 오브젝트에서만 사용할 수 있음 (UBoxCollider는 Editor에서 에러 발생으로 사용 불가)
		private void OnPress(bool _press)
		{
			if (_press)
			{
				// 이펙트 UI 를 활성화 시킨다
				if( effectUI_ != null ){
					effectUI_.SetActive(true);
				}

				if( clickSound_ ){
					Revolt3.SoundMgr.Instance.OnClickSound();
				}

				PressDown();
			}
			else 
			{
				// 이펙트 Ui를 비활성화 시킨다
				if( effectUI_ != null ){
					effectUI_.SetActive(false);
				}
				
				// Unlike Btn_Base, a drag does not stop PressUp here. Only releasing on the same
				// object is checked.
				if(UICamera.currentTouch.pressed == UICamera.currentTouch.current)
				{
					PressUp();
				}
			}
		}
		
		public virtual void PressDown() {}
		public virtual void PressUp() {}
		
	}
}
