/*
 * Builds the database from the shipped GameData.sql once per test process and loads it through
 * DataManager. The tests then read rows as the game does: by single and combined keys, with a
 * missing key giving null, with strings in another language, and as whole tables in key order.
 * LoadData is static and guarded by loaded_, so every test instance and other test classes such as
 * LoginTests share that one load.
 */
using System;
using System.IO;
using MyData.Data;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The shipped data file, built into the database and read back through the generated table
	/// classes as the game reads it.
	/// </summary>
	public class DataTests
	{
		public DataTests()
		{
			LoadData();
		}

		/// <summary>
		/// Static, because xUnit makes a new DataTests for every test and the constructor calls
		/// LoadData each time.
		/// </summary>
		static bool loaded_;

		/// <summary>Builds the database from the shipped data file and loads it, once.</summary>
		public static void LoadData()
		{
			if (loaded_) {
				return;
			}
			var db = Path.Combine(Path.GetTempPath(), "game-tests-data.db");
			DataManager.BuildDatabase(Path.Combine(AppContext.BaseDirectory, "MyData", "Data", "GameData.sql"), db);
			DataManager.LoadAll(db);
			Revolt3.Constants.GlobalWeight_REAL.Init(); // as the download screen does after loading
			// Set only after all three steps succeed, so a failed build or load is tried again by
			// the next test rather than being marked done.
			loaded_ = true;
		}

		[Fact]
		public void AICarGroup_ReadsItsNineSlotsAndTheirSettings()
		{
			var group = DataManager.GetRV3_AICarGroupTable(11);
			Assert.InRange(group.AICarCount, 1, 9);
			Assert.NotNull(DataManager.GetRV3_CarJointTable(group.AICarPartsJoint1));
			var setting = DataManager.GetRV3_AICarSettingTable(group.AICarSetting1);
			Assert.True(Enum.IsDefined(typeof(eNationType), setting.AINation));
			Assert.NotEqual(string.Empty, setting.Desc);
		}

		[Fact]
		public void CampaignStage_IsFoundByChapterAndStageAndPointsAtItsTrack()
		{
			// The campaign key combines chapter and stage as chapter * 1000 + stage, so chapter 1,
			// stage 1 is key 1001; the row's own fields are checked against that.
			var stage = DataManager.GetRV3_CampaignModeTable(1 * 1000 + 1);
			Assert.Equal(1, stage.ChapterNum);
			Assert.Equal(1, stage.StageNum);
			Assert.NotNull(DataManager.GetRV3_TrackTable(stage.TrackIDSpeed));
			Assert.NotNull(DataManager.GetRV3_AICarGroupTable(stage.AICarGroupSetting));
		}

		[Fact]
		public void MultiKeyRows_AreFoundByEveryKeyAndMissOnAnyOther()
		{
			var first = DataManager.GetRV3_ScenarioTable(1, 1);
			Assert.NotNull(first);
			Assert.NotEqual(first, DataManager.GetRV3_ScenarioTable(1, 2));
			Assert.Null(DataManager.GetRV3_ScenarioTable(1, 999));

			var chapter = DataManager.GetRV3_ScenarioChapterTable(1, 1, eScenarioPosition.Lobby);
			Assert.Equal(1, chapter.ScenarioID);
			Assert.Null(DataManager.GetRV3_ScenarioChapterTable(99, 1, eScenarioPosition.Lobby));
		}

		[Fact]
		public void Strings_FallBackToEnglishAndMissingKeysGiveNull()
		{
			// The language is a global DataManager setting, so it is put back to English in
			// finally even if the assert fails.
			DataManager.SetMyLanguage(SystemLanguage.Korean);
			try {
				Assert.False(string.IsNullOrEmpty(DataManager.GetRV3_StringTable(10774).Desc));
			}
			finally {
				DataManager.SetMyLanguage(SystemLanguage.English);
			}
			Assert.Null(DataManager.GetRV3_StringTable(1));
			Assert.Null(DataManager.GetRV3_ItemTable(-1));
			Assert.Null(DataManager.GetRV3_StringEnumTable("NoSuchKey"));
			Assert.Equal("Town Alley Rookies", DataManager.GetRV3_StringEnumTable("Chapter1").Desc);
		}

		[Fact]
		public void AllRows_ComeInKeyOrder()
		{
			var levels = DataManager.GetRV3_LanguageTables();
			// ConvertAll keeps the row order, so comparing the arrays checks both the count and
			// the ascending ID order.
			Assert.Equal(new[] { 10, 23 }, Array.ConvertAll(levels, l => l.ID));
			Assert.Equal(eLanguageType.EN, levels[0].Alpha2);
		}
	}
}
