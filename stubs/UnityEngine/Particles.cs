// Stand-in for the engine's ParticleSystem. No particles exist: it records whether it was played.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }

		/// <summary>Removes live particles; there are none to remove.</summary>
		public void Clear()
		{
		}
	}
}
