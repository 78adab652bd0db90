/*
 * Client for the game server; it lives across scene loads. Every request method builds a JSON body
 * and passes it to Send, whose coroutine adds the session uuid and posts it. The reply then goes
 * either straight to the caller, through Apply (user data saved, error popup on failure), or
 * through a handler written for that request. Session state is uuid_, pid and IsConnected:
 * LoggedIn sets them after a login or account creation, and InitData clears them. Awake resets the
 * session, then Start runs the connection check unless connectServer_ is already false.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Boomlagoon.JSON;
using MyData.Data;
using UISystem;
using Revolt3.Mode;
using Revolt3.UI.Ranking;

namespace Revolt3
{
	/// <summary>
	/// The game server client. Each request is a POST of a JSON object to serverUrl_ + path, sent
	/// through WWW in a coroutine; each reply is a JSON object whose "result" number becomes a
	/// HttpResult.
	/// </summary>
	public class NetworkManager : MonoBehaviour
	{
		/// <summary>
		/// 0 means success. -1 is produced locally when no usable reply arrived, and the 7xxxx
		/// values come from the server's "result" field. Since the reply number is cast straight to
		/// this type, a number not listed here passes through as a bare value.
		/// </summary>
		public enum HttpResult
		{
			Success = 0,
			/// <summary>
			/// An alias with the same value as Success, so either name compares equal.
			/// </summary>
			HTTP_RESULT_OK = Success,

			ERR_NETWORK = -1,

			ERR_INVALID_REQUEST = 70001,
			ERR_NOT_FOUND_USER = 70002,
			ERR_PASSWORD_FAIL = 70003,
			ERR_DUPLICATED_ID = 70004,
			ERR_DUPLICATED_NICKNAME = 70005,
			ERR_NOT_ENOUGH_GOLD = 70006,
			ERR_NOT_ENOUGH_GEM = 70007,
			ERR_NOT_ENOUGH_BP = 70008,
			ERR_NOT_ENOUGH_BATTERY = 70009,
			ERR_NOT_ENOUGH_TICKET = 70010,
			ERR_NOT_ENOUGH_MATERIAL = 70011,
			HTTP_RESULT_DUPLICATED_ORDER_ID = 70012,
			ERR_INVALID_TOKEN = 70013,
			ERR_SOLD_OUT = 70014,
			ERR_NOT_ENOUGH_REFRESH = 70015,
			ERR_NOT_ENOUGH_VEHICLE_CONDITION_TO_CAMPAIGN = 70016,
			ERR_NOT_ENTER_CAMPAING_LEVEL = 70017,
			ERR_NOT_OPEN_STAGE = 70018,
			ERR_MAX_LEVEL = 70019,
			ERR_NOT_HAVE_CAR = 70020,
			ERR_ALREADY_HAVE_CAR = 70021,
			ERR_INVALID_COUPON = 70022,
			ERR_USED_COUPON = 70023,
			ERR_ALREADY_BIND = 70024,
			ERR_FREE_DRAW_NOT_READY = 70025,
		}

		public enum eServerType
		{
			Dev,
			QA,
			Live,
		}

		public delegate void onCallBack(HttpResult _err, JSONObject _json);
		public delegate void CallbackResult(HttpResult _err, string _ErrorMsg = "");
		public delegate void onResult(HttpResult _err);
		/// <summary>
		/// Called with the tab, the rank type actually sent and the force flag of the request.
		/// </summary>
		public delegate void onRankingCallBack(HttpResult _err, int _Index, int _SubIndex, bool bForceUpdate);
		/// <summary>
		/// peer is null on failure; error is the HttpResult as an int.
		/// </summary>
		public delegate void onRoomJoin(StateObject peer, int error);

		/// <summary>
		/// Set in Awake and null before any instance has woken.
		/// </summary>
		static NetworkManager instance_ = null;
		public static NetworkManager Instance { get { return instance_; } }

		/// <summary>
		/// Server address with a trailing '/'; the first scene sets it. The patch server is under
		/// its "patch/".
		/// </summary>
		public string serverUrl_ = "http://127.0.0.1:52800/";
		[SerializeField]
		private eServerType serverType_ = eServerType.Dev;

		/// <summary>
		/// True while the game plays against the server. The first scene may clear it to play
		/// offline; the connection check in Start clears it when the server does not answer.
		/// </summary>
		public bool connectServer_ = true;

		/// <summary>
		/// The platform the player logged in with (Constants.guest, facebook or wegoi).
		/// </summary>
		public string pid { get; private set; }
		/// <summary>
		/// True once a login or account creation has succeeded.
		/// </summary>
		public bool IsConnected { get; private set; }
		/// <summary>
		/// True until the connection check of Start has its answer.
		/// </summary>
		public bool IsConnecting { get; private set; }

		public eServerType ServerType { get { return serverType_; } }

		/// <summary>
		/// Zero until LoggedIn. CorSend adds it to every body, so login and create requests carry
		/// 0.
		/// </summary>
		long uuid_ = 0;

		public bool IsLive()
		{
			return serverType_ == eServerType.Live;
		}

		/// <summary>
		/// DontDestroyOnLoad keeps the session across scenes. IsConnecting stays true until Start's
		/// check has its reply.
		/// </summary>
		void Awake()
		{
			instance_ = this;
			DontDestroyOnLoad(gameObject);
			IsConnecting = true;
			InitData();
		}

		void Start()
		{
			if (connectServer_ == false)
			{
				IsConnecting = false;
				return;
			}

			// Any failure, including no reply at all, switches the game to offline play.
			Send("/connect", new JSONObject(), (_err, _json) =>
			{
				connectServer_ = _err == HttpResult.Success;
				IsConnecting = false;
			});
		}

		/// <summary>
		/// Logout: the session is forgotten until the next login.
		/// </summary>
		public void InitData()
		{
			uuid_ = 0;
			pid = string.Empty;
			IsConnected = false;
		}

		#region Request
		/// <summary>
		/// Each request runs its own coroutine, so several can be in flight at once, and their
		/// callbacks run in reply order, not call order.
		/// </summary>
		void Send(string _path, JSONObject _body, onCallBack _done)
		{
			StartCoroutine(CorSend(_path, _body, _done));
		}

		IEnumerator CorSend(string _path, JSONObject _body, onCallBack _done)
		{
			// The uuid is written into the caller's body object itself.
			_body.Add("uuid", uuid_);

			Dictionary<string, string> headers = new Dictionary<string, string>();
			headers["Content-Type"] = "application/json";

			// The leading '/' is trimmed because serverUrl_ already ends with one, so
			// "/user/login" becomes serverUrl_ + "user/login".
			WWW www = new WWW(serverUrl_ + _path.TrimStart('/'), Encoding.UTF8.GetBytes(_body.ToString()), headers);
			yield return www;

			HttpResult result = HttpResult.ERR_NETWORK;
			// A transport error, an unparsable reply or a reply without "result" leaves
			// ERR_NETWORK with an empty object. Callbacks therefore always receive a non-null
			// JSONObject.
			JSONObject json = string.IsNullOrEmpty(www.error) ? JSONObject.Parse(www.text) : null;
			if (json != null && json.ContainsKey("result"))
				result = (HttpResult)(int)json.GetNumber("result");
			else
				json = new JSONObject();

			if (result != HttpResult.Success)
				Debug.LogWarning("NetworkManager " + _path + " : " + result + (www.error != null ? " (" + www.error + ")" : ""));

			// The callback runs on every outcome, success or failure.
			_done(result, json);
		}

		/// <summary>
		/// Every user-data block the reply carries goes to User.Data, and the offline copy is saved.
		/// </summary>
		void ApplyUserData(JSONObject _json)
		{
			// The general blocks are applied first, then money, then the cargo list rebuild when
			// cars or inventory came back. Save runs last, so the stored copy includes all of
			// them.
			User.Data data = GameManager.Instance.UserData;

			data.FromJsonObject(_json);
			data.FromJsonObjectChangeMoney(_json);
			if (_json.ContainsKey("car") || _json.ContainsKey("inven"))
				data.InitCargoList();

			data.Save();
		}

		/// <summary>
		/// For requests whose callers only wait for success: the blocks are applied and _success
		/// runs; a refusal opens the error popup.
		/// </summary>
		onCallBack Apply(DelegateDefault _success)
		{
			// On failure nothing is applied and _success never runs, so a caller waiting on it
			// gets no call; only the popup shows.
			return (_err, _json) =>
			{
				if (_err == HttpResult.Success)
				{
					ApplyUserData(_json);
					if (_success != null)
						_success();
				}
				else
				{
					OpenErrorPopup(_err);
				}
			};
		}

		/// <summary>
		/// A popup's request that found the server unreachable opens the connection box; a refusal
		/// opens the error popup.
		/// </summary>
		void OpenErrorPopup(HttpResult _err)
		{
			if (_err == HttpResult.ERR_NETWORK)
				StartCoroutine(CorOpenConnectionError());
			else
				UIManager.OpenErrorPopup(_err);
		}

		/// <summary>
		/// The box waits for the popup that sent to finish opening; its OK closes both.
		/// </summary>
		IEnumerator CorOpenConnectionError()
		{
			// The loading indicator is hidden first, then the box is opened once the sub-UI lock
			// is released, checked once per frame.
			GameManager.Instance.ShowLoading(false);
			while (UIManager.Instance.IsSubUILock)
				yield return null;
			UIManager.Instance.OpenSubUI(eSubUI.SU_MSGBOX_CONNECTION_ERROR);
		}

		/// <summary>
		/// The uuid from the reply is stored before the data is applied. ReceiveUserData is raised
		/// only after the user data is in place.
		/// </summary>
		void LoggedIn(string _pid, JSONObject _json)
		{
			uuid_ = (long)_json.GetNumber("uuid");
			pid = _pid;
			IsConnected = true;
			ApplyUserData(_json);
			GameManager.Instance.ReceiveUserData = true;
		}
		#endregion

		#region Account
		public void Login(string _pid, string _id, string _password, onResult _callback)
		{
			JSONObject body = new JSONObject();
			body.Add("pid", _pid);
			body.Add("id", _id);
			// A null password is sent as an empty string, so the key is always present.
			body.Add("password", _password ?? string.Empty);

			Send("/user/login", body, (_err, _json) =>
			{
				if (_err == HttpResult.Success)
					LoggedIn(_pid, _json);
				_callback(_err);
			});
		}

		public void CreateUser(string _id, string _password, string _pid, string _nickname, string _nation, string _email, onResult _callback)
		{
			JSONObject body = new JSONObject();
			body.Add("id", _id);
			body.Add("password", _password ?? string.Empty);
			body.Add("pid", _pid);
			body.Add("nickname", _nickname);
			body.Add("nation", _nation);
			body.Add("email", _email);
			body.Add("device", SystemInfo.deviceUniqueIdentifier);

			Send("/user/create", body, (_err, _json) =>
			{
				if (_err == HttpResult.Success)
					LoggedIn(_pid, _json);
				_callback(_err);
			});
		}

		/// <summary>
		/// On success only pid changes, while uuid and IsConnected keep their login values. The
		/// server's "msg" reaches the callback on failure too, or an empty string when absent.
		/// </summary>
		public void PlatformBind(string _pid, int _type, string _email, string _password, string _nickname, string _nation, CallbackResult _callback)
		{
			JSONObject body = new JSONObject();
			body.Add("pid", _pid);
			body.Add("type", _type);
			body.Add("email", _email);
			body.Add("password", _password ?? string.Empty);
			body.Add("nickname", _nickname);
			body.Add("nation", _nation);

			Send("/user/bind", body, (_err, _json) =>
			{
				if (_err == HttpResult.Success)
				{
					pid = _pid;
					ApplyUserData(_json);
				}
				_callback(_err, _json.ContainsKey("msg") ? _json.GetString("msg") : string.Empty);
			});
		}

		public void NickChange(string _nickname)
		{
			JSONObject body = new JSONObject();
			body.Add("nickname", _nickname);
			// Apply(null): success updates and saves user data with no caller notification, and
			// failure opens the popup.
			Send("/user/nickname", body, Apply(null));
		}

		public void SendRegisterGCM(string _token)
		{
			JSONObject body = new JSONObject();
			body.Add("token", _token);
			// The reply is ignored, so a failure shows nothing.
			Send("/push/register", body, (_err, _json) => { });
		}
		#endregion

		#region Lobby
		public void MsgCheck()
		{
			// Silent on failure. The new-mail mark is set only when a lobby exists.
			Send("/mail/check", new JSONObject(), (_err, _json) =>
			{
				if (_err != HttpResult.Success)
					return;
				ApplyUserData(_json);
				if (LobbyManager.Instance != null)
					LobbyManager.Instance.SetNewMail();
			});
		}

		public void SendFriendList(int _page, onCallBack _callback)
		{
			JSONObject body = new JSONObject();
			body.Add("page", _page);
			Send("/friend/list", body, _callback);
		}

		public void GetMissionList(DelegateDefault _callback)
		{
			Send("/mission/list", new JSONObject(), Apply(_callback));
		}

		public void SendEventCoupon(string _code, onCallBack _callback)
		{
			JSONObject body = new JSONObject();
			body.Add("code", _code);
			// Data is applied only on success, but the callback runs on every outcome with the
			// reply.
			Send("/coupon/use", body, (_err, _json) =>
			{
				if (_err == HttpResult.Success)
					ApplyUserData(_json);
				_callback(_err, _json);
			});
		}

		/// <summary>
		/// A forced request is the Top-100 list: Top sends its current sub-type with the force flag and
		/// takes the sub-type it is called back with.
		/// </summary>
		public void SendRankingList(eTAB_TYPE _tab, eRANK_TYPE _type, bool _force, onRankingCallBack _callback)
		{
			// Whatever type is passed, a forced call sends Top and reports Top to the callback.
			if (_force) _type = eRANK_TYPE.Top;
			JSONObject body = new JSONObject();
			body.Add("tab", (int)_tab);
			body.Add("type", (int)_type);
			Send("/ranking/list", body, (_err, _json) =>
			{
				if (_err == HttpResult.Success)
					GameManager.Instance.UserData.FromJsonObjectRankList(_json);
				_callback(_err, (int)_tab, (int)_type, _force);
			});
		}
		#endregion

		#region Shop
		/// <summary>
		/// The kind strings "all", "goods" and "bpam" select the list the server returns.
		/// </summary>
		void SendShopList(string _kind, DelegateDefault _callback)
		{
			JSONObject body = new JSONObject();
			body.Add("kind", _kind);
			Send("/shop/list", body, Apply(_callback));
		}

		public void GetShopList(DelegateDefault _callback)
		{
			SendShopList("all", _callback);
		}

		public void GetShopList_Goods(DelegateDefault _callback)
		{
			SendShopList("goods", _callback);
		}

		public void GetShopList_BPAM(DelegateDefault _callback)
		{
			SendShopList("bpam", _callback);
		}

		public void ShopBuy(eShopType _type, int _id, int _count, DelegateDefault _callback)
		{
			JSONObject body = new JSONObject();
			// The enum member's name is sent, not its number.
			body.Add("shoptype", _type.ToString());
			body.Add("id", _id);
			body.Add("count", _count);
			Send("/shop/buy", body, Apply(_callback));
		}

		public void ShopRefresh(eShopType _type, DelegateDefault _callback)
		{
			JSONObject body = new JSONObject();
			body.Add("shoptype", _type.ToString());
			Send("/shop/refresh", body, Apply(_callback));
		}

		public void GetPayload(DelegateCallback<string> _callback)
		{
			// The payload reaches the callback only on success; failure opens the popup instead.
			Send("/shop/payload", new JSONObject(), (_err, _json) =>
			{
				if (_err == HttpResult.Success)
					_callback(_json.GetString("payload"));
				else
					OpenErrorPopup(_err);
			});
		}

		public void ShopBuy_InApp(eShopType _type, int _id, string _token, DelegateInt _callback)
		{
			JSONObject body = new JSONObject();
			body.Add("shoptype", _type.ToString());
			body.Add("id", _id);
			body.Add("token", _token ?? string.Empty);
			Send("/shop/buy_inapp", body, (_err, _json) =>
			{
				if (_err == HttpResult.Success)
					ApplyUserData(_json);
				// The callback gets the HttpResult as an int, 0 on success.
				_callback((int)_err);
			});
		}

		public void GetExclusiveItem(RV3_DrawingTable _table, bool _free, bool _bundle, DelegateCallback<string> _callback)
		{
			JSONObject body = new JSONObject();
			body.Add("drawing_id", _table.ID);
			body.Add("free", _free);
			body.Add("bundle", _bundle);
			Send("/gacha/draw", body, (_err, _json) =>
			{
				if (_err == HttpResult.Success)
				{
					ApplyUserData(_json);
					// The whole reply goes to the caller as JSON text, after the user data is
					// applied.
					_callback(_json.ToString());
				}
				else
				{
					OpenErrorPopup(_err);
				}
			});
		}
		#endregion

		#region Garage
		public void CarSelect(int _carJointID, DelegateBool _callback)
		{
			JSONObject body = new JSONObject();
			body.Add("car_joint_id", _carJointID);
			Send("/car/select", body, (_err, _json) =>
			{
				if (_err == HttpResult.Success)
				{
					ApplyUserData(_json);
				}
				else
				{
					OpenErrorPopup(_err);
				}
				// The callback always runs, after the popup when the request failed.
				_callback(_err == HttpResult.Success);
			});
		}

		public void CarUpgrade(int _carJointID, int _serial, int _slot, ePartsType _type, DelegateDefault _callback)
		{
			JSONObject body = new JSONObject();
			body.Add("car_joint_id", _carJointID);
			body.Add("serial", _serial);
			body.Add("slot", _slot);
			body.Add("parts_type", _type.ToString());
			Send("/car/upgrade", body, Apply(_callback));
		}

		public void GetNewCar(int _bodyID, DelegateDefault _callback)
		{
			JSONObject body = new JSONObject();
			body.Add("body_id", _bodyID);
			Send("/car/new", body, Apply(_callback));
		}
		#endregion

		#region Campaign
		public void SendCampaignRaceStart(int _stageID, onCallBack _callback)
		{
			JSONObject body = new JSONObject();
			body.Add("stage_id", _stageID);
			Send("/campaign/start", body, (_err, _json) =>
			{
				// The race's room, which the race end names; the campaign popup and the retries
				// do not keep it themselves.
				if (_err == HttpResult.Success && _json.ContainsKey("room_key"))
					CampaignMgr.Instance.room_key = (int)_json.GetNumber("room_key");
				_callback(_err, _json);
			});
		}

		/// <summary>
		/// The reply goes to CampaignMgr.ReceiveRaceResultReward, which opens the result screen.
		/// </summary>
		public void SendCampaignRaceEnd(int _stageID, Race.RaceInfo _raceInfo, bool _success)
		{
			JSONObject body = new JSONObject();
			body.Add("stage_id", _stageID);
			// The room key recorded by SendCampaignRaceStart.
			body.Add("room_key", CampaignMgr.Instance.room_key);
			body.Add("success", _success);
			body.Add("rank", _raceInfo.FinalRanking);
			// Seconds become whole milliseconds, truncated: 83.4567 s is sent as 83456.
			body.Add("laptime", (int)(_raceInfo.FinishLapTime * 1000f));
			body.Add("besttime", (int)(_raceInfo.BestLapTime * 1000f));
			Send("/campaign/end", body, (_err, _json) =>
			{
				// Called with the result as an int on every outcome.
				CampaignMgr.Instance.ReceiveRaceResultReward((int)_err, _json);
			});
		}

		public void SendLotteryCost(int _id, int _groupNum, bool _first, onCallBack _callback)
		{
			JSONObject body = new JSONObject();
			body.Add("id", _id);
			body.Add("groupNum", _groupNum);
			body.Add("first", _first);
			Send("/campaign/lottery", body, _callback);
		}
		#endregion

		#region Grand Prix
		public void SendWGPInfo(string _carRank, onCallBack _callback)
		{
			JSONObject body = new JSONObject();
			body.Add("car_rank", _carRank);
			Send("/wgp/info", body, _callback);
		}

		public void SendWGPRaceStart(int _id, string _key, onCallBack _callback)
		{
			JSONObject body = new JSONObject();
			body.Add("id", _id);
			// A null key is sent as an empty string.
			body.Add("key", _key ?? string.Empty);
			Send("/wgp/start", body, _callback);
		}

		public void SendWGPRaceEnd(int _id, float _distance, int _lapTime, string _key, onCallBack _callback)
		{
			JSONObject body = new JSONObject();
			body.Add("id", _id);
			body.Add("distance", _distance);
			body.Add("laptime", _lapTime);
			body.Add("key", _key ?? string.Empty);
			Send("/wgp/end", body, _callback);
		}

		public void SendIGPInfo(onCallBack _callback)
		{
			Send("/igp/info", new JSONObject(), _callback);
		}

		public void SendIGPRaceStart(int _seasonID, int _trackNum, onCallBack _callback)
		{
			JSONObject body = new JSONObject();
			body.Add("season_id", _seasonID);
			body.Add("track_num", _trackNum);
			Send("/igp/start", body, _callback);
		}

		public void SendIGPRaceEnd(int _seasonID, int _trackNum, float _distance, int _lapTime, onCallBack _callback)
		{
			JSONObject body = new JSONObject();
			body.Add("season_id", _seasonID);
			body.Add("track_num", _trackNum);
			body.Add("distance", _distance);
			body.Add("laptime", _lapTime);
			Send("/igp/end", body, _callback);
		}
		#endregion

		#region Multi
		public void ReqMultiRoomJoin(onRoomJoin _callback)
		{
			Send("/multi/join", new JSONObject(), (_err, _json) =>
			{
				StateObject peer = null;
				// Only the battery block is applied here, not ApplyUserData. MultiMgr joins the
				// room before the caller's callback runs.
				if (_err == HttpResult.Success)
				{
					GameManager.Instance.UserData.FromJsonObjectBattery(_json);
					peer = new StateObject((int)_json.GetNumber("room_key"));
					MultiMgr.Instance.JoinRoom(peer);
				}
				_callback(peer, (int)_err);
			});
		}

		public void SendMulti_ExitRoom()
		{
			Send("/multi/exit", new JSONObject(), (_err, _json) => { });
		}

		public void SendMultiInfo(onCallBack _callback)
		{
			Send("/multi/info", new JSONObject(), _callback);
		}

		public void SendMultiRoom(int _roomKey, onCallBack _callback)
		{
			JSONObject body = new JSONObject();
			body.Add("room_key", _roomKey);
			Send("/multi/room", body, _callback);
		}

		public void SendMultiRelay(int _roomKey, JSONObject _state, onCallBack _callback)
		{
			// room_key is added into the caller's own state object, and Send adds uuid to it as
			// well.
			_state.Add("room_key", _roomKey);
			Send("/multi/relay", _state, _callback);
		}

		public void SendMultiRaceEnd(int _roomKey, int _lapTime, onCallBack _callback)
		{
			JSONObject body = new JSONObject();
			body.Add("room_key", _roomKey);
			body.Add("laptime", _lapTime);
			Send("/multi/end", body, _callback);
		}
		#endregion
	}
}
