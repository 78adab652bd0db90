// Stands in for the game's server: one player's state, as the server keeps it (see Server.Save).
using System.Collections.Generic;

namespace GameServer
{
	internal class Ticket
	{
		public int Count;
		public long Time;
	}

	internal class Car
	{
		public int JointId;
		public int[] Lv = new int[3];				// operation, control, tire serial ids
		public int[][] Step = { new int[4], new int[4], new int[4] };
		public int UpgradeLv;
		public int DecalSlot;
		public int[] DecalBuy = { 1, 0, 0, 0, 0 };
	}

	internal class Stage
	{
		public int State = -1;						// -1 locked, 0 open, 1 cleared
		public int Count;							// plays left today (limit stages)
		public int BestTime;						// ms, 0 = none
	}

	/// <summary>A BP or aftermarket shop: its current slots and refresh data.</summary>
	internal class RandomShop
	{
		public List<int> Goods = new List<int>();	// RV3_ShopGoodsTable ids on sale
		public HashSet<int> Sold = new HashSet<int>();
		public long RestockTime;
		public int RefreshCount;
	}

	/// <summary>The three cards of the last race-end lottery; card 0 is the free pick.</summary>
	internal class Lottery
	{
		public int Id;
		public int GroupNum;
		public int[][] Cards = new int[3][];		// { eRewardType, id, value }
		public bool[] Taken = new bool[3];
	}

	/// <summary>A player's grand-prix record in one class (WGP) or in the IGP.</summary>
	internal class GpRecord
	{
		public long Day;							// UTC day of TodayBest
		public int TodayBest;						// ms, 0 = none today
		public int SeasonId;
		public int SeasonPoint;
	}

	/// <summary>A player's multiplayer season (its LP is Player.Lp) and day.</summary>
	internal class MultiRecord
	{
		public int SeasonId;
		public int Bp, Races;						// BP won by LP tiers and races finished this season
		public long Day;							// UTC day of the today values
		public int TodayLp, TodayBp;
	}

	internal class Player
	{
		public long Uuid;
		public string Pid, Id, Password, Email, Nickname, Nation, Device;
		public int Level = 1, Exp, VipLevel, VipExp, Coin, Gem, Bp, Lp;
		public int ProgressChapter = 1, ProgressStage;
		public long MonthlyDate;
		public int SelectedCar;
		public int[] RaceItemGroup = { 1, 1, 1 };
		public Ticket[] Tickets = { new Ticket(), new Ticket(), new Ticket() };
		public Dictionary<int, int> Inven = new Dictionary<int, int>();
		public Dictionary<int, Car> Cars = new Dictionary<int, Car>();
		public SortedDictionary<int, Stage> Stages = new SortedDictionary<int, Stage>();
		public int[] FreeCount = new int[2];		// standard, premium
		public long[] FreeTime = new long[2];
		public int AttendanceDay, AttendanceKey;
		public long LastAttendance = -1;		// UTC day of the last attendance reward
		public RandomShop[] Shops = { new RandomShop(), new RandomShop() };	// BPShop, AfterMarket
		public HashSet<string> Payloads = new HashSet<string>();
		public HashSet<string> Coupons = new HashSet<string>();
		public int RoomKey, RoomStage;
		public Lottery Lottery;
		public Dictionary<int, GpRecord> Wgp = new Dictionary<int, GpRecord>();	// by eCarRankType
		public GpRecord Igp = new GpRecord();
		public MultiRecord Multi = new MultiRecord();
		public string GpKey = string.Empty;
		public int GpId;
		public bool GpStarted, IgpStarted;
		public Dictionary<string, int> MissionCount = new Dictionary<string, int>();
		public HashSet<int> MissionDone = new HashSet<int>();
		public Dictionary<string, int> EventCount = new Dictionary<string, int>();	// never reset, for the event missions
		public HashSet<int> EventDone = new HashSet<int>();
		public int UnreadMail;
		public long Day;							// UTC day of the last daily reset

		// Items whose count changed while the current request ran.
		public HashSet<int> ChangedItems = new HashSet<int>();

		public int Item(int _id)
		{
			int count;
			return Inven.TryGetValue(_id, out count) ? count : 0;
		}

		public void AddItem(int _id, int _count)
		{
			Inven[_id] = Item(_id) + _count;
			if (Inven[_id] <= 0) Inven.Remove(_id);
			ChangedItems.Add(_id);
		}

		public Stage GetStage(int _id)
		{
			Stage stage;
			if (Stages.TryGetValue(_id, out stage) == false)
			{
				stage = new Stage();
				Stages.Add(_id, stage);
			}
			return stage;
		}
	}
}
