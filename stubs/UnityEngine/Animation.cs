// Stand-in for the engine's Animator. Nothing is animated: it records the state last played.
namespace UnityEngine
{
	public class Animator : Behaviour
	{
		/// <summary>The state name last given to Play, or null.</summary>
		public string playingState { get; private set; }

		public void Play(string stateName)
		{
			playingState = stateName;
		}
	}
}
