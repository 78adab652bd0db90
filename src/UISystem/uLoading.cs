/*
 * Shows a full-screen loading image with a progress bar, and exposes itself as the single instance
 * set in Awake. Show plays the serialized music once and runs Show_Coroutine. That coroutine marks
 * loading as started, resets the bar and swaps the image in behind the blind: the blind fades in,
 * the image turns on, and the blind fades out. Hide_Coroutine does the reverse and clears the
 * loading flag only after the blind has faded out again.
 */
using UnityEngine;
using System.Collections;
using Revolt3;

namespace UISystem
{
	public class uLoading : MonoBehaviour
	{
		static uLoading instance_ = null;
		
		public static uLoading Instance
		{
			get{return instance_;}
		}
		
		Transform trans_;
				
		[SerializeField]
		UITexture img_;
		
		GameObject imgGo_;
		
		[SerializeField]
		uLoadingBar bar_;
				
		[SerializeField]
		AudioClip acBGM;
		
		bool isLoading_;
		
		void Awake()
		{
			instance_ = this;
			
			if(img_ != null)
			{
				imgGo_ = img_.gameObject;
			}
			
			trans_ = transform;
		}
		
		public bool GetIsLoading()
		{
			return isLoading_;
		}
	
		public void Show()
		{
			if(acBGM != null)
			{
				SoundMgr.Instance.SetBgm(acBGM, false);
				// Clearing the clip means the music starts only on the first Show.
				acBGM = null;

				SoundMgr.Instance.PlayBgm();
			}
			
			// Started by name, so the string form of StopCoroutine can stop it.
			StartCoroutine("Show_Coroutine");
		}
		
		public IEnumerator Show_Coroutine()
		{
			isLoading_ = true;
			
			if(bar_ != null)
			{
				bar_.Init(eLoadingBarType.LOAD);
			}
			
			bar_.SetPercent(0.01f);
			
			yield return StartCoroutine(uBlind.Instance.Show_Coroutine());
			
			trans_.parent = UIManager.Instance.GetScreenOutPanel();

			imgGo_.SetActive(true);
			
			yield return StartCoroutine(uBlind.Instance.Hide_Coroutine());
			
			yield return null;
		}
		
		public void Hide()
		{
			StartCoroutine(Hide_Coroutine());
		}
		
		public IEnumerator Hide_Coroutine()
		{
			yield return StartCoroutine(uBlind.Instance.Show_Coroutine());
			
			imgGo_.SetActive(false);
			
			yield return StartCoroutine(uBlind.Instance.Hide_Coroutine());

			isLoading_ = false;
	             
            yield return null;
		}
		
		public void SetGauge(float _rate)
		{
			bar_.SetPercent(_rate);	
		}
	}
}
