/*
 * Shared constants for the game: build version, input and resource names, analytics strings,
 * colours and string ids, plus helpers that read data tables. The GlobalWeight classes copy table
 * values into static fields through Init, so each Init must run after DataManager.LoadAll and
 * before its fields are read; until then the fields hold 0 or null. String ids in STR and the
 * TextTable indexer go through GameManager.GetString on every read, so shown text follows the
 * current language with no cache. The limit-mode helpers compare a group's six entry-car columns
 * with one car or with the player's owned cars.
 */
using System.Text.RegularExpressions;
using MyData.Data;
using UnityEngine;
using Revolt3.Car;

namespace Revolt3
{
	/// <summary>
	/// Everything in it is static or nested, so nothing here needs an instance.
	/// </summary>
	public class Constants
	{
		// Version of this build, shown as Game.High.Low.
		public const int LocalGameVersion = 1;
		/// <summary>
		/// With these values, the build reads as 1.0.0.
		/// </summary>
		public const int LocalHighVersion = 0;
		public const int LocalLowVersion = 0;

		// Cars in one race, the player's included.
		public const int MaxPlayer = 4;

		// Platform ids (pid) of the login kinds.
		public const string guest = "guest";
		public const string facebook = "facebook";
		public const string wegoi = "wegoi";

		// Guide scenarios (RV3_ScenarioTable.ID).
		public const int ScenarioID_NewCar = 1001;
		/// <summary>
		/// These ids are only the first part of a scenario row's key;
		/// DataManager.GetRV3_ScenarioTable also needs a step.
		/// </summary>
		public const int ScenarioID_Upgrade = 1002;
		public const int ScenarioID_FreeGacha = 1003;
		public const int ScenarioID_DailyMission = 1004;

		// Amounts of coins, gems and BP: 12345 reads 12,345.
		public const string ValueFormat = "{0:#,0}";

		/// <summary>
		/// What the patch version check found; the patch step reports it as an int.
		/// </summary>
		public enum ePatchState
		{
			/// <summary>
			/// Numbered 0 to 4 in declaration order. Because the state travels as an int, moving a
			/// member changes what a reported number means.
			/// </summary>
			Download = 0,	// up to date or a data patch: go on to the download list
			LoadError,		// the version file could not be read
			GoToMarket,		// a required app update
			ChoiceMarket,	// an optional app update
			ServerDown,		// the patch server is in maintenance
		}

		public static class Ananlytics
		{
			/// <summary>
			/// Event strings grouped by prefix: Category_, Action_ and Label_, with Value_Count as
			/// the count.
			/// </summary>
			public const string Category_Game = "Game";
			public const string Category_Shop = "Shop";
			public const string Category_Ads = "Ads";
			public const string Category_ExclusiveItem = "ExclusiveItem";

			public const string Action_Login = "Login";
			public const string Action_CampaignMode = "CampaignMode";
			public const string Action_LimitMode = "LimitMode";
			public const string Action_WGPMode = "WGPMode";
			public const string Action_ModeType = "ModeType";
			public const string Action_RaceEnd = "RaceEnd";
			public const string Action_ShareFB = "ShareFB";
			public const string Action_Car = "Car";
			public const string Action_Coin = "Coin";
			public const string Action_Gem = "Gem";
			public const string Action_FreeCoin = "FreeCoin";
			public const string Action_FreeGem = "FreeGem";
			public const string Action_DailyCard = "DailyCard";
			public const string Action_BPMarket = "BPMarket";
			public const string Action_AfterMarket = "AfterMarket";
			public const string Action_Standard = "Standard";
			public const string Action_Premium = "Premium";
			public const string Action_Vip = "Vip";

			public const string Label_Ralvanex = "Ralvanex";
			public const string Label_Lobby = "Lobby";
			public const string Label_InGame = "InGame";
			public const string Label_StagePlay = "StagePlay";
			public const string Label_TotalPlay = "TotalPlay";
			public const string Label_StageResult_Success = "StageResult_Success";
			public const string Label_StageResult_Fail = "StageResult_Fail";
			public const string Label_Replay = "Replay";
			public const string Label_PotentialReward = "PotentialReward";
			public const string Label_Mode_Speed = "Mode_Speed";
			public const string Label_Mode_Item = "Mode_Item";
			public const string Label_Video = "Video";
			public const string Label_SpecialOffer = "SpecialOffer";
			public const string Label_Coin = "Coin";
			public const string Label_Gem = "Gem";
			public const string Label_Refresh = "Refresh";
			public const string Label_Free = "Free";
			public const string Label_Cost1 = "Cost1";
			public const string Label_Cost5 = "Cost5";

