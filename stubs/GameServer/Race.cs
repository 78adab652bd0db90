// Stands in for the game's server: campaign and limit race start and end (tickets, stage
// progress, the stage's rewards and exp, the result lottery) and the grand prix (WGP by car
// class, IGP by day and week) with their ranks.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Server
	{
		const int GpFinishPoint = 10;				// season points for each grand-prix race finished in time
		const int IgpLaps = 3;

		void AddRaceRoutes()
		{
			routes_["/campaign/start"] = CampaignStart;
			routes_["/campaign/end"] = CampaignEnd;
			routes_["/campaign/lottery"] = LotteryPick;
			routes_["/wgp/info"] = WgpInfo;
			routes_["/wgp/start"] = WgpStart;
			routes_["/wgp/end"] = WgpEnd;
			routes_["/igp/info"] = IgpInfo;
			routes_["/igp/start"] = IgpStart;
			routes_["/igp/end"] = IgpEnd;
		}

		#region Campaign and limit
		Row StageRow(int _stageId)
		{
			Row row = tables_.ById("RV3_CampaignModeTable", _stageId);
			if (row == null) throw new Refusal(Result.ERR_INVALID_REQUEST);
			return row;
		}

		JsonObject CampaignStart(Player _p, Req _req)
		{
			Row row = StageRow(_req.Int("stage_id"));
			Stage stage = _p.GetStage(row.I("ID"));
			bool limit = row.I("CampaignModeType") == 1;

			if (stage.State < 0) throw new Refusal(Result.ERR_NOT_OPEN_STAGE);
			if (_p.Level < row.I("EnterLevel")) throw new Refusal(Result.ERR_NOT_ENTER_CAMPAING_LEVEL);
			if (RcScore(_p.Cars[_p.SelectedCar]) < row.D("EnterRC")) throw new Refusal(Result.ERR_NOT_ENOUGH_VEHICLE_CONDITION_TO_CAMPAIGN);
			if (limit && stage.Count < 1) throw new Refusal(Result.ERR_NOT_ENOUGH_TICKET);
			SpendTicket(_p, Names.Battery, row.I("EnterBattery"));

			if (limit) stage.Count--;
			_p.RoomKey = random_.Next(1, int.MaxValue);
			_p.RoomStage = row.I("ID");
			return new JsonObject
			{
				["user"] = UserBlock(_p), ["battery"] = BatteryBlock(_p), ["singlestage"] = StageBlock(_p), ["room_key"] = _p.RoomKey,
			};
		}

		JsonObject CampaignEnd(Player _p, Req _req)
		{
			Row row = StageRow(_req.Int("stage_id"));
			if (_p.RoomKey == 0 || _req.Int("room_key") != _p.RoomKey || _p.RoomStage != row.I("ID")) throw new Refusal(Result.ERR_INVALID_REQUEST);
			bool success = _req.Bool("success");
			int rank = _req.Int("rank"), laptime = _req.Int("laptime");
			_req.Int("besttime");

			_p.RoomKey = 0;
			Stage stage = _p.GetStage(row.I("ID"));
			JsonObject reply = new JsonObject();
			int oldBest = stage.BestTime;

			MissionEvent(_p, "race");
			if (success)
			{
				if (laptime > 0 && (stage.BestTime == 0 || laptime < stage.BestTime)) stage.BestTime = laptime;
				if (rank == 1) MissionEvent(_p, "win");
				string columns = stage.State == 1 ? "ClearRewardRetryIcon" : "ClearRewardFirstIcon";
				reply["reward"] = ClearStage(_p, row, stage);
				if (row.I("StageType") == 0 && StageItems(row, columns).Count > 0) reply["rndbox"] = NewLottery(_p, row, columns);
			}

			reply["race_best_time"] = new JsonObject { ["rank"] = rank, ["best_time"] = stage.BestTime, ["old_best_time"] = oldBest };
			reply["user"] = UserBlock(_p);
			reply["money"] = MoneyBlock(_p);
			reply["battery"] = BatteryBlock(_p);
			reply["inven"] = InvenBlock(_p, false);
			reply["singlestage"] = StageBlock(_p);
			reply["car"] = CarBlock(_p.Cars.Values);
			return reply;
		}

		/// <summary>Marks the stage cleared, opens the next one, moves the campaign progress and grants
		/// ClearRewardCoin, ClearRewardExp (sent in the user block, where the client reads it) and, on a
		/// boss or middle-boss stage, the items its stage popup shows: every first-clear item on the
		/// first clear (the box rewards), one of the retry items later (the random reward). A normal
		/// stage's items come by the lottery (NewLottery).</summary>
		JsonArray ClearStage(Player _p, Row _row, Stage _stage)
		{
			bool first = _stage.State != 1;
			_stage.State = 1;

			Row next = _row.I("CampaignModeType") == 0
				? tables_.One("SELECT * FROM RV3_CampaignModeTable WHERE CampaignModeType = 0 AND ID > $0 ORDER BY ID", _row.I("ID"))
				: tables_.One("SELECT * FROM RV3_CampaignModeTable WHERE CampaignModeType = 1 AND GroupNum = $0 AND StageNum = $1", _row.I("GroupNum"), _row.I("StageNum") + 1);
			if (next != null && _p.GetStage(next.I("ID")).State < 0)
			{
				_p.GetStage(next.I("ID")).State = 0;
				if (next.I("CampaignModeType") == 1) _p.GetStage(next.I("ID")).Count = LimitPlays(_p);
			}

			int chapter = _row.I("ChapterNum"), stageNum = _row.I("StageNum");
			if (_row.I("CampaignModeType") == 0 && chapter > 0
				&& (chapter > _p.ProgressChapter || (chapter == _p.ProgressChapter && stageNum > _p.ProgressStage)))
			{
				_p.ProgressChapter = chapter;
				_p.ProgressStage = stageNum;
			}

			JsonArray rewards = new JsonArray();
			_p.Coin += _row.I("ClearRewardCoin");
			rewards.Add(new JsonObject { ["rewardtype"] = "mainreward", ["key"] = Names.RewardType[Names.Coin], ["value"] = _row.I("ClearRewardCoin") });

			List<int> items = _row.I("StageType") == 0 ? new List<int>() : StageItems(_row, first ? "ClearRewardFirstIcon" : "ClearRewardRetryIcon");
			if (first == false && items.Count > 1) items = new List<int> { items[random_.Next(items.Count)] };
			foreach (int item in items)
			{
				_p.AddItem(item, 1);
				rewards.Add(new JsonObject { ["rewardtype"] = first ? "rndbox" : "rndItem", ["key"] = Names.RewardType[Names.Item], ["value"] = 1, ["id"] = item });
			}
			AddExp(_p, _row.I("ClearRewardExp"));
			return rewards;
		}

		static List<int> StageItems(Row _row, string _column)
		{
			List<int> items = new List<int>();
			for (int i = 1; i <= 3; i++)
			{
				if (_row.I(_column + i) != 0) items.Add(_row.I(_column + i));
			}
			return items;
		}

		/// <summary>Three cards, the stage popup's reward columns (_columns 1 to 3: an item, or coins for 0)
		/// in a random order; the first (the free pick) is granted now, the others by the paid picks.</summary>
		JsonObject NewLottery(Player _p, Row _row, string _columns)
		{
			List<int> columns = Enumerable.Range(1, 3).Select(_i => _row.I(_columns + _i)).OrderBy(_i => random_.Next()).ToList();
			Lottery lottery = new Lottery { Id = random_.Next(1, int.MaxValue), GroupNum = _row.I("ID") };
			JsonObject box = new JsonObject { ["id"] = lottery.Id, ["groupNum"] = lottery.GroupNum };
			for (int i = 0; i < 3; i++)
			{
				lottery.Cards[i] = columns[i] > 0
					? new[] { Names.Item, columns[i], random_.Next(1, 4) }
					: new[] { Names.Coin, 0, Math.Max(100, _row.I("ClearRewardCoin") / 2) * random_.Next(1, 3) };
				box["RewardType" + (i + 1)] = Names.RewardType[lottery.Cards[i][0]];
				box["RewardID" + (i + 1)] = lottery.Cards[i][1];
				box["RewardValue" + (i + 1)] = lottery.Cards[i][2];
			}
			lottery.Taken[0] = true;
			Grant(_p, lottery.Cards[0][0], lottery.Cards[0][1], lottery.Cards[0][2]);
			_p.Lottery = lottery;
			return box;
		}

		/// <summary>first: the first paid pick (card 2), else the second (card 3); each costs
		/// GlobalWeight_INT 6 (SecondLotteryCost) gems.</summary>
		JsonObject LotteryPick(Player _p, Req _req)
		{
			Lottery lottery = _p.Lottery;
			int card = _req.Bool("first") ? 1 : 2;
			if (lottery == null || lottery.Id != _req.Int("id") || lottery.GroupNum != _req.Int("groupNum")
				|| lottery.Taken[card] || lottery.Taken[card - 1] == false)
				throw new Refusal(Result.ERR_INVALID_REQUEST);
			Pay(_p, Names.Gem, tables_.GlobalInt(6));

			lottery.Taken[card] = true;
			int[] reward = lottery.Cards[card];
			Grant(_p, reward[0], reward[1], reward[2]);
			return new JsonObject
			{
				["user"] = UserBlock(_p), ["money"] = MoneyBlock(_p), ["inven"] = InvenBlock(_p, false),
				["rnditem"] = new JsonObject { ["RewardType"] = Names.RewardType[reward[0]], ["RewardID"] = reward[1], ["RewardValue"] = reward[2] },
			};
		}
		#endregion

		#region Grand prix
		int SeasonId
		{
			get
			{
				DateTime now = Clock().UtcDateTime;
				return ISOWeek.GetYear(now) * 100 + ISOWeek.GetWeekOfYear(now);
			}
		}

		/// <summary>The record as it stands today: today's best is forgotten at the UTC day change,
		/// the season points at the week change.</summary>
		GpRecord Current(GpRecord _record)
		{
			if (_record.Day != Today) { _record.Day = Today; _record.TodayBest = 0; }
			if (_record.SeasonId != SeasonId) { _record.SeasonId = SeasonId; _record.SeasonPoint = 0; }
			return _record;
		}

		GpRecord WgpRecord(Player _p, int _rankType)
		{
			GpRecord record;
			if (_p.Wgp.TryGetValue(_rankType, out record) == false) _p.Wgp[_rankType] = record = new GpRecord();
			return Current(record);
		}

		/// <summary>1-based place of _p among the players with a record (-1 = none, which the client
		/// shows as "-"): by today's best time, or by season points.</summary>
		int Place(Player _p, Func<Player, GpRecord> _record, bool _today)
		{
			List<Player> ranked = _today
				? players_.Values.Where(_x => _record(_x).TodayBest > 0).OrderBy(_x => _record(_x).TodayBest).ThenBy(_x => _x.Uuid).ToList()
				: players_.Values.Where(_x => _record(_x).SeasonPoint > 0).OrderByDescending(_x => _record(_x).SeasonPoint).ThenBy(_x => _x.Uuid).ToList();
			int place = ranked.IndexOf(_p);
			return place < 0 ? -1 : place + 1;
		}

		JsonArray PlayRank(Func<Player, GpRecord> _record)
		{
			JsonArray list = new JsonArray();
			int rank = 0;
			foreach (Player other in players_.Values.Where(_x => _record(_x).TodayBest > 0).OrderBy(_x => _record(_x).TodayBest).ThenBy(_x => _x.Uuid).Take(100))
			{
				list.Add(new JsonObject
				{
					["rank"] = ++rank, ["uuid"] = other.Uuid, ["nickname"] = other.Nickname, ["country"] = other.Nation ?? "",
					["laptime"] = _record(other).TodayBest, ["level"] = other.Level,
				});
			}
			return list;
		}

		/// <summary>Level and ticket of a grand-prix mode (RV3_ModeTable row _mode).</summary>
		void SpendModeTicket(Player _p, int _mode)
		{
			Row mode = tables_.ById("RV3_ModeTable", _mode);
			if (_p.Level < mode.I("ModeOpenLevel")) throw new Refusal(Result.ERR_NOT_ENTER_CAMPAING_LEVEL);
			SpendTicket(_p, mode.I("ERType"), 1);
		}

		/// <summary>Records a finished grand-prix lap time (0 or over _maxTime: not finished).</summary>
		static void Finish(GpRecord _record, int _laptime, int _maxTime)
		{
			if (_laptime <= 0 || _laptime > _maxTime) return;
			if (_record.TodayBest == 0 || _laptime < _record.TodayBest) _record.TodayBest = _laptime;
			_record.SeasonPoint += GpFinishPoint;
		}

		Row WgpRow(int _id)
		{
			Row row = tables_.ById("RV3_WGPTable", _id);
			if (row == null) throw new Refusal(Result.ERR_INVALID_REQUEST);
			return row;
		}

		JsonObject GpMode(Player _p, Row _wgp)
		{
			int rankType = _wgp.I("RankType");
			GpRecord record = WgpRecord(_p, rankType);
			return new JsonObject
			{
				["today_rank"] = Place(_p, _x => WgpRecord(_x, rankType), true), ["besttime"] = record.TodayBest,
				["seasonRank"] = Place(_p, _x => WgpRecord(_x, rankType), false), ["seasonPoint"] = record.SeasonPoint,
				["id"] = _wgp.I("ID"), ["trackID"] = _wgp.I("TrackID"), ["lab"] = _wgp.I("Lap"),
				["maxTime"] = _wgp.I("MaxTime"), ["aICarGroupID"] = _wgp.I("AICarGroupID"),
			};
		}

		JsonObject WgpInfo(Player _p, Req _req)
		{
			int rankType = Names.Of(Names.CarRank, _req.Str("car_rank"));
			Row wgp = tables_.One("SELECT * FROM RV3_WGPTable WHERE RankType = $0", rankType);
			if (rankType == 0 || wgp == null) throw new Refusal(Result.ERR_INVALID_REQUEST);
			_p.GpId = wgp.I("ID");
			_p.GpKey = Guid.NewGuid().ToString("N");
			_p.GpStarted = false;
			return new JsonObject { ["gpmode"] = GpMode(_p, wgp), ["key"] = _p.GpKey };
		}

		JsonObject WgpStart(Player _p, Req _req)
		{
			if (_req.Int("id") != _p.GpId || _req.Str("key") != _p.GpKey || _p.GpKey.Length == 0) throw new Refusal(Result.ERR_INVALID_REQUEST);
			SpendModeTicket(_p, 2);
			_p.GpStarted = true;
			return new JsonObject { ["user"] = UserBlock(_p), ["battery"] = BatteryBlock(_p) };
		}

		JsonObject WgpEnd(Player _p, Req _req)
		{
			if (_p.GpStarted == false || _req.Int("id") != _p.GpId || _req.Str("key") != _p.GpKey) throw new Refusal(Result.ERR_INVALID_REQUEST);
			Row wgp = WgpRow(_p.GpId);
			int laptime = _req.Int("laptime");
			_req.Long("distance");

			_p.GpStarted = false;
			int rankType = wgp.I("RankType");
			Finish(WgpRecord(_p, rankType), laptime, wgp.I("MaxTime"));
			MissionEvent(_p, "race");
			return new JsonObject { ["gpmode"] = GpMode(_p, wgp), ["playrank"] = PlayRank(_x => WgpRecord(_x, rankType)), ["user"] = UserBlock(_p) };
		}

		/// <summary>Today's IGP track: one RV3_TrackTable row per UTC day, in turn.</summary>
		Row IgpTrack(out int _trackNum)
		{
			List<Row> tracks = tables_.Query("SELECT * FROM RV3_TrackTable ORDER BY ID");
			_trackNum = (int)(Today % tracks.Count) + 1;
			return tracks[_trackNum - 1];
		}

		GpRecord IgpRecord(Player _p)
		{
			return Current(_p.Igp);
		}

		JsonObject IgpInfo(Player _p, Req _req)
		{
			int trackNum;
			Row track = IgpTrack(out trackNum);
			GpRecord record = IgpRecord(_p);
			return new JsonObject
			{
				["igpinfo"] = new JsonObject
				{
					["seasion_rank"] = Place(_p, IgpRecord, false), ["current_p"] = record.SeasonPoint,
					["seasion_end_time"] = ToWeekEnd,
					["today_rank"] = Place(_p, IgpRecord, true), ["besttime"] = record.TodayBest,
					["today_end_time"] = ToDayEnd,
					["trackNum"] = trackNum, ["track"] = track.I("ID"), ["lap"] = IgpLaps, ["seasonId"] = SeasonId,
					// The AI cars of the first WGP row race the IGP too (the data has no IGP table).
					["aICarGroupID"] = tables_.One("SELECT * FROM RV3_WGPTable ORDER BY ID").I("AICarGroupID"),
				},
			};
		}

		JsonObject IgpStart(Player _p, Req _req)
		{
			int trackNum;
			IgpTrack(out trackNum);
			if (_req.Int("season_id") != SeasonId || _req.Int("track_num") != trackNum) throw new Refusal(Result.ERR_INVALID_REQUEST);
			SpendModeTicket(_p, 3);
			_p.IgpStarted = true;
			return new JsonObject { ["user"] = UserBlock(_p), ["battery"] = BatteryBlock(_p) };
		}

		JsonObject IgpEnd(Player _p, Req _req)
		{
			int trackNum;
			IgpTrack(out trackNum);
			if (_p.IgpStarted == false || _req.Int("season_id") != SeasonId || _req.Int("track_num") != trackNum) throw new Refusal(Result.ERR_INVALID_REQUEST);
			int laptime = _req.Int("laptime");
			_req.Long("distance");

			_p.IgpStarted = false;
			GpRecord record = IgpRecord(_p);
			Finish(record, laptime, int.MaxValue);
			MissionEvent(_p, "race");
			return new JsonObject
			{
				["igp_info"] = new JsonObject { ["rank"] = Place(_p, IgpRecord, true), ["laptime"] = record.TodayBest },
				["playrank"] = PlayRank(IgpRecord), ["user"] = UserBlock(_p),
			};
		}
		#endregion
	}
}
