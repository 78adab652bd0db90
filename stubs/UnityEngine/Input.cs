// Stand-in for the engine's Input and KeyCode: keys and the accelerometer as the host feeds them.
// Host side: PressKey/ReleaseKey (down on the frame of the press, held until released),
// TapKey (down and held for one frame, up the next) and SetAcceleration. The per-frame down/up
// states clear when EngineHost.FrameEnd is raised.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None,
		Escape,
		F6,
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held_ = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> down_ = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> up_ = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> tapped_ = new HashSet<KeyCode>();

		static Input()
		{
			EngineHost.FrameEnd += OnFrameEnd;
		}

		static void OnFrameEnd()
		{
			down_.Clear();
			up_.Clear();
			foreach (KeyCode key in tapped_)
			{
				held_.Remove(key);
				up_.Add(key);
			}
			tapped_.Clear();
		}

		public static Vector3 acceleration { get; private set; }

		public static bool GetKeyDown(KeyCode key)
		{
			return down_.Contains(key);
		}

		public static bool GetKey(KeyCode key)
		{
			return held_.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return up_.Contains(key);
		}

		/// <summary>Host: the key goes down now and stays held until ReleaseKey.</summary>
		public static void PressKey(KeyCode key)
		{
			if (held_.Add(key))
				down_.Add(key);
		}

		/// <summary>Host: the key comes up now.</summary>
		public static void ReleaseKey(KeyCode key)
		{
			if (held_.Remove(key))
				up_.Add(key);
		}

		/// <summary>Host: the key is down for the coming frame and up on the one after.</summary>
		public static void TapKey(KeyCode key)
		{
			PressKey(key);
			tapped_.Add(key);
		}

		/// <summary>Host: the accelerometer reading (gravity in device axes, in g).</summary>
		public static void SetAcceleration(Vector3 value)
		{
			acceleration = value;
		}
	}
}