			public const int Value_Count = 1;

			// Screen names sent as campaign hits; the race results add _<chapter>_<stage>.
			public const string PM_Entry_Login = "Entry_Login";
			/// <summary>
			/// The Entry_ names mark entering each screen.
			/// </summary>
			public const string PM_Entry_Lobby = "Entry_Lobby";
			public const string PM_Entry_Cargo = "Entry_Cargo";
			public const string PM_Entry_Upgrade = "Entry_Upgrade";
			public const string PM_Entry_Customize = "Entry_Customize";
			public const string PM_Entry_ModeSelect = "Entry_ModeSelect";
			public const string PM_Entry_CampaignMode = "Entry_CampaignMode";
			public const string PM_Entry_LimitMode = "Entry_LimitMode";
			public const string PM_Entry_WGPMode = "Entry_WGPMode";
			public const string PM_Entry_MultiMode = "Entry_MultiMode";
			public const string PM_Entry_ExclusiveItem = "Entry_ExclusiveItem";
			public const string PM_Entry_Option = "Entry_Option";
			/// <summary>
			/// With the suffix, a won campaign race at chapter 2, stage 3 sends
			/// RaceResult_Campaign_Success_2_3.
			/// </summary>
			public const string PM_RaceResult_Campaign_Success = "RaceResult_Campaign_Success";
			public const string PM_RaceResult_Campaign_Fail = "RaceResult_Campaign_Fail";
			public const string PM_RaceResult_Limit_Success = "RaceResult_Limit_Success";
			public const string PM_RaceResult_Limit_Fail = "RaceResult_Limit_Fail";
		}

		/// <summary>
		/// Names of the input manager's buttons and axes.
		/// </summary>
		public static class Input
		{
			/// <summary>
			/// Inside Constants, the name Input means this class, so Unity's input class must be
			/// written as UnityEngine.Input here. Each string must match a name set up in the input
			/// manager exactly, character for character.
			/// </summary>
			public const string Horizontal = "Horizontal";
			public const string Accel = "Accel";
			public const string Brake = "Brake";
			public const string Nitro = "Nitro";
			public const string RaceItem = "RaceItem";
			public const string Flip = "Flip";
			public const string Camera = "Camera";
			public const string AutoRace = "AutoRace";
			public const string StartBooster = "StartBooster";
			public const string Cancel = "Cancel";
		}

		public static class Col
		{
			/// <summary>
			/// Colour channels run from 0 to 1, not 0 to 255.
			/// </summary>
			public static readonly Color White = Color.white;
			public static readonly Color Gray = new Color(0.5f, 0.5f, 0.5f);

			// Unit labels of a countdown, largest unit first.
			public static readonly Color StringTimeD = new Color(1f, 0.55f, 0.2f);
			/// <summary>
			/// StringTimeD to StringTimeS pair by suffix with STR.TimeD to STR.TimeS.
			/// </summary>
			public static readonly Color StringTimeH = new Color(1f, 0.85f, 0.25f);
			public static readonly Color StringTimeM = new Color(0.55f, 0.9f, 0.35f);
			public static readonly Color StringTimeS = new Color(0.45f, 0.8f, 1f);

			// Tabs, pressed and released.
			public static readonly Color OnPessBG = new Color(1f, 0.75f, 0.1f);
			public static readonly Color OnPessTitle = new Color(0.15f, 0.1f, 0f);
			public static readonly Color OnReleaseBG = new Color(0.2f, 0.25f, 0.3f);
			public static readonly Color OnReleaseTitle = new Color(0.7f, 0.75f, 0.8f);

			// Card faces by card type: standard, premium, VIP.
			public static readonly Color[] CardBackBG = new Color[]
			{
				new Color(0.25f, 0.45f, 0.7f),
				new Color(0.55f, 0.25f, 0.7f),
				new Color(0.75f, 0.6f, 0.2f),
			};
			/// <summary>
			/// Same order as CardBackBG. Both arrays keep three entries, which line up with
			/// eDrawingType's values 0, 1 and 2.
			/// </summary>
			public static readonly Color[] CardBackOutLineBG = new Color[]
			{
				new Color(0.45f, 0.7f, 1f),
				new Color(0.8f, 0.5f, 1f),
				new Color(1f, 0.85f, 0.4f),
			};
		}

