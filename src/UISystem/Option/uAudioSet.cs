using UnityEngine;
using Revolt3;

namespace UISystem.Option
{
	/// <summary>
	/// The music and effect volume sliders of the option page; moving one saves the volume in the
	/// option info.
	/// </summary>
	public class uAudioSet : MonoBehaviour
	{
		[SerializeField] private UISlider sliderBgm_;
		[SerializeField] private UISlider sliderSfx_;

		public void Set()
		{
			// The saved volumes are shown before the sliders are hooked, so showing them saves nothing.
			sliderBgm_.onChange.Clear();
			sliderSfx_.onChange.Clear();

			sliderBgm_.value = GameManager.Instance.OptionInfo.BgmVolume;
			sliderSfx_.value = GameManager.Instance.OptionInfo.SfxVolume;

			EventDelegate.Set(sliderBgm_.onChange, OnChange_Bgm);
			EventDelegate.Set(sliderSfx_.onChange, OnChange_Sfx);
		}

		void OnChange_Bgm()
		{
			GameManager.Instance.OptionInfo.BgmVolume = sliderBgm_.value;
		}

		void OnChange_Sfx()
		{
			GameManager.Instance.OptionInfo.SfxVolume = sliderSfx_.value;
		}
	}
}
