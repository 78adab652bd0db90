using UnityEngine;

namespace Revolt3.User
{
	/// <summary>
	/// The player's options kept on the device: the control scheme and the sound volumes. Setters
	/// save at once; RoadData loads everything saved (defaults where nothing is).
	/// </summary>
	public class OptionInfo
	{
		const string KeyBgmVolume = "Option_BgmVolume";
		const string KeySfxVolume = "Option_SfxVolume";

		private float bgmVolume_ = 1.0f;
		private float sfxVolume_ = 1.0f;

		public ControlInfo Control { get; private set; }

		public OptionInfo()
		{
			Control = new ControlInfo();
		}

		/// <summary>
		/// Music volume, 0 (off) to 1.
		/// </summary>
		public float BgmVolume
		{
			get { return bgmVolume_; }
			set
			{
				bgmVolume_ = Mathf.Clamp01(value);
				PlayerPrefs.SetFloat(KeyBgmVolume, bgmVolume_);
			}
		}

		/// <summary>
		/// Effect volume, 0 (off) to 1.
		/// </summary>
		public float SfxVolume
		{
			get { return sfxVolume_; }
			set
			{
				sfxVolume_ = Mathf.Clamp01(value);
				PlayerPrefs.SetFloat(KeySfxVolume, sfxVolume_);
			}
		}

		/// <summary>
		/// True when the chosen scheme accelerates by itself.
		/// </summary>
		public bool IsAutoAcc
		{
			get { return Control.IsAutoAcc; }
		}

		/// <summary>
		/// Auto-accelerating schemes always hold; the others follow the saved switch.
		/// </summary>
		public bool IsAccHold
		{
			get { return Control.IsAutoAcc || Control.IsAccHold; }
		}

		public void RoadData()
		{
			bgmVolume_ = Mathf.Clamp01(PlayerPrefs.GetFloat(KeyBgmVolume, 1.0f));
			sfxVolume_ = Mathf.Clamp01(PlayerPrefs.GetFloat(KeySfxVolume, 1.0f));
			Control.Load();
		}
	}
}