		public static class Vec3
		{
			/// <summary>
			/// Vector3 is a struct, so this field holds its own copy of Vector3.one, and readonly
			/// stops it from being reassigned.
			/// </summary>
			public static readonly Vector3 One = Vector3.one;
		}

		/// <summary>
		/// Resource and bundle asset paths.
		/// </summary>
		public static class ResourcePath
		{
			/// <summary>
			/// Asset paths are written without a file extension.
			/// </summary>
			public const string UI3DMainCar = "UI3D/UI3DMainCar";
			public const string UI3DShowroomCar = "UI3D/UI3DShowroomCar";
			public const string LobbyBG = "UI3D/LobbyBG";
			public const string ShopItem = "UI/Shop/ShopItem";
			public const string BpShopItem = "UI/Shop/BpShopItem";
			// Followed by the ControlInfo.TYPE name.
			public const string OptionControl = "UI/OptionControl/";
		}

		/// <summary>
		/// Folders of images named by the tables.
		/// </summary>
		public static class PrefabPath
		{
			/// <summary>
			/// Both paths end in a slash, so a name from a table is appended directly: CarIcon + X
			/// gives UI/CarIcon/X.
			/// </summary>
			public const string CarIcon = "UI/CarIcon/";
			public const string TrackImg = "UI/TrackImg/";
		}

		/// <summary>
		/// Inside Constants, this class hides UnityEngine.PlayerPrefs; that is why DataManager
		/// names the key in full as Revolt3.Constants.PlayerPrefs.
		/// </summary>
		public static class PlayerPrefs
		{
			/// <summary>
			/// DataManager.SetMyLanguage saves the chosen SystemLanguage int under this key.
			/// </summary>
			public const string MyLanguage = "MyLanguage";
			public const string RaceItemCamera = "RaceItemCamera";
		}

		public static class Tag
		{
			public const string UserData = "UserData";
		}

		public static class Limit
		{
			// Stages in one limit group.
			public const int MaxStageCount = 7;
		}

		public static class Multi
		{
			// Players in one multiplay room.
			public const int MaxUserCount = 4;
		}

		public static class AdsString
		{
			public const string UnityAds_RewardVideoZone = "rewardedVideoZone";
		}

		/// <summary>
		/// RV3_GlobalWeightTable_REAL: the ids read where they are used, and the values Init keeps.
		/// </summary>
		public static class GlobalWeight_REAL
		{
			/// <summary>
			/// The public ids are read straight from the table by code that uses them; the private
			/// ones below are read once by Init.
			/// </summary>
			public const int RaceAssistanceAngleRate = 1;
			public const int RaceAssistanceDelayTime = 2;
			public const int TiltMinAngle = 3;
			public const int TiltMaxAngle = 4;
			public const int WheelControlMaxAngleReal = 5;
			public const int SlidingControlMaxPixel = 6;
			/// <summary>
			/// Each private const is a row id. The field of the same name with a trailing
			/// underscore holds that row's Value after Init.
			/// </summary>
			const int ReturnToCenterSpeedID = 7;
			const int TopSpeedMin = 8;
			const int TopSpeedMax = 9;
			const int AccelerationMin = 10;
			const int AccelerationMax = 11;
			const int HandlingMin = 12;
			const int HandlingMax = 13;
			const int NitroMin = 14;
			const int NitroMax = 15;

			/// <summary>
			/// Stays 0 until Init runs.
			/// </summary>
			public static float ReturnToCenterSpeed;
			// The stat bar ranges.
			public static float TopSpeedMin_;
			/// <summary>
			/// Each min and max pair bounds one stat bar.
			/// </summary>
			public static float TopSpeedMax_;
			public static float AccelerationMin_;
			public static float AccelerationMax_;
			public static float HandlingMin_;
			public static float HandlingMax_;
			public static float NitroMin_;
			public static float NitroMax_;

			/// <summary>
			/// Call after DataManager.LoadAll. A missing row makes Get throw on .Value, leaving the
			/// fields before it updated and those after it unchanged.
			/// </summary>
			public static void Init()
			{
				ReturnToCenterSpeed = Get(ReturnToCenterSpeedID);
				TopSpeedMin_ = Get(TopSpeedMin);
				TopSpeedMax_ = Get(TopSpeedMax);
				AccelerationMin_ = Get(AccelerationMin);
				AccelerationMax_ = Get(AccelerationMax);
				HandlingMin_ = Get(HandlingMin);
				HandlingMax_ = Get(HandlingMax);
				NitroMin_ = Get(NitroMin);
				NitroMax_ = Get(NitroMax);
			}

