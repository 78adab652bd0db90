// Stand-in for the engine's SystemInfo and UnityEngine.Rendering.GraphicsDeviceType: facts about the
// device. The graphics API is settable by the host (default OpenGLES3); the unique identifier is made
// once and kept in a file under Application.persistentDataPath, so it is stable per data folder.
using System;
using System.IO;

namespace UnityEngine.Rendering
{
	public enum GraphicsDeviceType
	{
		OpenGLES2,
		OpenGLES3,
	}
}

namespace UnityEngine
{
	public static class SystemInfo
	{
		public static Rendering.GraphicsDeviceType graphicsDeviceType { get; set; } = Rendering.GraphicsDeviceType.OpenGLES3;

		public static string deviceUniqueIdentifier
		{
			get
			{
				string path = Path.Combine(Application.persistentDataPath, "device_id");
				if (File.Exists(path))
					return File.ReadAllText(path).Trim();
				string id = Guid.NewGuid().ToString("N");
				Directory.CreateDirectory(Application.persistentDataPath);
				File.WriteAllText(path, id);
				return id;
			}
		}
	}
}
