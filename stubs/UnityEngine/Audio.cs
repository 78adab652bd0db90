// Stand-ins for the engine's audio parts. No sound is made: a source only records what it was
// told (clip, volume, loop, playing state), and a clip is a blank placeholder with a length.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		/// <summary>Length in seconds; 0 for a blank clip.</summary>
		public float length { get; set; }
	}

	public enum AudioRolloffMode
	{
		Logarithmic,
		Linear,
		Custom,
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public AudioRolloffMode rolloffMode { get; set; } = AudioRolloffMode.Logarithmic;
		public float maxDistance { get; set; } = 500f;

		/// <summary>True from Play until Stop or Pause.</summary>
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }

		/// <summary>A one-shot plays beside the source's own clip and leaves isPlaying as it is.</summary>
		public void PlayOneShot(AudioClip clip)
		{
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}
}