			static float Get(int _id)
			{
				// GetRV3_GlobalWeightTable_REAL returns null for an unknown id, so reading .Value
				// throws here.
				return DataManager.GetRV3_GlobalWeightTable_REAL(_id).Value;
			}
		}

		/// <summary>
		/// RV3_GlobalWeightTable_INT values, kept by Init.
		/// </summary>
		public static class GlobalWeight_INT
		{
			/// <summary>
			/// All fields are 0 until Init runs.
			/// </summary>
			public static int CampaignChapterCount;
			public static int StageCount;		// stages in one campaign chapter
			public static int PartsMaxLevel;
			public static int VipMaxLevel;
			public static int AccountCreateBonus;	// gems for a new account
			public static int SecondLotteryCost;	// gems for each paid pick of the result lottery

			/// <summary>
			/// INT row ids 1 to 6 map to the fields in declaration order. These ids are separate
			/// from the REAL table's, so INT id 1 and REAL id 1 are different rows.
			/// </summary>
			public static void Init()
			{
				CampaignChapterCount = Get(1);
				StageCount = Get(2);
				PartsMaxLevel = Get(3);
				VipMaxLevel = Get(4);
				AccountCreateBonus = Get(5);
				SecondLotteryCost = Get(6);
			}

			static int Get(int _id)
			{
				return DataManager.GetRV3_GlobalWeightTable_INT(_id).Value;
			}
		}

		/// <summary>
		/// RV3_GlobalWeightTable_TEXT values, kept by Init.
		/// </summary>
		public static class GlobalWeight_TEXT
		{
			/// <summary>
			/// Null until Init runs.
			/// </summary>
			public static string StoreURL;

			public static void Init()
			{
				// Reads TEXT row 1; a missing row throws here, as in the other Inits.
				StoreURL = DataManager.GetRV3_GlobalWeightTable_TEXT(1).Value;
			}
		}

		/// <summary>
		/// Reads a string id, e.g. tEXTS[(int)STR.IRON], as its text in the player's language.
		/// </summary>
		public class TextTable
		{
			/// <summary>
			/// Nothing is cached: each read asks GameManager.GetString, so tEXTS[STR.AccAuto] gives
			/// the text of id 10001 in whatever language is current.
			/// </summary>
			public string this[int _id] { get { return GameManager.GetString(_id); } }
		}

		/// <summary>
		/// The instance holds no state; the indexer does all the work.
		/// </summary>
		public static readonly TextTable tEXTS = new TextTable();

		/// <summary>
		/// The drawing (gacha) row of this type, or null.
		/// </summary>
		public static RV3_DrawingTable GetMyGachaTable(eDrawingType _type)
		{
			// Scans the drawing rows in ID order and returns the first one of the type, so when
			// two rows share a type the lower ID wins. Before LoadAll, it returns null.
			foreach (RV3_DrawingTable table in DataManager.GetRV3_DrawingTables())
			{
				if (table.DrawingType == _type)
					return table;
			}
			return null;
		}

		/// <summary>
		/// True when the car is one of the group's entry cars.
		/// </summary>
		public static bool GetLimitModeOpenState(RV3_LimitGroupTable _group, CarTableData _car)
		{
			// Empty slots hold 0 and are skipped, so a car whose CarJointID is 0 never matches.
			foreach (int jointID in GetEnterCars(_group))
			{
				if (jointID != 0 && jointID == _car.CarJointID)
					return true;
			}
			return false;
		}

		/// <summary>
		/// True when the player owns one of the group's entry cars and the stage is not locked.
		/// </summary>
		public static bool GetLimitModeOpenState(RV3_LimitGroupTable _group, int _stageID)
		{
			// GameManager.Instance.UserData must already be set, since it is read before any
			// check.
			User.Data userData = GameManager.Instance.UserData;
			// A clear state of -1 counts as locked; any other value lets the entry-car check run.
			if (userData.GetCampaignClearState(_stageID) == -1)
				return false;

			foreach (int jointID in GetEnterCars(_group))
			{
				// Owning any one listed car is enough.
				if (jointID != 0 && userData.CheckHaveCar(jointID))
					return true;
			}
			return false;
		}

