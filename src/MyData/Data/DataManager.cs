/*
 * Loads each game data table from one SQLite file into memory and serves rows by key or as a
 * key-ordered array. Every Table adds itself to tables_ while its static field is initialized, and
 * LoadAll walks that list in declaration order, so a new table needs only a field here and a row
 * class named like its SQL table. BuildDatabase, when used, must run before LoadAll on the same
 * path. Lookups made before LoadAll see empty tables and return null. String lookups go through
 * myLanguage_, which SetMyLanguage sets and which falls back to English both there and at each
 * lookup.
 */
namespace MyData.Data
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using UnityEngine;

	// Holds every data table read from the SQLite database: one row by its key columns, or all rows in key order.
	public static class DataManager
	{
		/// <summary>
		/// Non-generic view of a table, so tables with different key and row types can sit in one
		/// list for LoadAll.
		/// </summary>
		interface ITable
		{
			void Load(string _dbPath);
		}

		/// <summary>
		/// One table's rows, kept twice: sorted in All for listing and hashed in rows_ for lookup.
		/// Both come from the same load and share the same row objects.
		/// </summary>
		class Table<TKey, TRow> : ITable where TRow : AData
		{
			/// <summary>
			/// Called once for each database row to get the object that SetData fills. Its result
			/// must be a TRow, or the cast in Load throws.
			/// </summary>
			readonly Func<AData> create_;
			/// <summary>
			/// Used both to sort All and to key rows_, so All comes out in key order, compared part
			/// by part for tuple keys.
			/// </summary>
			readonly Func<TRow, TKey> key_;
			/// <summary>
			/// Replaced by a new dictionary on every Load rather than cleared.
			/// </summary>
			Dictionary<TKey, TRow> rows_ = new Dictionary<TKey, TRow>();

			/// <summary>
			/// Empty until the first Load. The list getters hand out this array itself, not a copy.
			/// </summary>
			public TRow[] All { get; private set; } = new TRow[0];

			/// <summary>
			/// Runs during DataManager's static initialization. Adding to tables_ here is what
			/// makes LoadAll see this table.
			/// </summary>
			public Table(Func<AData> _create, Func<TRow, TKey> _key)
			{
				create_ = _create;
				key_ = _key;
				tables_.Add(this);
			}

			public TRow Get(TKey _key)
			{
				TRow row;
				// The null test only matters for the string-keyed table, since Dictionary rejects
				// a null key; value-type keys always pass it. A missing key gives null rather than
				// an exception.
				return _key != null && rows_.TryGetValue(_key, out row) ? row : null;
			}

			// The SQL table is named after the row class.
			public void Load(string _dbPath)
			{
				List<TRow> rows = new List<TRow>();
				// The using block disposes the query even when SetData throws. If the read fails,
				// All and rows_ keep the previous load's rows, because neither is touched until
				// after this block.
				using (SQLiteQuery query = new SQLiteQuery(_dbPath, "SELECT * FROM " + typeof(TRow).Name))
				{
					while (query.Step())
					{
						// A new object is made for each row, so every entry in All is a distinct
						// row.
						TRow row = (TRow)create_();
						row.SetData(query);
						rows.Add(row);
					}
				}
				// Example: scenario keys (1,2), (1,1), (2,1) come out as (1,1), (1,2), (2,1).
				All = rows.OrderBy(key_).ToArray();
				rows_ = new Dictionary<TKey, TRow>();
				foreach (TRow row in All)
				{
					// TryAdd returns false on a repeated key, which aborts the load. At that point
					// All already holds the new rows, while rows_ holds only the keys that came
					// before the repeat.
					if (!rows_.TryAdd(key_(row), row))
						throw new InvalidDataException(typeof(TRow).Name + ": duplicate key " + key_(row));
				}
			}
		}

		// Declared before the tables: each table adds itself here when it is created.
		static readonly List<ITable> tables_ = new List<ITable>();

		/// <summary>
		/// Each field builds and registers one table: the factory makes empty rows and the lambda
		/// gives the key. Static fields initialize top to bottom, which fixes the order in which
		/// LoadAll reads them.
		/// </summary>
		static readonly Table<int, RV3_AICarGroupTable> aiCarGroup_ = new(RV3_AICarGroupTable.GetInstance, r => r.ID);
		static readonly Table<int, RV3_AICarSettingTable> aiCarSetting_ = new(RV3_AICarSettingTable.GetInstance, r => r.ID);
		static readonly Table<int, RV3_AIItemUseProbTable> aiItemUseProb_ = new(RV3_AIItemUseProbTable.GetInstance, r => r.ID);
		static readonly Table<int, RV3_AchieveTable> achieve_ = new(RV3_AchieveTable.GetInstance, r => r.ID);
		static readonly Table<int, RV3_AttendanceTable> attendance_ = new(RV3_AttendanceTable.GetInstance, r => r.ID);
		static readonly Table<int, RV3_CampaignModeTable> campaignMode_ = new(RV3_CampaignModeTable.GetInstance, r => r.ID);
		static readonly Table<int, RV3_CarBodyTable> carBody_ = new(RV3_CarBodyTable.GetInstance, r => r.ID);
		/// <summary>
		/// Two-part key: one row per body ID and upgrade level.
		/// </summary>
		static readonly Table<(int, int), RV3_CarBodyStatTable> carBodyStat_ = new(RV3_CarBodyStatTable.GetInstance, r => (r.BodyID, r.UpgradeLV));
		static readonly Table<int, RV3_CarDecalGroupTable> carDecalGroup_ = new(RV3_CarDecalGroupTable.GetInstance, r => r.ID);
		static readonly Table<int, RV3_CarDecalTable> carDecal_ = new(RV3_CarDecalTable.GetInstance, r => r.ID);
		static readonly Table<int, RV3_CarJointTable> carJoint_ = new(RV3_CarJointTable.GetInstance, r => r.ID);
		static readonly Table<int, RV3_CarPartsStepTable> carPartsStep_ = new(RV3_CarPartsStepTable.GetInstance, r => r.ID);
		static readonly Table<int, RV3_CarUpgradeTable> carUpgrade_ = new(RV3_CarUpgradeTable.GetInstance, r => r.ID);
		static readonly Table<int, RV3_DailyChallangeTable> dailyChallange_ = new(RV3_DailyChallangeTable.GetInstance, r => r.ID);
		static readonly Table<int, RV3_DrawingTable> drawing_ = new(RV3_DrawingTable.GetInstance, r => r.ID);
		static readonly Table<int, RV3_FilterLanguage> filterLanguage_ = new(RV3_FilterLanguage.GetInstance, r => r.ID);
		static readonly Table<int, RV3_GlobalWeightTable_REAL> globalWeightReal_ = new(RV3_GlobalWeightTable_REAL.GetInstance, r => r.ID);
		static readonly Table<int, RV3_GlobalWeightTable_INT> globalWeightInt_ = new(RV3_GlobalWeightTable_INT.GetInstance, r => r.ID);
		static readonly Table<int, RV3_GlobalWeightTable_TEXT> globalWeightText_ = new(RV3_GlobalWeightTable_TEXT.GetInstance, r => r.ID);
		static readonly Table<int, RV3_ItemSET> itemSet_ = new(RV3_ItemSET.GetInstance, r => r.ID);
		static readonly Table<int, RV3_ItemTable> item_ = new(RV3_ItemTable.GetInstance, r => r.ID);
		static readonly Table<int, RV3_LanguageTable> language_ = new(RV3_LanguageTable.GetInstance, r => r.ID);
		static readonly Table<int, RV3_LimitGroupTable> limitGroup_ = new(RV3_LimitGroupTable.GetInstance, r => r.ID);
		static readonly Table<int, RV3_ModeTable> mode_ = new(RV3_ModeTable.GetInstance, r => r.ID);
		static readonly Table<int, RV3_MultiplayLPRewardTable> multiplayLPReward_ = new(RV3_MultiplayLPRewardTable.GetInstance, r => r.ID);
		static readonly Table<int, RV3_MultiplayRankRewardTable> multiplayRankReward_ = new(RV3_MultiplayRankRewardTable.GetInstance, r => r.ID);
		/// <summary>
		/// Keyed by the enum eNationType, so All is sorted by the enum's underlying value.
		/// </summary>
		static readonly Table<eNationType, RV3_NationTable> nation_ = new(RV3_NationTable.GetInstance, r => r.ID);
		static readonly Table<int, RV3_NitroChargeSpeedTable> nitroChargeSpeed_ = new(RV3_NitroChargeSpeedTable.GetInstance, r => r.ID);
		static readonly Table<int, RV3_NitroChargeTimeTable> nitroChargeTime_ = new(RV3_NitroChargeTimeTable.GetInstance, r => r.ID);
		/// <summary>
		/// Three-part key. All sorts by chapter, then stage, then position, with Lobby (0) before
		/// Chapter (1).
		/// </summary>
		static readonly Table<(int, int, eScenarioPosition), RV3_ScenarioChapterTable> scenarioChapter_ = new(RV3_ScenarioChapterTable.GetInstance, r => (r.Chapter, r.Stage, r.Position));
		static readonly Table<int, RV3_ScenarioLevelTable> scenarioLevel_ = new(RV3_ScenarioLevelTable.GetInstance, r => r.ID);
		/// <summary>
		/// One row per scenario ID and step.
		/// </summary>
		static readonly Table<(int, int), RV3_ScenarioTable> scenario_ = new(RV3_ScenarioTable.GetInstance, r => (r.ID, r.Step));
		static readonly Table<int, RV3_ShopGoodsTable> shopGoods_ = new(RV3_ShopGoodsTable.GetInstance, r => r.ID);
		static readonly Table<int, RV3_ShopTable> shop_ = new(RV3_ShopTable.GetInstance, r => r.ID);
		/// <summary>
		/// The only string key; Get's null test guards this table.
		/// </summary>
		static readonly Table<string, RV3_StringEnumTable> stringEnum_ = new(RV3_StringEnumTable.GetInstance, r => r.ID);
		/// <summary>
		/// Keyed by string ID and language. The language is a SystemLanguage int, the same form
		/// myLanguage_ uses.
		/// </summary>
		static readonly Table<(int, int), RV3_StringTable> string_ = new(RV3_StringTable.GetInstance, r => (r.ID, r.Language));
		static readonly Table<int, RV3_TipTable> tip_ = new(RV3_TipTable.GetInstance, r => r.ID);
		static readonly Table<int, RV3_TrackTable> track_ = new(RV3_TrackTable.GetInstance, r => r.ID);
		static readonly Table<int, RV3_UserLevelUpTable> userLevelUp_ = new(RV3_UserLevelUpTable.GetInstance, r => r.ID);
		static readonly Table<int, RV3_VIPTable> vip_ = new(RV3_VIPTable.GetInstance, r => r.ID);
		static readonly Table<int, RV3_WGPRewardTable> wgpReward_ = new(RV3_WGPRewardTable.GetInstance, r => r.ID);
		static readonly Table<int, RV3_WGPTable> wgp_ = new(RV3_WGPTable.GetInstance, r => r.ID);

		/// <summary>
		/// A SystemLanguage value as an int. It stays English until SetMyLanguage runs; nothing
		/// here reads the saved PlayerPrefs value back.
		/// </summary>
		static int myLanguage_ = (int)SystemLanguage.English;

		// Executes the shipped SQL text (schema and rows) into a fresh database file.
		public static void BuildDatabase(string _sqlPath, string _dbPath)
		{
			// Deleting first means the script runs on an empty file, so its table creation does
			// not meet a previous build's tables. The old file is gone before ReadAllText runs, so
			// a missing script leaves no database at all.
			if (File.Exists(_dbPath))
				File.Delete(_dbPath);
			SQLiteQuery.Execute(_dbPath, File.ReadAllText(_sqlPath));
		}

		// Reads every table from the database file, replacing what was loaded before.
		public static void LoadAll(string _dbPath)
		{
			// A throw from one table stops the loop, and the tables after it keep their previous
			// rows.
			foreach (ITable table in tables_)
				table.Load(_dbPath);
		}

		// Sets and saves the player's language; one without a language row (a device's other language) is English.
		public static void SetMyLanguage(SystemLanguage _language)
		{
			// Needs LoadAll first: with an empty language table, every choice turns into English.
			// Likewise, a device language with no row is saved as English.
			if (language_.Get((int)_language) == null)
				_language = SystemLanguage.English;
			myLanguage_ = (int)_language;
			// The key is named in full because PlayerPrefs alone, in this file, means Unity's
			// class.
			PlayerPrefs.SetInt(Revolt3.Constants.PlayerPrefs.MyLanguage, myLanguage_);
		}

		// The string in the player's language, else the English one, else null.
		public static RV3_StringTable GetRV3_StringTable(int _id) => string_.Get((_id, myLanguage_)) ?? string_.Get((_id, (int)SystemLanguage.English));

		/// <summary>
		/// Single-row getters return null for an unknown key or before LoadAll, so callers must
		/// check the result.
		/// </summary>
		public static RV3_AICarGroupTable GetRV3_AICarGroupTable(int _id) => aiCarGroup_.Get(_id);
		public static RV3_AICarSettingTable GetRV3_AICarSettingTable(int _id) => aiCarSetting_.Get(_id);
		public static RV3_AIItemUseProbTable GetRV3_AIItemUseProbTable(int _id) => aiItemUseProb_.Get(_id);
		public static RV3_CampaignModeTable GetRV3_CampaignModeTable(int _id) => campaignMode_.Get(_id);
		public static RV3_CarBodyTable GetRV3_CarBodyTable(int _id) => carBody_.Get(_id);
		/// <summary>
		/// Both parts must match: body 5 at upgrade level 2 finds only the row with BodyID 5 and
		/// UpgradeLV 2.
		/// </summary>
		public static RV3_CarBodyStatTable GetRV3_CarBodyStatTable(int _bodyID, int _upgradeLV) => carBodyStat_.Get((_bodyID, _upgradeLV));
		public static RV3_CarDecalGroupTable GetRV3_CarDecalGroupTable(int _id) => carDecalGroup_.Get(_id);
		public static RV3_CarDecalTable GetRV3_CarDecalTable(int _id) => carDecal_.Get(_id);
		public static RV3_CarJointTable GetRV3_CarJointTable(int _id) => carJoint_.Get(_id);
		public static RV3_CarPartsStepTable GetRV3_CarPartsStepTable(int _id) => carPartsStep_.Get(_id);
		public static RV3_CarUpgradeTable GetRV3_CarUpgradeTable(int _id) => carUpgrade_.Get(_id);
		public static RV3_GlobalWeightTable_REAL GetRV3_GlobalWeightTable_REAL(int _id) => globalWeightReal_.Get(_id);
		public static RV3_GlobalWeightTable_INT GetRV3_GlobalWeightTable_INT(int _id) => globalWeightInt_.Get(_id);
		public static RV3_GlobalWeightTable_TEXT GetRV3_GlobalWeightTable_TEXT(int _id) => globalWeightText_.Get(_id);
		public static RV3_ItemSET GetRV3_ItemSET(int _id) => itemSet_.Get(_id);
		public static RV3_ItemTable GetRV3_ItemTable(int _id) => item_.Get(_id);
		public static RV3_LanguageTable GetRV3_LanguageTable(int _id) => language_.Get(_id);
		public static RV3_LimitGroupTable GetRV3_LimitGroupTable(int _id) => limitGroup_.Get(_id);
		public static RV3_ModeTable GetRV3_ModeTable(int _id) => mode_.Get(_id);
		/// <summary>
		/// All three parts must match; the same chapter and stage can hold one Lobby row and one
		/// Chapter row.
		/// </summary>
		public static RV3_ScenarioChapterTable GetRV3_ScenarioChapterTable(int _chapter, int _stage, eScenarioPosition _position) => scenarioChapter_.Get((_chapter, _stage, _position));
		public static RV3_ScenarioLevelTable GetRV3_ScenarioLevelTable(int _id) => scenarioLevel_.Get(_id);
		public static RV3_ScenarioTable GetRV3_ScenarioTable(int _id, int _step) => scenario_.Get((_id, _step));
		public static RV3_ShopGoodsTable GetRV3_ShopGoodsTable(int _id) => shopGoods_.Get(_id);
		/// <summary>
		/// A null id returns null instead of throwing.
		/// </summary>
		public static RV3_StringEnumTable GetRV3_StringEnumTable(string _id) => stringEnum_.Get(_id);
		public static RV3_TrackTable GetRV3_TrackTable(int _id) => track_.Get(_id);
		public static RV3_UserLevelUpTable GetRV3_UserLevelUpTable(int _id) => userLevelUp_.Get(_id);
		public static RV3_VIPTable GetRV3_VIPTable(int _id) => vip_.Get(_id);
		public static RV3_WGPTable GetRV3_WGPTable(int _id) => wgp_.Get(_id);

		/// <summary>
		/// List getters return the table's own key-sorted array, which is empty before LoadAll.
		/// Writing into it changes it for every caller until the next load replaces it.
		/// </summary>
		public static RV3_AchieveTable[] GetRV3_AchieveTables() => achieve_.All;
		public static RV3_AttendanceTable[] GetRV3_AttendanceTables() => attendance_.All;
		public static RV3_CarBodyTable[] GetRV3_CarBodyTables() => carBody_.All;
		public static RV3_DailyChallangeTable[] GetRV3_DailyChallangeTables() => dailyChallange_.All;
		public static RV3_DrawingTable[] GetRV3_DrawingTables() => drawing_.All;
		public static RV3_FilterLanguage[] GetRV3_FilterLanguages() => filterLanguage_.All;
		public static RV3_ItemTable[] GetRV3_ItemTables() => item_.All;
		public static RV3_LanguageTable[] GetRV3_LanguageTables() => language_.All;
		public static RV3_LimitGroupTable[] GetRV3_LimitGroupTables() => limitGroup_.All;
		public static RV3_MultiplayLPRewardTable[] GetRV3_MultiplayLPRewardTables() => multiplayLPReward_.All;
		public static RV3_MultiplayRankRewardTable[] GetRV3_MultiplayRankRewardTables() => multiplayRankReward_.All;
		public static RV3_NationTable[] GetRV3_NationTables() => nation_.All;
		public static RV3_NitroChargeSpeedTable[] GetRV3_NitroChargeSpeedTables() => nitroChargeSpeed_.All;
		public static RV3_NitroChargeTimeTable[] GetRV3_NitroChargeTimeTables() => nitroChargeTime_.All;
		public static RV3_ShopGoodsTable[] GetRV3_ShopGoodsTables() => shopGoods_.All;
		public static RV3_ShopTable[] GetRV3_ShopTables() => shop_.All;
		public static RV3_TipTable[] GetRV3_TipTables() => tip_.All;
		public static RV3_VIPTable[] GetRV3_VIPTables() => vip_.All;
		public static RV3_WGPRewardTable[] GetRV3_WGPRewardTables() => wgpReward_.All;
	}
}
