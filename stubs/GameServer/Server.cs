// Stands in for the game's server and its patch server: one HttpListener on 127.0.0.1 that
// answers the game client's JSON POSTs (the paths, keys and codes NetworkManager uses) from players
// kept in a file (or in memory only, without one) and the game's own data file, draws its chances
// from a seeded generator, and serves the patch version, the file list and the bundle files. A plain
// stand-in, not the real server's rules.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace GameServer
{
	public partial class Server : IDisposable
	{
		delegate JsonObject Handler(Player _p, Req _req);

		readonly Tables tables_;
		readonly string bundleDir_;
		readonly int requestedPort_;
		readonly Dictionary<string, Handler> routes_ = new Dictionary<string, Handler>();
		// Paths answered before a login (no player needed).
		readonly HashSet<string> open_ = new HashSet<string> { "/connect", "/user/login", "/user/create", "/push/register" };
		// Paths that change no saved state (the players are not written after them).
		readonly HashSet<string> unsaved_ = new HashSet<string>();
		readonly Dictionary<long, Player> players_ = new Dictionary<long, Player>();
		readonly HashSet<string> orders_ = new HashSet<string>();
		readonly Random random_ = new Random(Seed);
		readonly object lock_ = new object();
		readonly string saveFile_;
		HttpListener listener_;
		long nextUuid_ = 1000001;

		/// <summary>The seed of the server's chances, so that the same requests get the same draws.</summary>
		public const int Seed = 3;

		/// <summary>What the patch server announces (tests may change them).</summary>
		public string AppVersion = "1.0.0";
		public string MinAppVersion = "1.0.0";
		public int PatchVersion = 1;
		public bool ServerDown;

		/// <summary>The server's clock (UTC); tests may move it.</summary>
		public Func<DateTimeOffset> Clock = () => DateTimeOffset.UtcNow;

		public int Port { get; private set; }
		/// <summary>"http://127.0.0.1:PORT/", the address to set on the client (serverUrl_).</summary>
		public string BaseUrl { get { return "http://127.0.0.1:" + Port + "/"; } }

		/// <param name="_sqlPath">the game's data file (GameData.sql)</param>
		/// <param name="_bundleDir">the shipped Bundles folder the patch server serves</param>
		/// <param name="_port">0 = any free port</param>
		/// <param name="_saveFile">the file the players are kept in (read here if it exists, written after each request); null keeps them in memory only</param>
		public Server(string _sqlPath, string _bundleDir, int _port = 0, string _saveFile = null)
		{
			tables_ = new Tables(_sqlPath);
			bundleDir_ = Path.GetFullPath(_bundleDir);
			requestedPort_ = _port;
			saveFile_ = _saveFile;
			AddRoutes();
			Load();
		}

		public void Start()
		{
			Port = requestedPort_;
			if (Port == 0)
			{
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				Port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			listener_ = new HttpListener();
			listener_.Prefixes.Add(BaseUrl);
			listener_.Start();
			Task.Run(Loop);
		}

		public void Stop()
		{
			if (listener_ == null) return;
			listener_.Close();
			listener_ = null;
		}

		public void Dispose()
		{
			Stop();
			tables_.Dispose();
		}

		async Task Loop()
		{
			HttpListener listener = listener_;
			while (listener.IsListening)
			{
				HttpListenerContext ctx;
				try { ctx = await listener.GetContextAsync(); }
				catch (Exception) { return; }
				try { Answer(ctx); }
				catch (Exception e) { Console.Error.WriteLine("GameServer: " + e); }
				finally { ctx.Response.Close(); }
			}
		}

		void Answer(HttpListenerContext _ctx)
		{
			string path = _ctx.Request.Url.AbsolutePath;
			if (path.StartsWith("/patch/"))
			{
				Patch(_ctx.Response, path.Substring("/patch/".Length));
				return;
			}

			string body;
			using (StreamReader reader = new StreamReader(_ctx.Request.InputStream, Encoding.UTF8))
				body = reader.ReadToEnd();

			JsonObject reply;
			lock (lock_)
			{
				reply = Dispatch(path, body);
				if (unsaved_.Contains(path) == false) Save();
			}
			Write(_ctx.Response, "application/json", Encoding.UTF8.GetBytes(reply.ToJsonString()));
		}

		JsonObject Dispatch(string _path, string _body)
		{
			try
			{
				Handler handler;
				if (routes_.TryGetValue(_path, out handler) == false) throw new Refusal(Result.ERR_INVALID_REQUEST);

				Req req = new Req(_body);
				Player p;
				players_.TryGetValue(req.Long("uuid"), out p);
				if (p == null && open_.Contains(_path) == false) throw new Refusal(Result.ERR_INVALID_REQUEST);
				if (p != null)
				{
					DailyReset(p);
					p.ChangedItems.Clear();
				}

				JsonObject reply = handler(p, req);
				reply["result"] = Result.Success;
				return reply;
			}
			catch (Refusal r)
			{
				return new JsonObject { ["result"] = r.Code };
			}
		}

		static void Write(HttpListenerResponse _response, string _type, byte[] _bytes)
		{
			_response.StatusCode = 200;
			_response.ContentType = _type;
			_response.ContentLength64 = _bytes.Length;
			_response.OutputStream.Write(_bytes, 0, _bytes.Length);
		}

		#region Patch server
		void Patch(HttpListenerResponse _response, string _what)
		{
			if (_what == "version")
			{
				JsonObject version = new JsonObject
				{
					["app_version"] = AppVersion,
					["min_app_version"] = MinAppVersion,
					["patch_version"] = PatchVersion,
					["server_down"] = ServerDown,
				};
				Write(_response, "application/json", Encoding.UTF8.GetBytes(version.ToJsonString()));
			}
			else if (_what == "list")
			{
				JsonArray files = new JsonArray();
				if (Directory.Exists(bundleDir_))
				{
					List<string> paths = new List<string>(Directory.GetFiles(bundleDir_, "*", SearchOption.AllDirectories));
					paths.Sort(StringComparer.Ordinal);
					foreach (string file in paths)
					{
						files.Add(new JsonObject
						{
							["name"] = Path.GetRelativePath(bundleDir_, file).Replace('\\', '/'),
							["size"] = new FileInfo(file).Length,
							["version"] = PatchVersion,
						});
					}
				}
				JsonObject list = new JsonObject { ["patch_version"] = PatchVersion, ["files"] = files };
				Write(_response, "application/json", Encoding.UTF8.GetBytes(list.ToJsonString()));
			}
			else if (_what.StartsWith("bundle/"))
			{
				string name = Uri.UnescapeDataString(_what.Substring("bundle/".Length));
				string file = Path.GetFullPath(Path.Combine(bundleDir_, name));
				if (file.StartsWith(bundleDir_ + Path.DirectorySeparatorChar) && File.Exists(file))
					Write(_response, "application/octet-stream", File.ReadAllBytes(file));
				else
					_response.StatusCode = 404;
			}
			else
			{
				_response.StatusCode = 404;
			}
		}
		#endregion

		#region Saved players
		class Saved
		{
			public long NextUuid;
			public List<Player> Players = new List<Player>();
			public HashSet<string> Orders = new HashSet<string>();
		}

		static readonly JsonSerializerOptions SaveOptions = new JsonSerializerOptions { IncludeFields = true };

		void Load()
		{
			if (saveFile_ == null || File.Exists(saveFile_) == false) return;
			Saved saved = JsonSerializer.Deserialize<Saved>(File.ReadAllText(saveFile_), SaveOptions);
			nextUuid_ = saved.NextUuid;
			foreach (Player p in saved.Players) players_.Add(p.Uuid, p);
			orders_.UnionWith(saved.Orders);
		}

		void Save()
		{
			if (saveFile_ == null) return;
			Saved saved = new Saved { NextUuid = nextUuid_, Players = new List<Player>(players_.Values), Orders = orders_ };
			File.WriteAllText(saveFile_, JsonSerializer.Serialize(saved, SaveOptions));
		}
		#endregion

		#region Time
		long Now { get { return Clock().ToUnixTimeSeconds(); } }
		long Today { get { return Now / 86400; } }
		/// <summary>Days since Monday (day 0 of the Unix clock was a Thursday).</summary>
		int Weekday { get { return (int)((Today + 3) % 7); } }
		/// <summary>Seconds to the end of the UTC day (at least 1), and to the end of the week (Monday 00:00).</summary>
		long ToDayEnd { get { return Math.Max(1, (Today + 1) * 86400 - Now); } }
		long ToWeekEnd { get { return (Today - Weekday + 7) * 86400 - Now; } }
		#endregion
	}

	/// <summary>A request body; a missing or ill-typed key refuses the request.</summary>
	internal class Req
	{
		readonly JsonObject json_;

		public Req(string _body)
		{
			try { json_ = JsonNode.Parse(_body).AsObject(); }
			catch (Exception) { throw new Refusal(Result.ERR_INVALID_REQUEST); }
		}

		/// <summary>The body as sent.</summary>
		public JsonObject Body { get { return json_; } }

		JsonValue Value(string _key)
		{
			JsonValue value = json_[_key] as JsonValue;
			if (value == null) throw new Refusal(Result.ERR_INVALID_REQUEST);
			return value;
		}

		public long Long(string _key)
		{
			double number;
			if (Value(_key).TryGetValue(out number) == false) throw new Refusal(Result.ERR_INVALID_REQUEST);
			return (long)number;
		}

		public int Int(string _key) { return (int)Long(_key); }

		public string Str(string _key)
		{
			string text;
			if (Value(_key).TryGetValue(out text) == false) throw new Refusal(Result.ERR_INVALID_REQUEST);
			return text;
		}

		public bool Bool(string _key)
		{
			bool flag;
			if (Value(_key).TryGetValue(out flag) == false) throw new Refusal(Result.ERR_INVALID_REQUEST);
			return flag;
		}
	}
}