		static int[] GetEnterCars(RV3_LimitGroupTable _group)
		{
			// Builds a fresh array on each call, in column order 1 to 6.
			return new int[] { _group.EnterCar1, _group.EnterCar2, _group.EnterCar3, _group.EnterCar4, _group.EnterCar5, _group.EnterCar6 };
		}

		/// <summary>
		/// The sprite of the car's class now: its start grade raised by its class-ups (icon_d-class ... icon_s-class).
		/// </summary>
		public static string GetCarClassIcon(CarTableData _car)
		{
			// Five grades, from d up to s.
			string[] grades = new string[] { "d", "c", "b", "a", "s" };
			// The index is start grade - 1 + class-ups, and it must stay within 0 to 4 or the
			// array index throws. For example, BodyStartGrade 2 with UpgradeLV 1 gives index 2,
			// grade b.
			return Values.MakeString("icon_", grades[_car.BodyTable.BodyStartGrade - 1 + _car.UpgradeLV], "-class");
		}

		/// <summary>
		/// The small icon of a reward type, as the reward lists show it.
		/// </summary>
		public static string GetRewardTypeIcon(eRewardType _type)
		{
			// NONE and any unlisted value give an empty string, not null.
			switch (_type)
			{
				case eRewardType.Coin: return "icon_coins";
				case eRewardType.Gem: return "icon_Dia";
				case eRewardType.BP: return "icon_battle-points";
				case eRewardType.LP: return "icon_leader-points";
				case eRewardType.XP: return "icon_exp";
				case eRewardType.Item: return "icon_piece";
				default: return string.Empty;
			}
		}

		/// <summary>
		/// The large icon of a reward type, as the goods cards show it.
		/// </summary>
		public static string GetRewardIconName(eRewardType _type)
		{
			// Covers the same cases as GetRewardTypeIcon but with the larger sprites; Item uses
			// the same piece icon in both.
			switch (_type)
			{
				case eRewardType.Coin: return "icon_big-coins";
				case eRewardType.Gem: return "icon_big-gems";
				case eRewardType.BP: return "icon_big-battle-points";
				case eRewardType.LP: return "icon_big-leader-points";
				case eRewardType.XP: return "icon_big-exp";
				case eRewardType.Item: return "icon_piece";
				default: return string.Empty;
			}
		}

		/// <summary>
		/// name@domain.tld: no spaces, one @, a dot in the domain.
		/// </summary>
		public static bool CheckEmail(string _email)
		{
			// The null test comes first because Regex.IsMatch throws on null. The pattern needs a
			// local part of letters, digits and ._%+-, then an @, then dot-separated labels of
			// letters, digits and hyphens, ending in a label of two or more letters. \z rejects a
			// trailing newline that $ would let through. A domain with no dot fails.
			return _email != null && Regex.IsMatch(_email, @"^[A-Za-z0-9._%+-]+@[A-Za-z0-9-]+(\.[A-Za-z0-9-]+)*\.[A-Za-z]{2,}\z");
		}

		/// <summary>
		/// 6 to 16 letters and digits.
		/// </summary>
		public static bool CheckPassword(string _password)
		{
			// Letters and digits only, 6 to 16 of them. abc123 passes, abc12 is too short, and abc
			// 123 fails on the space. \z again rejects a trailing newline.
			return _password != null && Regex.IsMatch(_password, @"^[A-Za-z0-9]{6,16}\z");
		}

		/// <summary>
		/// String list: ids into RV3_StringTable. Members passed to GameManager.GetString are ids;
		/// members the code uses as text read their row in the player's language on each use.
		/// </summary>
		public static class STR
		{
			/// <summary>
			/// A string id that reads as its text, and as its id when cast to int.
			/// </summary>
			public struct TextId
			{
				/// <summary>
				/// The row id; default(TextId) holds 0.
				/// </summary>
				readonly int id_;

				public TextId(int _id) { id_ = _id; }

				/// <summary>
				/// Explicit, so an id is taken only on purpose: (int)STR.IRON is 10186.
				/// </summary>
				public static explicit operator int(TextId _text) { return _text.id_; }
				/// <summary>
				/// Implicit, so a TextId can go wherever a string is expected, and the text is read
				/// at each conversion. For example, string s = STR.IRON gives id 10186's text in
				/// the current language.
				/// </summary>
				public static implicit operator string(TextId _text) { return GameManager.GetString(_text.id_); }
			}

