/*
 * Fades a full-screen texture in and out to cover screen changes, and exposes itself as the single
 * instance set in Awake. Show_Coroutine moves the object under the UI manager's screen-out panel,
 * activates the image at alpha 0 and raises it to 1. Hide_Coroutine lowers the alpha from 1 to 0
 * and then deactivates the image. The image's active state doubles as a guard, so showing a
 * visible blind or hiding a hidden one returns at once. Awake must have run before either
 * coroutine, since it caches the image's GameObject that both use.
 */
using UnityEngine;
using System.Collections;
using Revolt3;

namespace UISystem
{
	public class uBlind : MonoBehaviour
	{
		static uBlind instance_ = null;
		
		public static uBlind Instance
		{
			get{return instance_;}
		}
		
		Transform trans_;
				
		[SerializeField]
		UITexture img_;
		
		GameObject imgGo_;

	    [SerializeField]
	    float fadeTime_ = 0.1f;
		
		void Awake()
		{
			instance_ = this;
			
			if(img_ != null)
			{
				imgGo_ = img_.gameObject;
			}
			
			trans_ = transform;
		}
		
		public IEnumerator Show_Coroutine(float fTime = 0.0f)
		{
			if(imgGo_.activeSelf)
			{
				yield break;
			}
			
			float fFadeTime = fadeTime_;
			// A zero argument keeps the serialized default: Show_Coroutine() fades over 0.1 s,
			// while Show_Coroutine(1f) fades over one second.
			if (!fTime.Equals(0f))
			{
			    fFadeTime = fTime;
			}
			
			trans_.parent = UIManager.Instance.GetScreenOutPanel();
		
			img_.alpha = 0.0f;
			imgGo_.SetActive(true);
			
			// Real time keeps the fade running even while Time.timeScale is zero.
			float startTime = Time.realtimeSinceStartup;
			float progressTime = 0.0f;
			while(progressTime < 1.0f)
			{
				progressTime = Mathf.Clamp01((Time.realtimeSinceStartup - startTime)/fFadeTime);
				img_.alpha = Mathf.Lerp(0.0f, 1.0f, progressTime);
				yield return null;
			}		
		}
		
		public IEnumerator Hide_Coroutine(float fTime = 0.0f)
		{
			if(!imgGo_.activeSelf)
			{
				yield break;
			}
			
			float fFadeTime = fadeTime_;
			if (!fTime.Equals(0f))
			{
			    fFadeTime = fTime;
			}
			
			img_.alpha = 1.0f;
			
			float startTime = Time.realtimeSinceStartup;
			float progressTime = 0.0f;
			while(progressTime < 1.0f)
			{
				progressTime = (Time.realtimeSinceStartup - startTime)/fFadeTime;
				// Mathf.Lerp clamps its factor, so a last step past 1 still lands on alpha 0.
				img_.alpha = Mathf.Lerp(1.0f, 0.0f, progressTime);
				yield return null;
			}
			imgGo_.SetActive(false);
			yield return null;
		}
		
		public void Hide()
		{
			if(imgGo_ != null)
			{
				imgGo_.SetActive(false);
			}	
		}
	}
}
