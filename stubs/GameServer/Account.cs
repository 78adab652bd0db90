// Stands in for the game's server: connection, accounts, lobby requests (mail, friends, daily
// and event missions, coupons, rankings).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Server
	{
		const string Guest = "guest", Wegoi = "wegoi", Facebook = "facebook";
		const int FriendPage = 20;

		/// <summary>Daily missions by RV3_DailyChallangeTable row (ID 1 = first): what is counted
		/// today and how many complete it. The row's reward is granted when it completes.</summary>
		struct Mission
		{
			public string Kind;
			public int Goal;
			public string Desc;
		}
		static readonly Mission[] Missions =
		{
			new Mission { Kind = "race", Goal = 1, Desc = "Finish a race" },
			new Mission { Kind = "race", Goal = 3, Desc = "Finish 3 races" },
			new Mission { Kind = "win", Goal = 1, Desc = "Win a race" },
			new Mission { Kind = "draw", Goal = 1, Desc = "Draw an exclusive item" },
		};

		/// <summary>Coupon codes: the text before the last '-' of what the player types (the
		/// client checks the part after it), and their rewards { eRewardType, item, value }.</summary>
		static readonly Dictionary<string, int[][]> Coupons = new Dictionary<string, int[][]>(StringComparer.OrdinalIgnoreCase)
		{
			{ "WELCOME", new[] { new[] { Names.Gem, 0, 100 }, new[] { Names.Coin, 0, 10000 } } },
			{ "REVOLT3", new[] { new[] { Names.Item, 5001, 5 }, new[] { Names.Item, 5004, 5 } } },
			{ "RACER", new[] { new[] { Names.BP, 0, 300 } } },
			{ "GARAGE", new[] { new[] { Names.Item, 5102, 20 }, new[] { Names.Item, 5105, 20 } } },
		};

		void AddRoutes()
		{
			routes_["/connect"] = (p, req) => new JsonObject();
			routes_["/user/login"] = Login;
			routes_["/user/create"] = CreateUser;
			routes_["/user/bind"] = Bind;
			routes_["/user/nickname"] = NickChange;
			routes_["/push/register"] = (p, req) => new JsonObject();
			routes_["/mail/check"] = (p, req) => new JsonObject { ["mail"] = MailBlock(p) };
			routes_["/friend/list"] = FriendList;
			routes_["/mission/list"] = (p, req) => new JsonObject { ["mission"] = MissionBlock(p) };
			routes_["/coupon/use"] = UseCoupon;
			routes_["/ranking/list"] = RankingList;
			AddShopRoutes();
			AddGarageRoutes();
			AddRaceRoutes();
			AddMultiRoutes();
		}

		Player FindAccount(string _pid, string _id)
		{
			return players_.Values.FirstOrDefault(_x => _x.Pid == _pid && _x.Id == _id);
		}

		/// <summary>The account a registration keys by this id: a Facebook account by its Facebook id,
		/// every other one (guest or email) by its email.</summary>
		Player Registered(string _pid, string _id)
		{
			return players_.Values.FirstOrDefault(_x => _x.Id == _id && (_x.Pid == Facebook) == (_pid == Facebook));
		}

		bool NicknameTaken(string _nickname, Player _except)
		{
			return players_.Values.Any(_x => _x != _except && string.Equals(_x.Nickname, _nickname, StringComparison.OrdinalIgnoreCase));
		}

		JsonObject Login(Player _none, Req _req)
		{
			string pid = _req.Str("pid"), id = _req.Str("id");
			// A guest login sends its device: the guest registered on it.
			Player p = pid == Guest ? players_.Values.FirstOrDefault(_x => _x.Pid == Guest && _x.Device == id) : Registered(pid, id);
			if (p == null) throw new Refusal(Result.ERR_NOT_FOUND_USER);
			if (pid == Wegoi && p.Password != _req.Str("password")) throw new Refusal(Result.ERR_PASSWORD_FAIL);

			DailyReset(p);
			p.ChangedItems.Clear();
			Attend(p);
			return LoginReply(p);
		}

		JsonObject CreateUser(Player _none, Req _req)
		{
			string pid = _req.Str("pid"), id = _req.Str("id"), nickname = _req.Str("nickname").Trim();
			if (nickname.Length == 0 || id.Length == 0) throw new Refusal(Result.ERR_INVALID_REQUEST);
			if (Registered(pid, id) != null) throw new Refusal(Result.ERR_DUPLICATED_ID);
			if (NicknameTaken(nickname, null)) throw new Refusal(Result.ERR_DUPLICATED_NICKNAME);

			Player p = NewPlayer(pid, id, _req.Str("password"), nickname, _req.Str("nation"), _req.Str("email"));
			p.Device = _req.Str("device");
			Attend(p);
			return LoginReply(p);
		}

		/// <summary>The first login of a UTC day grants the next attendance day's reward.</summary>
		void Attend(Player _p)
		{
			_p.AttendanceKey = 0;
			if (_p.LastAttendance == Today) return;

			_p.AttendanceDay = _p.AttendanceDay % 30 + 1;
			_p.LastAttendance = Today;
			Row row = tables_.ById("RV3_AttendanceTable", _p.AttendanceDay);
			if (row == null) return;
			int value = (int)row.D("RewardValue");
			if (row.I("VIPDoubleLevel") > 0 && _p.VipLevel >= row.I("VIPDoubleLevel")) value *= 2;
			// eAttendanceRewardType: Coin 0, Gem 1, BP 2, Item 3.
			int[] types = { Names.Coin, Names.Gem, Names.BP, Names.Item };
			Grant(_p, types[row.I("RewardType")], row.I("RewardIndex"), value);
			_p.AttendanceKey = _p.AttendanceDay;
		}

		JsonObject Bind(Player _p, Req _req)
		{
			string pid = _req.Str("pid"), email = _req.Str("email"), nickname = _req.Str("nickname").Trim();
			string password = _req.Str("password"), nation = _req.Str("nation");
			int type = _req.Int("type");
			if (_p.Pid != Guest) throw new Refusal(Result.ERR_ALREADY_BIND);
			if (email.Length == 0 || nickname.Length == 0) throw new Refusal(Result.ERR_INVALID_REQUEST);
			if (FindAccount(pid, email) != null) throw new Refusal(Result.ERR_DUPLICATED_ID);
			if (NicknameTaken(nickname, _p)) throw new Refusal(Result.ERR_DUPLICATED_NICKNAME);

			Player target = _p;
			if (type != 1)
			{
				// Not keeping the guest's data: the account starts again as a new player.
				players_.Remove(_p.Uuid);
				target = NewPlayer(pid, email, "", nickname, "", email);
				players_.Remove(target.Uuid);
				target.Uuid = _p.Uuid;
				players_.Add(target.Uuid, target);
			}
			target.Pid = pid;
			target.Id = email;
			target.Email = email;
			target.Password = password;
			target.Nickname = nickname;
			target.Nation = nation;
			return new JsonObject { ["user"] = UserBlock(target) };
		}

		JsonObject NickChange(Player _p, Req _req)
		{
			string nickname = _req.Str("nickname").Trim();
			if (nickname.Length == 0) throw new Refusal(Result.ERR_INVALID_REQUEST);
			if (NicknameTaken(nickname, _p)) throw new Refusal(Result.ERR_DUPLICATED_NICKNAME);
			_p.Nickname = nickname;
			return new JsonObject { ["user"] = UserBlock(_p) };
		}

		/// <summary>Every other player, a page at a time.</summary>
		JsonObject FriendList(Player _p, Req _req)
		{
			int page = Math.Max(0, _req.Int("page"));
			JsonArray list = new JsonArray();
			foreach (Player other in players_.Values.Where(_x => _x != _p).OrderBy(_x => _x.Uuid).Skip(page * FriendPage).Take(FriendPage))
				list.Add(new JsonObject { ["uuid"] = other.Uuid, ["nickname"] = other.Nickname, ["country"] = other.Nation ?? "", ["level"] = other.Level });
			return new JsonObject { ["friend"] = list };
		}

		/// <summary>Counts a mission event, today's for the daily missions and the running count for
		/// the event missions (RV3_EventMissionTable); missions it completes grant their reward.</summary>
		void MissionEvent(Player _p, string _kind)
		{
			int count;
			_p.MissionCount.TryGetValue(_kind, out count);
			_p.MissionCount[_kind] = ++count;
			foreach (Row row in tables_.Query("SELECT * FROM RV3_DailyChallangeTable ORDER BY ID"))
			{
				Mission mission = Missions[(row.I("ID") - 1) % Missions.Length];
				if (mission.Kind == _kind && count >= mission.Goal && _p.MissionDone.Add(row.I("ID")))
					Grant(_p, row.I("RewardType1"), 0, row.I("RewardCount1"));
			}

			_p.EventCount.TryGetValue(_kind, out count);
			_p.EventCount[_kind] = ++count;
			foreach (Row row in tables_.Query("SELECT * FROM RV3_EventMissionTable WHERE Kind = $0 AND Goal <= $1 ORDER BY ID", _kind, count))
			{
				if (_p.EventDone.Add(row.I("ID"))) Grant(_p, row.I("RewardType1"), 0, row.I("RewardCount1"));
			}
		}

		/// <summary>Adds the event missions to a mission block.</summary>
		void EventMissions(Player _p, JsonArray _list)
		{
			foreach (Row row in tables_.Query("SELECT * FROM RV3_EventMissionTable ORDER BY ID"))
			{
				int count;
				_p.EventCount.TryGetValue(row.S("Kind"), out count);
				_list.Add(new JsonObject
				{
					["id"] = row.I("ID"), ["type"] = "Event", ["desc"] = row.S("Desc"), ["goal"] = row.I("Goal"),
					["count"] = Math.Min(count, row.I("Goal")), ["clear"] = _p.EventDone.Contains(row.I("ID")),
					["reward_type"] = Names.RewardType[row.I("RewardType1")], ["reward_value"] = row.I("RewardCount1"),
				});
			}
		}

		JsonObject UseCoupon(Player _p, Req _req)
		{
			string code = _req.Str("code").Trim();
			int dash = code.LastIndexOf('-');
			string name = dash > 0 ? code.Substring(0, dash) : code;

			int[][] rewards;
			if (Coupons.TryGetValue(name, out rewards) == false) throw new Refusal(Result.ERR_INVALID_COUPON);
			if (_p.Coupons.Add(name.ToUpperInvariant()) == false) throw new Refusal(Result.ERR_USED_COUPON);

			foreach (int[] reward in rewards) Grant(_p, reward[0], reward[1], reward[2]);
			return new JsonObject { ["user"] = UserBlock(_p), ["money"] = MoneyBlock(_p), ["inven"] = InvenBlock(_p, false) };
		}

		/// <summary>tab: eTAB_TYPE (B_CLASS 1, C_CLASS 2, D_CLASS 3, Multi 4); type: eRANK_TYPE
		/// (Today 1: today's best times, Season 2: season points, Top 3: the top 100 by season points).</summary>
		JsonObject RankingList(Player _p, Req _req)
		{
			int tab = _req.Int("tab"), type = _req.Int("type");
			if (tab < 1 || tab > 4 || type < 1 || type > 3) throw new Refusal(Result.ERR_INVALID_REQUEST);

			List<KeyValuePair<Player, int>> rows = new List<KeyValuePair<Player, int>>();
			foreach (Player other in players_.Values)
			{
				if (tab == 4)
				{
					rows.Add(new KeyValuePair<Player, int>(other, SeasonLp(other)));
					continue;
				}
				GpRecord record = WgpRecord(other, 4 - tab);
				int point = type == 1 ? record.TodayBest : record.SeasonPoint;
				if (point > 0) rows.Add(new KeyValuePair<Player, int>(other, point));
			}
			IOrderedEnumerable<KeyValuePair<Player, int>> sorted = tab != 4 && type == 1
				? rows.OrderBy(_x => _x.Value) : rows.OrderByDescending(_x => _x.Value);

			JsonArray list = new JsonArray();
			int rank = 0;
			foreach (KeyValuePair<Player, int> row in sorted.ThenBy(_x => _x.Key.Uuid).Take(type == 3 ? 100 : 50))
			{
				list.Add(new JsonObject
				{
					["rank"] = ++rank, ["uuid"] = row.Key.Uuid, ["nickname"] = row.Key.Nickname, ["country"] = row.Key.Nation ?? "",
					["level"] = row.Key.Level, ["point"] = row.Value,
				});
			}
			return new JsonObject { ["rank"] = list };
		}
	}
}