			// Ids passed to GameManager.GetString
			public const int AccAuto = 10001;
			/// <summary>
			/// Ids 10001 to 10191 run without gaps across this group and the two below.
			/// GetAgreeDesc and GetCollectDesc use 10300 to 10319 and 10400 to 10419.
			/// </summary>
			public const int AccBoth = 10002;
			public const int AccLeft = 10003;
			public const int AccRight = 10004;
			public const int Acceleration = 10005;
			public const int BATTERY_REFILL = 10006;
			public const int BattingAverage = 10007;
			public const int BreakBoth = 10008;
			public const int BreakLeft = 10009;
			public const int BreakRight = 10010;
			public const int ButtonA = 10011;
			public const int ButtonB = 10012;
			public const int ButtonC = 10013;
			public const int ButtonD = 10014;
			public const int BuyIt = 10015;
			public const int CARSELECT = 10016;
			public const int CHAPTER_UNLOCKED = 10017;
			public const int CampaignModeDesc = 10018;
			public const int Chapter_ = 10019;
			public const int Completion_comma = 10020;
			public const int ControllerAuto = 10021;
			public const int ControllerOff = 10022;
			public const int ControllerOn = 10023;
			public const int Current_Rewards = 10024;
			public const int Daily_Pos_Comma_Rewards = 10025;
			public const int Direction = 10026;
			public const int Distance = 10027;
			public const int Done = 10028;
			public const int Handling = 10029;
			public const int HandlingBoth = 10030;
			public const int HandlingCarSliding = 10031;
			public const int HandlingLeft = 10032;
			public const int HandlingPanelAll = 10033;
			public const int HandlingRight = 10034;
			public const int HandlingTilt = 10035;
			public const int HandlingWheelSliding = 10036;
			public const int IN = 10037;
			public const int Joining_players = 10038;
			public const int LEADER_POINT_REWARDS = 10039;
			public const int Laps = 10040;
			public const int MULTIPLAYRACE = 10041;
			public const int MYCAR = 10042;
			public const int MYPOS = 10043;
			public const int Matching_players = 10044;
			public const int MissionNum = 10045;
			public const int Multiplay = 10046;
			public const int MyCURRENTREWARD = 10047;
			public const int ND = 10048;
			public const int Nitro = 10049;
			public const int NumberNo = 10050;
			public const int Offroad = 10051;
			public const int Onroad = 10052;
			public const int Option_Default = 10053;
			public const int Option_Flipped = 10054;
			public const int PLAYERMATCH = 10055;
			public const int PLAYERS = 10056;
			public const int PLAYERS_comma = 10057;
			public const int Qualify_within_the_top = 10058;
			public const int RACEENDS = 10059;
			public const int RACE_ENDS_LEADERBOARDR_EWARDS = 10060;
			public const int RD = 10061;
			public const int REWARDS = 10062;
			public const int Race = 10063;
			public const int Receipt_Total = 10064;
			public const int RefreshMsg = 10065;
			public const int ST = 10066;
			public const int Sliding = 10067;
			public const int TODAYREWARD = 10068;
			public const int TOP = 10069;
			public const int TRACKINFO = 10070;
			public const int TRACK_comma = 10071;
			public const int TiltA = 10072;
			public const int TiltB = 10073;
			public const int TopSpeed = 10074;
			public const int UNAVAILBLE = 10075;
			public const int UnableToPurchase = 10076;
			public const int UnableToPurchase_Msg_Coin = 10077;
			public const int UnableToPurchase_Msg_Gem = 10078;
			public const int WAITING = 10079;
			public const int Wheel = 10080;

