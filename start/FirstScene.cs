using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using Revolt3;

/// <summary>
/// The host's part of the first scene: what the engine would load from the scene file. The start
/// and the tests build it through this class. The UI root (camera, main, sub, tooltip and
/// screen-out roots, fade, wait overlay, exit menu) is the prefab Resources/Scene/UIRoot, the
/// billing manager the prefab Resources/Scene/IABMgr; the other managers carry no references and
/// are added here. Online, the game-server stand-in runs on 127.0.0.1 and NetworkManager points at it;
/// it keeps its players in the data folder and reads the device's date.
/// </summary>
public static class FirstScene
{
	// Where the device's date is kept with its data (see Clear).
	const string DeviceDateFile = "device_date.txt";

	/// <summary>The game-server stand-in of the last Build (null when offline).</summary>
	public static GameServer.Server Server { get; private set; }

	/// <summary>
	/// Clears the engine, starts the server (unless offline: then the address answers nothing) and
	/// builds the scene; its Start messages run with the first frame. skipTutorial is the game
	/// manager's own switch that marks the tutorial cleared. Given another start's server address
	/// ("http://127.0.0.1:PORT/"), the game uses that server and none is started.
	/// </summary>
	public static void Build(string dataPath, bool offline = false, bool skipTutorial = false, string server = null)
	{
		Clear(dataPath);
		AosBillingPlugin.Register();

		string serverUrl = server;
		if (offline)
		{
			serverUrl = "http://127.0.0.1:" + FreePort() + "/";
		}
		else if (server == null)
		{
			Server = new GameServer.Server(Path.Combine(AppContext.BaseDirectory, "MyData", "Data", "GameData.sql"),
				Path.Combine(AppContext.BaseDirectory, "Bundles"), 0, Path.Combine(dataPath, "GameServer.json"));
			Server.Clock = () => new DateTimeOffset(EngineHost.DeviceNow);
			Server.Start();
			serverUrl = Server.BaseUrl;
		}

		GameObject userData = new GameObject("UserData");
		userData.tag = Constants.Tag.UserData;
		userData.AddComponent<Revolt3.User.Data>();

		GameManager game = Add<GameManager>();
		if (skipTutorial)
		{
			SetField(game, "SkipTutorial_", true);
		}
		Add<ResourceManager>();
		Add<LobbyManager>();
		Add<CarManager>();
		Add<LightManager>();
		Add<MapManager>();
		Add<CameraManager>();
		Add<ReplayMgr>();
		Add<NetworkManager>().serverUrl_ = serverUrl;
		UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Scene/IABMgr")).name = "IABMgr";
		UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Scene/UIRoot")).name = "UIRoot";
	}

	/// <summary>
	/// An empty scene: no objects, the clock at 0, no server; the device's data in dataPath. The
	/// device's date goes on from where the last scene on that data left it, if that is later than now.
	/// </summary>
	public static void Clear(string dataPath)
	{
		Stop();
		EngineHost.Reset();
		Application.SetPersistentDataPath(dataPath);
		Directory.CreateDirectory(dataPath);
		Application.IsQuitRequested = false;
		DateClass.Clock = () => EngineHost.DeviceNow;
		string date = Path.Combine(dataPath, DeviceDateFile);
		if (File.Exists(date))
		{
			DateTime last = DateTime.Parse(File.ReadAllText(date), null, System.Globalization.DateTimeStyles.RoundtripKind);
			if (last > EngineHost.DeviceStart)
			{
				EngineHost.DeviceStart = last;
			}
		}
	}

	/// <summary>Stops the server stand-in of the last Build and keeps the device's date with its data.</summary>
	public static void Stop()
	{
		if (Server != null)
		{
			Server.Dispose();
			Server = null;
		}
		if (Directory.Exists(Application.persistentDataPath))
		{
			File.WriteAllText(Path.Combine(Application.persistentDataPath, DeviceDateFile), EngineHost.DeviceNow.ToString("o"));
		}
	}

	static T Add<T>() where T : Component
	{
		return new GameObject(typeof(T).Name).AddComponent<T>();
	}

	static void SetField(object target, string name, object value)
	{
		target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
	}

	static int FreePort()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	/// <summary>
	/// A screen is an object that carries one of the game's UI bases (UISystem.UIBase), or the
	/// exit menu or wait overlay while shown.
	/// </summary>
	public static bool IsScreen(GameObject go)
	{
		var parent = go.transform.parent;
		if (parent != null && (parent.GetComponent<UISystem.uExitMenu>() != null || parent.GetComponent<UISystem.uWating>() != null)) {
			return true;
		}
		foreach (var c in go.GetComponents<Component>()) {
			for (var t = c.GetType(); t != null; t = t.BaseType) {
				if (t.FullName == "UISystem.UIBase") {
					return true;
				}
			}
		}
		return false;
	}
}
