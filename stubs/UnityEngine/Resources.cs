// Stand-in for the engine's Resources: Load reads the prefab description <path>.prefab under the
// resources folder (format: PrefabReader.cs) and returns the prefab asset (or the component of the
// asked type on its root); a TextAsset comes from <path>.txt or <path>.bytes; any other art type
// (textures, materials, fonts, sounds) is a blank placeholder named after the path's last part.
// Loaded assets are cached and are not live until instantiated.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public class ResourceRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, GameObject> s_Prefabs = new Dictionary<string, GameObject>();
		static readonly Dictionary<(string, Type), Object> s_Assets = new Dictionary<(string, Type), Object>();

		internal static string Root
		{
			get { return EngineHost.ResourcesRoot ?? Path.Combine(AppContext.BaseDirectory, "Resources"); }
		}

		internal static void Clear()
		{
			s_Prefabs.Clear();
			s_Assets.Clear();
		}

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			Type type = systemTypeInstance ?? typeof(Object);
			path = path.Replace('\\', '/').Trim('/');
			if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				GameObject prefab = LoadPrefab(path);
				if (prefab != null)
					return typeof(Component).IsAssignableFrom(type) ? prefab.GetComponent(type) : prefab;
				if (type != typeof(Object))
					return null;
			}
			if (s_Assets.TryGetValue((path, type), out Object cached) && cached != null)
				return cached;
			Object asset = LoadArt(path, type);
			if (asset != null)
				s_Assets[(path, type)] = asset;
			return asset;
		}

		/// <summary>Done at once: the asset is loaded when the request is made.</summary>
		public static ResourceRequest LoadAsync<T>(string path) where T : Object
		{
			ResourceRequest request = new ResourceRequest { asset = Load(path, typeof(T)) };
			request.Complete();
			return request;
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			AsyncOperation op = new AsyncOperation();
			op.Complete();
			return op;
		}

		/// <summary>Every object of the type: live or asset, active or not.</summary>
		public static T[] FindObjectsOfTypeAll<T>() where T : Object
		{
			List<T> list = new List<T>();
			foreach (Object o in Engine.FindAll(typeof(T)))
				list.Add((T)o);
			return list.ToArray();
		}

		static GameObject LoadPrefab(string path)
		{
			if (s_Prefabs.TryGetValue(path, out GameObject prefab) && !Object.IsNull(prefab))
				return prefab;
			string file = FindFile(path + ".prefab");
			if (file == null)
				return null;
			string[] lines = File.ReadAllLines(file);
			PrefabReader.Node node = PrefabReader.Parse(lines, 0, lines.Length, file);
			if (node == null)
				return null;
			return PrefabReader.BuildPrefab(node, file, root => s_Prefabs[path] = root);
		}

		/// <summary>The file under the resources folder, matching names without regard to case if need be.</summary>
		static string FindFile(string relative)
		{
			string dir = Root;
			string exact = Path.Combine(dir, relative);
			if (File.Exists(exact))
				return exact;
			string[] parts = relative.Split('/');
			for (int i = 0; i < parts.Length; i++)
			{
				if (!Directory.Exists(dir))
					return null;
				string next = null;
				IEnumerable<string> entries = i == parts.Length - 1 ? Directory.EnumerateFiles(dir) : Directory.EnumerateDirectories(dir);
				foreach (string entry in entries)
				{
					if (string.Equals(Path.GetFileName(entry), parts[i], StringComparison.OrdinalIgnoreCase))
					{
						next = entry;
						break;
					}
				}
				if (next == null)
					return null;
				dir = next;
			}
			return dir;
		}

		static Object LoadArt(string path, Type type)
		{
			Type textType = typeof(Object).Assembly.GetType("UnityEngine.TextAsset");
			if (textType != null && type.IsAssignableFrom(textType))
			{
				string txt = FindFile(path + ".txt");
				string bin = txt == null ? FindFile(path + ".bytes") : null;
				if (txt == null && bin == null)
					return null;
				byte[] bytes = File.ReadAllBytes(txt ?? bin);
				return MakeTextAsset(textType, Path.GetFileName(path), bytes);
			}
			if (type == typeof(Object))
				return null;
			return MakePlaceholder(type, Path.GetFileName(path));
		}

		/// <summary>A blank art object of the type (or of its first concrete subclass) with that name.</summary>
		internal static Object MakePlaceholder(Type type, string name)
		{
			if (typeof(Component).IsAssignableFrom(type) || type == typeof(GameObject))
				return null;
			Type concrete = type;
			if (type.IsAbstract)
				concrete = Array.Find(type.Assembly.GetTypes(), t => type.IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null);
			if (concrete == null)
				return null;
			Object o = (Object)Activator.CreateInstance(concrete, true);
			o.name = name;
			return o;
		}

		/// <summary>A TextAsset holding the bytes (and their UTF-8 text), set through its text/bytes members.</summary>
		internal static Object MakeTextAsset(Type textType, string name, byte[] bytes)
		{
			Object asset = (Object)Activator.CreateInstance(textType, true);
			asset.name = name;
			string text = new UTF8Encoding(false).GetString(bytes);
			if (text.Length > 0 && text[0] == '\uFEFF')
				text = text.Substring(1);
			SetMember(asset, "text", text);
			SetMember(asset, "bytes", bytes);
			return asset;
		}

		static void SetMember(object target, string name, object value)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				PropertyInfo p = t.GetProperty(name, flags | BindingFlags.DeclaredOnly);
				if (p != null && p.GetSetMethod(true) != null && p.PropertyType.IsInstanceOfType(value))
				{
					p.SetValue(target, value);
					return;
				}
				foreach (FieldInfo f in t.GetFields(flags | BindingFlags.DeclaredOnly))
				{
					if (f.FieldType.IsInstanceOfType(value) && f.Name.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0)
					{
						f.SetValue(target, value);
						return;
					}
				}
			}
		}
	}
}
