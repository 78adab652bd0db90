// Stand-in for the engine's AssetBundle: a bundle file is plain text holding several assets, each
// starting with a line "=== AssetName". The lines after it describe a prefab in the format of
// PrefabReader.cs; "=== AssetName : Type" instead names an art asset of that engine type (a blank
// placeholder; for TextAsset the lines after it are its text). Loaded assets are prefab assets, not
// live until instantiated. As in the engine, a file cannot be loaded again while its bundle is
// loaded, and Unload(true) destroys the assets loaded from it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class AssetBundleRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}

	public class AssetBundle : Object
	{
		sealed class Entry
		{
			public string Name;
			public string ArtType;
			public int Start;
			public int End;
			public Object Loaded;
		}

		static readonly Dictionary<string, AssetBundle> s_Open = new Dictionary<string, AssetBundle>();

		readonly List<Entry> m_Entries = new List<Entry>();
		readonly List<string> m_Lines = new List<string>();
		readonly List<Object> m_LoadedObjects = new List<Object>();
		string m_Path;
		bool m_Unloaded;

		AssetBundle()
		{
		}

		internal static void Clear()
		{
			s_Open.Clear();
		}

		/// <summary>Null when the file is missing, or when a bundle from this file is still loaded.</summary>
		public static AssetBundle LoadFromFile(string path)
		{
			string full = Path.GetFullPath(path);
			if (!File.Exists(full))
			{
				Engine.LogError("Unable to open archive file: " + path);
				return null;
			}
			if (s_Open.ContainsKey(full))
			{
				Engine.LogError("The AssetBundle '" + path + "' can't be loaded because another AssetBundle with the same files is already loaded.");
				return null;
			}
			AssetBundle bundle = FromText(File.ReadAllText(full));
			bundle.name = Path.GetFileName(path);
			bundle.m_Path = full;
			s_Open[full] = bundle;
			return bundle;
		}

		/// <summary>A bundle from the text of a bundle file (WWW.assetBundle uses it).</summary>
		public static AssetBundle FromText(string text)
		{
			AssetBundle bundle = new AssetBundle();
			bundle.name = "";
			using (StringReader reader = new StringReader(text))
			{
				string line;
				while ((line = reader.ReadLine()) != null)
					bundle.m_Lines.Add(line);
			}
			Entry current = null;
			for (int i = 0; i < bundle.m_Lines.Count; i++)
			{
				string line = bundle.m_Lines[i];
				if (line.StartsWith("==="))
				{
					if (current != null)
						current.End = i;
					string head = line.Substring(3).Trim();
					int colon = head.IndexOf(':');
					current = new Entry { Start = i + 1, End = bundle.m_Lines.Count };
					current.Name = (colon < 0 ? head : head.Substring(0, colon)).Trim();
					current.ArtType = colon < 0 ? null : head.Substring(colon + 1).Trim();
					bundle.m_Entries.Add(current);
				}
				else if (current == null && line.Trim().Length > 0 && !line.TrimStart().StartsWith("#"))
				{
					throw new FormatException("bundle line " + (i + 1) + ": expected '=== AssetName' before any asset");
				}
			}
			return bundle;
		}

		public string[] GetAllAssetNames()
		{
			return m_Entries.ConvertAll(e => e.Name).ToArray();
		}

		public bool Contains(string name)
		{
			return Find(name) != null;
		}

		public Object LoadAsset(string name)
		{
			return LoadAsset(name, typeof(Object));
		}

		public T LoadAsset<T>(string name) where T : Object
		{
			return LoadAsset(name, typeof(T)) as T;
		}

		/// <summary>The prefab (or the component of the type on its root), or the art asset, by name.</summary>
		public Object LoadAsset(string name, Type type)
		{
			if (m_Unloaded)
				return null;
			Entry e = Find(name);
			return e == null ? null : Load(e, type ?? typeof(Object));
		}

		public Object[] LoadAllAssets()
		{
			List<Object> list = new List<Object>();
			foreach (Entry e in m_Entries)
			{
				Object o = m_Unloaded ? null : Load(e, typeof(Object));
				if (o != null)
					list.Add(o);
			}
			return list.ToArray();
		}

		public AssetBundleRequest LoadAssetAsync(string name)
		{
			return LoadAssetAsync(name, typeof(Object));
		}

		public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object
		{
			return LoadAssetAsync(name, typeof(T));
		}

		/// <summary>Done at once.</summary>
		public AssetBundleRequest LoadAssetAsync(string name, Type type)
		{
			AssetBundleRequest request = new AssetBundleRequest { asset = LoadAsset(name, type) };
			request.Complete();
			return request;
		}

		/// <summary>Frees the bundle; with true the assets loaded from it are destroyed too (instances stay).</summary>
		public void Unload(bool unloadAllLoadedObjects)
		{
			if (m_Unloaded)
				return;
			m_Unloaded = true;
			if (m_Path != null)
				s_Open.Remove(m_Path);
			if (unloadAllLoadedObjects)
			{
				foreach (Object o in m_LoadedObjects)
					DestroyAsset(o);
			}
			m_LoadedObjects.Clear();
			m_Destroyed = true;
		}

		static void DestroyAsset(Object o)
		{
			o.m_Destroyed = true;
			if (o is GameObject go)
				foreach (Component c in go.GetComponentsInChildren<Component>(true))
				{
					c.m_Destroyed = true;
					c.m_GameObject.m_Destroyed = true;
				}
		}

		/// <summary>By asset name, without regard to case; a path or a name with an extension matches its last part.</summary>
		Entry Find(string name)
		{
			if (name == null)
				return null;
			string key = Simple(name);
			foreach (Entry e in m_Entries)
				if (string.Equals(e.Name, name, StringComparison.OrdinalIgnoreCase) || string.Equals(Simple(e.Name), key, StringComparison.OrdinalIgnoreCase))
					return e;
			return null;
		}

		static string Simple(string name)
		{
			string last = name.Replace('\\', '/');
			last = last.Substring(last.LastIndexOf('/') + 1);
			int dot = last.LastIndexOf('.');
			return dot > 0 ? last.Substring(0, dot) : last;
		}

		Object Load(Entry e, Type type)
		{
			if (e.Loaded == null || Object.IsNull(e.Loaded))
			{
				e.Loaded = null;
				if (e.ArtType == null)
				{
					string source = (string.IsNullOrEmpty(name) ? "bundle" : name) + " (" + e.Name + ")";
					PrefabReader.Node node = PrefabReader.Parse(m_Lines, e.Start, e.End, source);
					if (node != null)
						PrefabReader.BuildPrefab(node, source, root => e.Loaded = root);
				}
				else
				{
					Type art = typeof(Object).Assembly.GetType("UnityEngine." + e.ArtType) ?? PrefabTypes(e.ArtType);
					if (art == null)
						throw new FormatException("bundle asset '" + e.Name + "': unknown type " + e.ArtType);
					if (art.Name == "TextAsset")
					{
						string text = string.Join("\n", m_Lines.GetRange(e.Start, e.End - e.Start));
						e.Loaded = Resources.MakeTextAsset(art, e.Name, Encoding.UTF8.GetBytes(text));
					}
					else
					{
						e.Loaded = Resources.MakePlaceholder(art, e.Name);
					}
				}
				if (e.Loaded != null)
					m_LoadedObjects.Add(e.Loaded);
			}
			Object asset = e.Loaded;
			if (asset is GameObject go)
			{
				if (typeof(Component).IsAssignableFrom(type))
					return go.GetComponent(type);
				return type.IsInstanceOfType(go) ? go : null;
			}
			return asset != null && type.IsInstanceOfType(asset) ? asset : null;
		}

		static Type PrefabTypes(string name)
		{
			foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name);
				if (t != null && typeof(Object).IsAssignableFrom(t))
					return t;
			}
			return null;
		}
	}
}
