// Stands in for the game's server: the result codes it answers and the enum names it sends
// (the client's NetworkManager.HttpResult values and the names of the game's data enums).
using System;

namespace GameServer
{
	/// <summary>Numbers of the client's NetworkManager.HttpResult.</summary>
	public static class Result
	{
		public const int Success = 0;
		public const int ERR_INVALID_REQUEST = 70001;
		public const int ERR_NOT_FOUND_USER = 70002;
		public const int ERR_PASSWORD_FAIL = 70003;
		public const int ERR_DUPLICATED_ID = 70004;
		public const int ERR_DUPLICATED_NICKNAME = 70005;
		public const int ERR_NOT_ENOUGH_GOLD = 70006;
		public const int ERR_NOT_ENOUGH_GEM = 70007;
		public const int ERR_NOT_ENOUGH_BP = 70008;
		public const int ERR_NOT_ENOUGH_BATTERY = 70009;
		public const int ERR_NOT_ENOUGH_TICKET = 70010;
		public const int ERR_NOT_ENOUGH_MATERIAL = 70011;
		public const int HTTP_RESULT_DUPLICATED_ORDER_ID = 70012;
		public const int ERR_INVALID_TOKEN = 70013;
		public const int ERR_SOLD_OUT = 70014;
		public const int ERR_NOT_ENOUGH_REFRESH = 70015;
		public const int ERR_NOT_ENOUGH_VEHICLE_CONDITION_TO_CAMPAIGN = 70016;
		public const int ERR_NOT_ENTER_CAMPAING_LEVEL = 70017;
		public const int ERR_NOT_OPEN_STAGE = 70018;
		public const int ERR_MAX_LEVEL = 70019;
		public const int ERR_NOT_HAVE_CAR = 70020;
		public const int ERR_ALREADY_HAVE_CAR = 70021;
		public const int ERR_INVALID_COUPON = 70022;
		public const int ERR_USED_COUPON = 70023;
		public const int ERR_ALREADY_BIND = 70024;
		public const int ERR_FREE_DRAW_NOT_READY = 70025;
	}

	/// <summary>A refusal: the handler stops and the reply is only the code.</summary>
	internal class Refusal : Exception
	{
		public readonly int Code;
		public Refusal(int _code) : base("refused " + _code) { Code = _code; }
	}

	/// <summary>Names of the game's enums, indexed by the numbers the tables hold.</summary>
	internal static class Names
	{
		public static readonly string[] CostType = { "None", "Coin", "Gem", "BP", "Cash" };
		public static readonly string[] GoodsIcon = { "None", "Red", "Blue", "Gold" };
		public static readonly string[] GoodsSubIcon = { "None", "Pile", "Bag", "Chest" };
		public static readonly string[] TicketType = { "Battery", "Ticket", "Token" };
		public static readonly string[] RewardType = { "NONE", "Coin", "Gem", "BP", "LP", "XP", "Item" };
		public static readonly string[] ShopType = { "ReceiptList", "CoinShop", "GemShop", "BPShop", "AfterMarket", "PackageShop", "Monthly" };
		// ePartsType; "Engine" is taken for the operation part (0) as well.
		public static readonly string[] PartsType = { "Body", "Control", "Tire", "ClassUp" };
		// eCarRankType: D 1, C 2, B 3.
		public static readonly string[] CarRank = { "", "D", "C", "B" };

		public const int Coin = 1, Gem = 2, BP = 3, LP = 4, XP = 5, Item = 6;
		public const int CostCash = 4;
		public const int Battery = 0;

		/// <summary>Index of _name in _names; a refusal (invalid request) when absent.</summary>
		public static int Of(string[] _names, string _name)
		{
			if (_name == "Engine" && _names == PartsType) return 0;
			int index = Array.IndexOf(_names, _name);
			if (index < 0) throw new Refusal(Result.ERR_INVALID_REQUEST);
			return index;
		}
	}
}
