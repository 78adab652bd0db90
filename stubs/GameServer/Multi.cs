// Stands in for the game's server: the multiplayer (the season info, the rooms players join with the
// mode's ticket and their matching, the relay of the cars' states, the finish order with its LP and
// BP, leaving a room). Rooms are kept in memory only.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Server
	{
		const int RoomSize = 4;						// the client's Constants.Multi.MaxUserCount
		const int RoomWait = 10;					// seconds a room waits for players before its race
		const int MultiLaps = 2;
		static readonly int[] PlaceLp = { 100, 60, 40, 20 };	// LP of the 1st to 4th finisher

		/// <summary>A room: its players in joining order, their last relayed states (and who has had each) and the finish order.</summary>
		class Room
		{
			public int Key;
			public long Opened;
			public bool Matched;
			public List<long> Players = new List<long>();
			public Dictionary<long, JsonObject> States = new Dictionary<long, JsonObject>();
			public Dictionary<long, HashSet<long>> Relayed = new Dictionary<long, HashSet<long>>();
			public List<long> Finished = new List<long>();
			public Dictionary<long, int> Times = new Dictionary<long, int>();
		}

		readonly Dictionary<int, Room> rooms_ = new Dictionary<int, Room>();

		void AddMultiRoutes()
		{
			routes_["/multi/info"] = (p, req) => new JsonObject { ["multi"] = MultiBlock(p) };
			routes_["/multi/join"] = MultiJoin;
			routes_["/multi/room"] = MultiRoom;
			routes_["/multi/relay"] = MultiRelay;
			routes_["/multi/end"] = MultiEnd;
			routes_["/multi/exit"] = (p, req) => { Leave(p); return new JsonObject(); };
			// The rooms live in memory only: matching and the relay change no player.
			unsaved_.UnionWith(new[] { "/multi/room", "/multi/relay" });
		}

		/// <summary>The record as it stands today: today's values are forgotten at the UTC day change,
		/// the season's (LP, BP, races) at the week change, as the grand prix's.</summary>
		MultiRecord CurrentMulti(Player _p)
		{
			MultiRecord record = _p.Multi;
			if (record.Day != Today) { record.Day = Today; record.TodayLp = 0; record.TodayBp = 0; }
			if (record.SeasonId != SeasonId) { record.SeasonId = SeasonId; _p.Lp = 0; record.Bp = 0; record.Races = 0; }
			return record;
		}

		int SeasonLp(Player _p)
		{
			CurrentMulti(_p);
			return _p.Lp;
		}

		/// <summary>The season: day 1 is Monday; the track is the day's (the IGP's), the position the
		/// player's row in the multiplayer ranking.</summary>
		JsonObject MultiBlock(Player _p)
		{
			MultiRecord record = CurrentMulti(_p);
			int trackNum;
			List<Player> ranked = players_.Values.OrderByDescending(SeasonLp).ThenBy(_x => _x.Uuid).ToList();
			return new JsonObject
			{
				["today_season_num"] = Weekday + 1,
				["today_end_time"] = ToDayEnd,
				["season_end_time"] = ToWeekEnd,
				["track"] = IgpTrack(out trackNum).I("ID"), ["lap"] = MultiLaps,
				["current_lp"] = _p.Lp, ["current_bp"] = record.Bp, ["my_pos"] = ranked.IndexOf(_p) + 1,
				["race_count"] = record.Races, ["today_lp"] = record.TodayLp, ["today_bp"] = record.TodayBp,
			};
		}

		/// <summary>Whether the room still takes players: matching ends when it is full or its wait has run out.</summary>
		bool Open(Room _room)
		{
			if (_room.Players.Count >= RoomSize || Now >= _room.Opened + RoomWait) _room.Matched = true;
			return _room.Matched == false;
		}

		/// <summary>A room costs the ticket of RV3_ModeTable row 5 (MULTIPLAY); the player goes into the
		/// first open room, or opens one.</summary>
		JsonObject MultiJoin(Player _p, Req _req)
		{
			SpendTicket(_p, tables_.ById("RV3_ModeTable", 5).I("ERType"), 1);
			Leave(_p);
			Room room = rooms_.Values.FirstOrDefault(Open);
			if (room == null)
			{
				room = new Room { Key = random_.Next(1, int.MaxValue), Opened = Now };
				rooms_.Add(room.Key, room);
			}
			room.Players.Add(_p.Uuid);
			return new JsonObject { ["battery"] = BatteryBlock(_p), ["room_key"] = room.Key };
		}

		Room MyRoom(Player _p, Req _req)
		{
			Room room;
			if (rooms_.TryGetValue(_req.Int("room_key"), out room) == false || room.Players.Contains(_p.Uuid) == false)
				throw new Refusal(Result.ERR_INVALID_REQUEST);
			return room;
		}

		/// <summary>The room's players with their selected cars, and whether matching has ended.</summary>
		JsonObject MultiRoom(Player _p, Req _req)
		{
			Room room = MyRoom(_p, _req);
			Open(room);
			JsonArray users = new JsonArray();
			foreach (long uuid in room.Players)
			{
				Player other = players_[uuid];
				JsonObject user = new JsonObject
				{
					["uuid"] = other.Uuid, ["nickname"] = other.Nickname, ["country"] = other.Nation ?? "",
					["carinfo"] = CarBlock(new[] { other.Cars[other.SelectedCar] })[0].DeepClone(),
				};
				for (int i = 0; i < 3; i++) user["race_item_group" + (i + 1)] = other.RaceItemGroup[i];
				users.Add(user);
			}
			return new JsonObject { ["users"] = users, ["matching_end"] = room.Matched };
		}

		/// <summary>Keeps the player's car state as sent and answers the others' still racing that the player has not had yet.</summary>
		JsonObject MultiRelay(Player _p, Req _req)
		{
			Room room = MyRoom(_p, _req);
			JsonObject state = (JsonObject)_req.Body.DeepClone();
			state.Remove("room_key");
			room.States[_p.Uuid] = state;
			room.Relayed[_p.Uuid] = new HashSet<long>();

			JsonArray states = new JsonArray();
			foreach (KeyValuePair<long, JsonObject> other in room.States)
			{
				if (other.Key != _p.Uuid && room.Finished.Contains(other.Key) == false && room.Relayed[other.Key].Add(_p.Uuid)) states.Add(other.Value.DeepClone());
			}
			return new JsonObject { ["states"] = states };
		}

		/// <summary>A finish takes the next place of the room's finish order, whose LP (PlaceLp) it
		/// gains; each LP tier (RV3_MultiplayLPRewardTable) the season's LP reaches grants its
		/// reward. The reply has the room's finishers so far.</summary>
		JsonObject MultiEnd(Player _p, Req _req)
		{
			Room room = MyRoom(_p, _req);
			int laptime = _req.Int("laptime");
			if (room.Finished.Contains(_p.Uuid)) throw new Refusal(Result.ERR_INVALID_REQUEST);
			room.Finished.Add(_p.Uuid);
			room.Times[_p.Uuid] = laptime;
			int place = room.Finished.Count;

			MultiRecord record = CurrentMulti(_p);
			int lp = PlaceLp[Math.Min(place, PlaceLp.Length) - 1], bp = 0;
			foreach (Row tier in tables_.Query("SELECT * FROM RV3_MultiplayLPRewardTable WHERE LPValue > $0 AND LPValue <= $1 ORDER BY ID", _p.Lp, _p.Lp + lp))
			{
				Grant(_p, tier.I("LPRewardType"), 0, tier.I("LPRewardValue"));
				if (tier.I("LPRewardType") == Names.BP) bp += tier.I("LPRewardValue");
			}
			_p.Lp += lp;
			record.Bp += bp;
			record.Races++;
			record.TodayLp += lp;
			record.TodayBp += bp;
			MissionEvent(_p, "race");
			if (place == 1) MissionEvent(_p, "win");

			JsonArray order = new JsonArray();
			for (int i = 0; i < room.Finished.Count; i++)
			{
				Player other = players_[room.Finished[i]];
				order.Add(new JsonObject
				{
					["rank"] = i + 1, ["uuid"] = other.Uuid, ["nickname"] = other.Nickname, ["country"] = other.Nation ?? "",
					["laptime"] = room.Times[other.Uuid], ["level"] = other.Level,
				});
			}
			if (room.Players.All(room.Finished.Contains)) rooms_.Remove(room.Key);
			return new JsonObject
			{
				["multi"] = MultiBlock(_p), ["multi_result"] = new JsonObject { ["rank"] = place, ["lp"] = lp, ["bp"] = bp },
				["playrank"] = order, ["user"] = UserBlock(_p),
			};
		}

		/// <summary>Drops the player from the room it is in; a room left with no one racing goes.</summary>
		void Leave(Player _p)
		{
			foreach (Room room in rooms_.Values.Where(_x => _x.Players.Contains(_p.Uuid)).ToList())
			{
				room.Players.Remove(_p.Uuid);
				room.States.Remove(_p.Uuid);
				if (room.Players.All(room.Finished.Contains)) rooms_.Remove(room.Key);
			}
		}
	}
}
