// Stand-ins for the engine's art assets: textures, render textures, materials, shaders and fonts.
// Nothing is drawn; they are blank placeholders that keep the values the game sets on them.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D()
		{
		}

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>Takes the size from a PNG header; other data leaves the size as it was.
		/// Returns false for empty data.</summary>
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length == 0) return false;
			if (data.Length >= 24 && data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G')
			{
				width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
				height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			}
			return true;
		}
	}

	public class RenderTexture : Texture
	{
	}

	public class Shader : Object
	{
		/// <summary>Returns a placeholder shader carrying the asked name.</summary>
		public static Shader Find(string name)
		{
			return new Shader { name = name };
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, float> floats_ = new Dictionary<string, float>();
		readonly Dictionary<string, Texture> textures_ = new Dictionary<string, Texture>();

		public Shader shader { get; set; }
		public int renderQueue { get; set; } = 2000;

		public Material()
		{
		}

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		/// <summary>Copies another material's shader and values.</summary>
		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			renderQueue = source.renderQueue;
			foreach (var kv in source.floats_) floats_[kv.Key] = kv.Value;
			foreach (var kv in source.textures_) textures_[kv.Key] = kv.Value;
		}

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public void SetFloat(string propertyName, float value) { floats_[propertyName] = value; }
		public float GetFloat(string propertyName) { return floats_.TryGetValue(propertyName, out var v) ? v : 0f; }
		public void SetTexture(string propertyName, Texture value) { textures_[propertyName] = value; }
		Texture GetTexture(string propertyName) { return textures_.TryGetValue(propertyName, out var t) ? t : null; }
	}

	public class ProceduralMaterial : Material
	{
	}

	public class Font : Object
	{
	}
}