			// Texts
			public static string BuyCount { get { return GameManager.GetString(10081); } }
			/// <summary>
			/// Each property reads its row again on every use, so a language change shows on the
			/// next read without any refresh.
			/// </summary>
			public static string BuyIt_Msg_Car { get { return GameManager.GetString(10082); } }
			public static string BuyIt_Msg_Coin { get { return GameManager.GetString(10083); } }
			public static string BuyIt_Msg_Gem { get { return GameManager.GetString(10084); } }
			public static string Cancel { get { return GameManager.GetString(10085); } }
			public static string CarChange { get { return GameManager.GetString(10086); } }
			public static string CarInfo_NewCar_OpenMsg { get { return GameManager.GetString(10087); } }
			public static string CarInfo_Upgrade_OpenMsg { get { return GameManager.GetString(10088); } }
			public static string CarUpgrade { get { return GameManager.GetString(10089); } }
			public static string CheckServer { get { return GameManager.GetString(10090); } }
			public static string ClearedMsg_Msg { get { return GameManager.GetString(10091); } }
			public static string ClearedMsg_Title { get { return GameManager.GetString(10092); } }
			public static string CompareValue { get { return GameManager.GetString(10093); } }
			public static string ConditionItem_Lock_Campaign_Msg { get { return GameManager.GetString(10094); } }
			public static string ConditionItem_Lock_Campaign_Title { get { return GameManager.GetString(10095); } }
			public static string ConditionItem_Lock_Limit_Msg { get { return GameManager.GetString(10096); } }
			public static string ConditionItem_Lock_Limit_Title { get { return GameManager.GetString(10097); } }
			public static string Condition_AfterMarket { get { return GameManager.GetString(10098); } }
			public static string Condition_BpShop { get { return GameManager.GetString(10099); } }
			public static string Condition_Campaign { get { return GameManager.GetString(10100); } }
			public static string Condition_Drawing { get { return GameManager.GetString(10101); } }
			public static string Condition_Limit { get { return GameManager.GetString(10102); } }
			public static string Condition_OnlyEvent { get { return GameManager.GetString(10103); } }
			public static string Confirm { get { return GameManager.GetString(10104); } }
			public static string DISTANCE_LONG { get { return GameManager.GetString(10105); } }
			public static string DISTANCE_MIDDLE { get { return GameManager.GetString(10106); } }
			public static string DISTANCE_SHORT { get { return GameManager.GetString(10107); } }
			public static string DownloadUpdate { get { return GameManager.GetString(10108); } }
			public static string Error { get { return GameManager.GetString(10109); } }
			public static string ErrorMsg_DoNotAgree { get { return GameManager.GetString(10110); } }
			public static string FBShare_CampaignRaceTime_Desc { get { return GameManager.GetString(10111); } }
			public static string FBShare_LimitRaceTime_Desc { get { return GameManager.GetString(10112); } }
			public static string FBShare_RaceReport_Desc { get { return GameManager.GetString(10113); } }
			public static string FBShare_Showroom_Desc { get { return GameManager.GetString(10114); } }
			public static string FBShare_Success { get { return GameManager.GetString(10115); } }
			public static string GetVipExp { get { return GameManager.GetString(10116); } }
			public static string GiveUp_GoToLobby { get { return GameManager.GetString(10117); } }
			public static string GiveUp_GoToSelect { get { return GameManager.GetString(10118); } }
			public static string GiveUp_Title { get { return GameManager.GetString(10119); } }
			public static string Guide_DailyMission_Msg { get { return GameManager.GetString(10120); } }
			public static string Guide_DailyMission_Title { get { return GameManager.GetString(10121); } }
			public static string Guide_FreeGacha_Msg { get { return GameManager.GetString(10122); } }
			public static string Guide_FreeGacha_Title { get { return GameManager.GetString(10123); } }
			public static string Guide_Upgrade_Msg { get { return GameManager.GetString(10124); } }
			public static string Info { get { return GameManager.GetString(10125); } }
			public static string Invalid_Character { get { return GameManager.GetString(10126); } }
			public static string Invalid_Email { get { return GameManager.GetString(10127); } }
			public static string Invalid_Password { get { return GameManager.GetString(10128); } }
			public static string LimitMode_ChangeCarErr_Msg { get { return GameManager.GetString(10129); } }
			public static string LimitMode_ChangeCarErr_Title { get { return GameManager.GetString(10130); } }
			public static string Max { get { return GameManager.GetString(10131); } }
			public static string MaxCount_InviteFBFriend_Desc { get { return GameManager.GetString(10132); } }
			public static string MaxCount_InviteFBFriend_Title { get { return GameManager.GetString(10133); } }
			public static string MaxLevel { get { return GameManager.GetString(10134); } }
			public static string Msg_ExitGame { get { return GameManager.GetString(10135); } }
			public static string Msg_NotOpenGP { get { return GameManager.GetString(10136); } }
			public static string Msg_NotOpenLimit { get { return GameManager.GetString(10137); } }
			public static string NO { get { return GameManager.GetString(10138); } }
			public static string NeedMoreMsg_Coin { get { return GameManager.GetString(10139); } }
			public static string NeedMoreMsg_Gem { get { return GameManager.GetString(10140); } }
			public static string NeedMore_Bp { get { return GameManager.GetString(10141); } }
			public static string NeedMore_Coin { get { return GameManager.GetString(10142); } }
			public static string NeedMore_Gem { get { return GameManager.GetString(10143); } }
			public static string NewUpdate_Market { get { return GameManager.GetString(10144); } }
			public static string NewUpdate_Market2 { get { return GameManager.GetString(10145); } }
			public static string OpenConditionLevel { get { return GameManager.GetString(10146); } }
			public static string POINT { get { return GameManager.GetString(10147); } }
			public static string POS_comma { get { return GameManager.GetString(10148); } }
			public static string PlayerID { get { return GameManager.GetString(10149); } }
			public static string PleaseConnectInternet { get { return GameManager.GetString(10150); } }
			public static string PushNotification_FreeGachaTitle { get { return GameManager.GetString(10151); } }
			public static string PushNotification_FreePremiumGacha { get { return GameManager.GetString(10152); } }
			public static string PushNotification_FreeStandardGacha { get { return GameManager.GetString(10153); } }
			public static string PushNotification_FullBattery { get { return GameManager.GetString(10154); } }
			public static string PushNotification_FullBatteryTitle { get { return GameManager.GetString(10155); } }
			public static string RefreshOver_Msg { get { return GameManager.GetString(10156); } }
			public static string RefreshOver_Title { get { return GameManager.GetString(10157); } }
			public static string Result_CampaignMode { get { return GameManager.GetString(10158); } }
			public static string Result_LimitMode { get { return GameManager.GetString(10159); } }
			public static string SEASON_RANKING { get { return GameManager.GetString(10160); } }
			public static string SaleMsg_Discount { get { return GameManager.GetString(10161); } }
			public static string SaleMsg_More { get { return GameManager.GetString(10162); } }
			public static string Social_LoggedIn { get { return GameManager.GetString(10163); } }
			public static string Social_NotLoggedIn { get { return GameManager.GetString(10164); } }
			public static string Sold { get { return GameManager.GetString(10165); } }
			public static string StepUpParts_Normal { get { return GameManager.GetString(10166); } }
			public static string StepUpParts_Special { get { return GameManager.GetString(10167); } }
			public static string TODAY_RANKING { get { return GameManager.GetString(10168); } }
			public static string TOP_100_RANKING { get { return GameManager.GetString(10169); } }
			public static string TimeD { get { return GameManager.GetString(10170); } }
			public static string TimeH { get { return GameManager.GetString(10171); } }
			public static string TimeM { get { return GameManager.GetString(10172); } }
			public static string TimeS { get { return GameManager.GetString(10173); } }
			public static string Title_FaceBookPlatformBind { get { return GameManager.GetString(10174); } }
			public static string Title_Grand { get { return GameManager.GetString(10175); } }
			public static string Title_Internal { get { return GameManager.GetString(10176); } }
			public static string Title_Prix { get { return GameManager.GetString(10177); } }
			public static string Title_World { get { return GameManager.GetString(10178); } }
			public static string VipLv { get { return GameManager.GetString(10179); } }
			public static string YES { get { return GameManager.GetString(10180); } }

