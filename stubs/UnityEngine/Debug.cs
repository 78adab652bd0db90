// Stand-in for the engine's Debug (UnityEngine.Debug): messages go to standard error, so they do not
// mix with the screen print on standard output. The game's own global Debug (src/Debug.cs) takes most
// calls; this one serves code that imports UnityEngine inside a namespace.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static bool developerConsoleVisible
		{
			get { return false; }
		}

		public static bool isDebugBuild
		{
			get { return false; }
		}

		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.Error.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine("Error: " + message);
		}
	}
}
