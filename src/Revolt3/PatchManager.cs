using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Boomlagoon.JSON;

namespace Revolt3
{
	/// <summary>
	/// Sits beside uDownload. Builds the table database from the shipped SQL file, then runs the
	/// patch: version check, download list, bundle downloads into persistentDataPath/Bundles, and
	/// the version file.
	/// </summary>
	public class PatchManager : MonoBehaviour
	{
		public delegate void PatchStateCallback(int _error, string _ErrorMsg = "");
		public delegate void VersionCheckCallback(int _error, int _count, long _totalSize, string _ErrorMsg = "");
		public delegate void DownloadCallback(int _error, int _count, int _totalCount, long _currentSize, long _totalSize, string _ErrorMsg = "");

		PatchStateCallback patchStateCallback_;
		VersionCheckCallback versionCheckCallback_;
		DownloadCallback downloadCallback_;
		DelegateDefault completeCallback_;

		int patchVersion_ = 0;
		long totalSize_ = 0;
		List<JSONObject> downloadList_ = new List<JSONObject>();

		/// <summary>
		/// The app version the patch server offers (shown when an update is optional).
		/// </summary>
		public string AppVersion { get; private set; }

		static string PatchUrl
		{
			get { return NetworkManager.Instance.serverUrl_ + "patch/"; }
		}

		static string VersionFilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "patch_version.txt"); }
		}

		/// <summary>
		/// The data file ships beside the program at MyData/Data/GameData.sql; the database is
		/// built from it into persistentDataPath on every start. Ends once NetworkManager knows
		/// whether the server answers, which uDownload checks next.
		/// </summary>
		public IEnumerator loadSqliteData()
		{
			string sqlPath = Path.Combine(System.AppContext.BaseDirectory, "MyData", "Data", "GameData.sql");
			string dbPath = Path.Combine(Application.persistentDataPath, "GameData.db");

			Directory.CreateDirectory(Application.persistentDataPath);
			MyData.Data.DataManager.BuildDatabase(sqlPath, dbPath);
			yield return null;

			MyData.Data.DataManager.LoadAll(dbPath);

			while (NetworkManager.Instance != null && NetworkManager.Instance.IsConnecting)
				yield return null;
		}

		public void StarPatch(PatchStateCallback _patchState, VersionCheckCallback _versionCheck, DownloadCallback _download, DelegateDefault _complete)
		{
			patchStateCallback_ = _patchState;
			versionCheckCallback_ = _versionCheck;
			downloadCallback_ = _download;
			completeCallback_ = _complete;

			StartCoroutine(CorPatchVersion());
		}

		static JSONObject ReadReply(WWW _www)
		{
			return string.IsNullOrEmpty(_www.error) ? JSONObject.Parse(_www.text) : null;
		}

		IEnumerator CorPatchVersion()
		{
			WWW www = new WWW(PatchUrl + "version");
			yield return www;

			JSONObject json = ReadReply(www);
			if (json == null)
			{
				patchStateCallback_((int)Constants.ePatchState.LoadError, string.IsNullOrEmpty(www.error) ? "Invalid patch version" : www.error);
				yield break;
			}

			AppVersion = json.GetString("app_version");
			patchVersion_ = (int)json.GetNumber("patch_version");

			System.Version local = new System.Version(string.Format("{0}.{1}.{2}", Constants.LocalGameVersion, Constants.LocalHighVersion, Constants.LocalLowVersion));
			Constants.ePatchState state = Constants.ePatchState.Download;

			if (json.ContainsKey("server_down") && json.GetBoolean("server_down"))
				state = Constants.ePatchState.ServerDown;
			else if (local < new System.Version(json.GetString("min_app_version")))
				state = Constants.ePatchState.GoToMarket;
			else if (local < new System.Version(AppVersion))
				state = Constants.ePatchState.ChoiceMarket;

			patchStateCallback_((int)state);
		}

		static int LocalPatchVersion()
		{
			int version;
			if (File.Exists(VersionFilePath) && int.TryParse(File.ReadAllText(VersionFilePath).Trim(), out version))
				return version;
			return 0;
		}

		/// <summary>
		/// Lists the bundles changed since the local patch version, and those missing here.
		/// </summary>
		public IEnumerator CreateDownLoadList()
		{
			WWW www = new WWW(PatchUrl + "list");
			yield return www;

			JSONObject json = ReadReply(www);
			if (json == null)
			{
				versionCheckCallback_(1, 0, 0, string.IsNullOrEmpty(www.error) ? "Invalid download list" : www.error);
				yield break;
			}

			patchVersion_ = (int)json.GetNumber("patch_version");
			int localVersion = LocalPatchVersion();

			downloadList_.Clear();
			totalSize_ = 0;

			JSONArray files = json.GetArray("files");
			for (int i = 0; i < files.Length; i++)
			{
				JSONObject file = files[i].Obj;
				if ((int)file.GetNumber("version") > localVersion || !File.Exists(Path.Combine(BundleMgr.DownloadPath, file.GetString("name"))))
				{
					downloadList_.Add(file);
					totalSize_ += (long)file.GetNumber("size");
				}
			}

			versionCheckCallback_(0, downloadList_.Count, totalSize_);
		}

		public void StartDownload()
		{
			StartCoroutine(CorDownload());
		}

		IEnumerator CorDownload()
		{
			long currentSize = 0;

			// The files download side by side; each is written in list order once all have answered.
			List<WWW> requests = new List<WWW>();
			foreach (JSONObject file in downloadList_)
				requests.Add(new WWW(PatchUrl + "bundle/" + string.Join("/", System.Array.ConvertAll(file.GetString("name").Split('/'), System.Uri.EscapeDataString))));
			while (requests.Exists(_www => !_www.isDone))
				yield return null;

			for (int i = 0; i < downloadList_.Count; i++)
			{
				string name = downloadList_[i].GetString("name");
				WWW www = requests[i];

				if (!string.IsNullOrEmpty(www.error))
				{
					downloadCallback_(1, i, downloadList_.Count, currentSize, totalSize_, name + " : " + www.error);
					yield break;
				}

				string path = Path.Combine(BundleMgr.DownloadPath, name);
				Directory.CreateDirectory(Path.GetDirectoryName(path));
				File.WriteAllBytes(path, www.bytes);

				currentSize += (long)downloadList_[i].GetNumber("size");
				downloadCallback_(0, i + 1, downloadList_.Count, currentSize, totalSize_);
			}

			CheckWriteVersionFile();

			if (completeCallback_ != null)
				completeCallback_();
		}

		/// <summary>
		/// Records the server's patch version once the bundles are up to date.
		/// </summary>
		public void CheckWriteVersionFile()
		{
			if (LocalPatchVersion() == patchVersion_)
				return;

			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(VersionFilePath, patchVersion_.ToString());
		}
	}
}