			// Texts also indexed by id
			public static readonly TextId BonusMission_Jump = new TextId(10181);
			/// <summary>
			/// These static readonly TextIds hold only the id. Reading one as a string runs the
			/// lookup each time, and casting it to int gives the id back.
			/// </summary>
			public static readonly TextId BonusMission_NearMiss = new TextId(10182);
			public static readonly TextId BonusMission_Nitro = new TextId(10183);
			public static readonly TextId BonusMission_PerfectRace = new TextId(10184);
			public static readonly TextId CARBON = new TextId(10185);
			public static readonly TextId IRON = new TextId(10186);
			public static readonly TextId Mission_BossTop3 = new TextId(10187);
			public static readonly TextId Mission_BossWin = new TextId(10188);
			public static readonly TextId PLASTIC = new TextId(10189);
			public static readonly TextId RUBBER = new TextId(10190);
			public static readonly TextId TITANIUM = new TextId(10191);

			/// <summary>Line _index (0 to 19) of the terms of service.</summary>
			public static string GetAgreeDesc(int _index) { return GameManager.GetString(10300 + _index); }

			/// <summary>Line _index (0 to 19) of the personal information collection terms.</summary>
			public static string GetCollectDesc(int _index) { return GameManager.GetString(10400 + _index); }
		}
	}
}
