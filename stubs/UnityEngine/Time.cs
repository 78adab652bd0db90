// Stand-in for the engine's Time: a simulated clock advanced only by EngineHost.Frame, so runs are
// repeatable. Inside FixedUpdate, time and deltaTime are those of the fixed step, as in the engine.
namespace UnityEngine
{
	public static class Time
	{
		internal static double s_Time;
		internal static double s_FixedTime;
		internal static double s_UnscaledTime;
		internal static float s_DeltaTime;
		internal static float s_UnscaledDeltaTime;
		internal static int s_FrameCount;
		internal static bool s_InFixedStep;
		static float s_TimeScale = 1f;
		static float s_FixedDeltaTime = 0.02f;

		/// <summary>Game seconds since the start (scaled by timeScale).</summary>
		public static float time
		{
			get { return (float)(s_InFixedStep ? s_FixedTime : s_Time); }
		}

		public static float deltaTime
		{
			get { return s_InFixedStep ? s_FixedDeltaTime : s_DeltaTime; }
		}

		public static float fixedDeltaTime
		{
			get { return s_FixedDeltaTime; }
			set { s_FixedDeltaTime = value > 0f ? value : s_FixedDeltaTime; }
		}

		public static float timeScale
		{
			get { return s_TimeScale; }
			set { s_TimeScale = value < 0f ? 0f : value; }
		}

		public static float unscaledTime
		{
			get { return (float)s_UnscaledTime; }
		}

		public static float unscaledDeltaTime
		{
			get { return s_UnscaledDeltaTime; }
		}

		/// <summary>Simulated too: the sum of all frame steps, regardless of timeScale.</summary>
		public static float realtimeSinceStartup
		{
			get { return (float)s_UnscaledTime; }
		}

		public static int frameCount
		{
			get { return s_FrameCount; }
		}

		internal static void Reset()
		{
			s_Time = s_FixedTime = s_UnscaledTime = 0;
			s_DeltaTime = s_UnscaledDeltaTime = 0f;
			s_FrameCount = 0;
			s_InFixedStep = false;
			s_TimeScale = 1f;
			s_FixedDeltaTime = 0.02f;
		}

		internal static void BeginFrame(float dt)
		{
			s_FrameCount++;
			s_UnscaledDeltaTime = dt;
			s_UnscaledTime += dt;
			s_DeltaTime = dt * s_TimeScale;
			s_Time += s_DeltaTime;
		}
	}
}
