// Stand-in for the engine's Application, NetworkReachability and SystemLanguage: app-wide settings
// the host sets (persistentDataPath, internetReachability, systemLanguage) and the requests the game
// makes to the device (Quit, OpenURL), which are only recorded for the host to read.
using System;
using System.IO;

namespace UnityEngine
{
	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork,
	}

	// The engine's numbering, so language IDs stored by the game keep their meaning.
	public enum SystemLanguage
	{
		English = 10,
		Korean = 23,
		Unknown = 42,
	}

	public static class Application
	{
		static string persistentDataPath_ = Path.Combine(Path.GetTempPath(), "revolt3_persistent");
		static SystemLanguage? systemLanguage_;

		public static string persistentDataPath
		{
			get { return persistentDataPath_; }
		}

		/// <summary>Host: where PlayerPrefs and the game's saved files live (PlayerPrefs read from there again).</summary>
		public static void SetPersistentDataPath(string path)
		{
			persistentDataPath_ = path;
			PlayerPrefs.Forget();
		}

		public static bool isPlaying
		{
			get { return true; }
		}

		/// <summary>Settable by the host; the game only reads it.</summary>
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		/// <summary>From the machine's LANG (ko_KR.UTF-8 gives Korean) unless the host sets it.</summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				if (systemLanguage_ == null)
				{
					switch (MachineLocale.Language)
					{
						case "en": systemLanguage_ = SystemLanguage.English; break;
						case "ko": systemLanguage_ = SystemLanguage.Korean; break;
						default: systemLanguage_ = SystemLanguage.Unknown; break;
					}
				}
				return systemLanguage_.Value;
			}
			set { systemLanguage_ = value; }
		}

		/// <summary>True once the game has asked to quit; the host stops running frames (and may clear it).</summary>
		public static bool IsQuitRequested { get; set; }

		/// <summary>Raised on each Quit call, for the host.</summary>
		public static event Action QuitRequested;

		public static void Quit()
		{
			IsQuitRequested = true;
			QuitRequested?.Invoke();
		}

		/// <summary>The last URL the game asked the device to open.</summary>
		public static string LastOpenedURL { get; private set; }

		public static void OpenURL(string url)
		{
			LastOpenedURL = url;
		}
	}

	/// <summary>The machine's locale from LANG: "ko_KR.UTF-8" gives ko and KR; unset, C or POSIX give en and US.</summary>
	internal static class MachineLocale
	{
		public static readonly string Language;
		public static readonly string Country;

		static MachineLocale()
		{
			string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
			int cut = lang.IndexOfAny(new[] { '.', '@' });
			if (cut >= 0)
				lang = lang.Substring(0, cut);
			if (lang.Length == 0 || lang == "C" || lang == "POSIX")
				lang = "en_US";

			string[] parts = lang.Split('_', '-');
			Language = parts[0].ToLowerInvariant();
			if (parts.Length > 1)
				Country = parts[1].ToUpperInvariant();
			else
			{
				// A language alone ("ja") takes the country that language is most used in.
				try
				{
					Country = new System.Globalization.RegionInfo(System.Globalization.CultureInfo.CreateSpecificCulture(Language).Name).TwoLetterISORegionName;
				}
				catch (ArgumentException)
				{
					Country = "";
				}
			}
		}
	}
}
