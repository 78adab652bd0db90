using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using AssetBundles;

namespace Revolt3
{
	/// <summary>
	/// Loads assets from bundle files. The bundle of a load path is the path in lower case with
	/// ".dat" (e.g. "Map/Path/Track01_Normal" -> map/path/track01_normal.dat), taken from the
	/// downloaded bundles under persistentDataPath/Bundles, else from the ones shipped beside the
	/// program in Bundles/. A bundle stays loaded until the end of the frame of its UnloadAssetBundle.
	/// </summary>
	public class BundleMgr : MonoBehaviour
	{
		static BundleMgr ins_ = null;
		public static BundleMgr Ins
		{
			get
			{
				if (ins_ == null)
				{
					GameObject go = new GameObject("BundleMgr");
					DontDestroyOnLoad(go);
					ins_ = go.AddComponent<BundleMgr>();
				}
				return ins_;
			}
		}

		public static string DownloadPath
		{
			get { return Path.Combine(Application.persistentDataPath, "Bundles"); }
		}

		static string ShippedPath
		{
			get { return Path.Combine(System.AppContext.BaseDirectory, "Bundles"); }
		}

		Dictionary<string, AssetBundle> bundles_ = new Dictionary<string, AssetBundle>();

		static string BundleName(string _path)
		{
			string name = _path.Replace('\\', '/').ToLowerInvariant();
			return name.EndsWith(".dat") ? name : name + ".dat";
		}

		/// <summary>
		/// The asset a path names: its last part without ".dat".
		/// </summary>
		static string AssetName(string _path)
		{
			string name = _path.Replace('\\', '/');
			name = name.Substring(name.LastIndexOf('/') + 1);
			return name.EndsWith(".dat", System.StringComparison.OrdinalIgnoreCase) ? name.Substring(0, name.Length - 4) : name;
		}

		AssetBundle GetBundle(string _path)
		{
			string name = BundleName(_path);
			AssetBundle bundle;
			if (bundles_.TryGetValue(name, out bundle))
				return bundle;

			string file = Path.Combine(DownloadPath, name);
			if (File.Exists(file) == false)
				file = Path.Combine(ShippedPath, name);
			if (File.Exists(file) == false)
			{
				Debug.LogWarning("BundleMgr :: no bundle " + name);
				return null;
			}

			bundle = AssetBundle.LoadFromFile(file);
			if (bundle != null)
				bundles_[name] = bundle;
			return bundle;
		}

		/// <summary>
		/// Bundles loaded before a patch are let go, so the next loads read the new files.
		/// </summary>
		public IEnumerator Initialize()
		{
			UnloadAssetBundleAll();
			Directory.CreateDirectory(DownloadPath);
			yield return null;
		}

		public Object LoadAsset(string _path)
		{
			return LoadAsset(_path, AssetName(_path), typeof(Object));
		}

		public Object LoadAsset(string _path, System.Type _type)
		{
			return LoadAsset(_path, AssetName(_path), _type);
		}

		public Object LoadAsset(string _path, string _name, System.Type _type)
		{
			AssetBundle bundle = GetBundle(_path);
			return bundle == null ? null : bundle.LoadAsset(_name, _type);
		}

		public IEnumerator LoadAssetAsync(string _path, DelegateCallback<AssetBundleLoadAssetOperation> _callback, System.Type _type = null)
		{
			AssetBundle bundle = GetBundle(_path);
			AssetBundleRequest request = bundle == null ? null : bundle.LoadAssetAsync(AssetName(_path), _type ?? typeof(Object));
			if (request != null)
				yield return request;

			if (_callback != null)
				_callback(new AssetBundleLoadAssetOperation(request));
		}

		/// <summary>
		/// Sets the car's icon (Constants.PrefabPath.CarIcon + _iconName) on _tex and calls
		/// _callback; with _async the icon comes on a later frame.
		/// </summary>
		public void LoadCarIcon(MyUITexture _tex, string _iconName, DelegateDefault _callback, bool _async)
		{
			string path = Values.MakeString(Constants.PrefabPath.CarIcon, _iconName);

			if (_async)
			{
				StartCoroutine(LoadAssetAsync(path, (_request) => SetCarIcon(_tex, _request.GetAsset<Texture>(), path, _callback), typeof(Texture)));
			}
			else
			{
				SetCarIcon(_tex, LoadAsset(path, typeof(Texture)) as Texture, path, _callback);
			}
		}

		void SetCarIcon(MyUITexture _tex, Texture _icon, string _path, DelegateDefault _callback)
		{
			if (_tex != null)
				_tex.mainTexture = _icon;

			UnloadAssetBundle(_path, false);

			if (_callback != null)
				_callback();
		}

		public static void UnloadAssetBundle(string _path, bool _unloadAllLoadedObjects)
		{
			if (ins_ == null)
				return;

			string name = BundleName(_path);
			if (ins_.bundles_.ContainsKey(name))
				ins_.StartCoroutine(ins_.UnloadAtEndOfFrame(name, _unloadAllLoadedObjects));
		}

		// The callers instantiate the asset right after unloading its bundle, and may load it again
		// in the same frame, so the bundle goes at the end of the frame.
		IEnumerator UnloadAtEndOfFrame(string _name, bool _unloadAllLoadedObjects)
		{
			yield return new WaitForEndOfFrame();
			AssetBundle bundle;
			if (bundles_.TryGetValue(_name, out bundle))
			{
				bundles_.Remove(_name);
				bundle.Unload(_unloadAllLoadedObjects);
			}
		}

		public static void UnloadAssetBundleAll()
		{
			if (ins_ == null)
				return;

			foreach (AssetBundle bundle in ins_.bundles_.Values)
				bundle.Unload(false);
			ins_.bundles_.Clear();
		}
	}
}
