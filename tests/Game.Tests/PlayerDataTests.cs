/*
 * Checks table lookups and the Data component's rules without a scene. xUnit makes one instance
 * per test, so the constructor reloads the tables and clears a temp folder through
 * FirstScene.Clear before each test. NewUserData builds a Data component on a new GameObject and
 * fills it from a JSON string, which is how the tests set counts, times and owned cars.
 */
using System.IO;
using Boomlagoon.JSON;
using MyData.Data;
using Revolt3;
using Revolt3.Car;
using Revolt3.User;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The rules the definitions and the player data carry: gacha tables, limit groups, account
	/// checks, battery charge, the JSON intake and the saved options.
	/// </summary>
	public class PlayerDataTests
	{
		public PlayerDataTests()
		{
			DataTests.LoadData();
			FirstScene.Clear(Path.Combine(Path.GetTempPath(), "game-tests"));
		}

		static Data NewUserData(string json)
		{
			var data = new GameObject("UserData").AddComponent<Data>();
			data.FromJsonObject(JSONObject.Parse(json));
			return data;
		}

		[Fact]
		public void GachaTable_IsPickedByDrawType()
		{
			foreach (eDrawingType type in System.Enum.GetValues(typeof(eDrawingType))) {
				// Every drawing type must map to a gacha table of that same type.
				Assert.Equal(type, Constants.GetMyGachaTable(type).DrawingType);
			}
		}

		[Fact]
		public void LimitGroup_OpensOnlyForItsEntryCars()
		{
			var onroad = DataManager.GetRV3_LimitGroupTable(1);
			// A car listed for the group opens it, and a car outside the group does not.
			Assert.True(Constants.GetLimitModeOpenState(onroad, new CarTableData(0, DataManager.GetRV3_CarJointTable(1101))));
			Assert.False(Constants.GetLimitModeOpenState(onroad, new CarTableData(0, DataManager.GetRV3_CarJointTable(1105))));
		}

		[Fact]
		public void AccountChecks_RefuseMalformedEmailsAndPasswords()
		{
			// Emails need a dotted part after @ and no space; passwords need at least six
			// characters and no space, as abc12 and abc 1234 show.
			Assert.True(Constants.CheckEmail("racer@example.com"));
			Assert.False(Constants.CheckEmail("racer@example"));
			Assert.False(Constants.CheckEmail("racer example.com"));
			Assert.True(Constants.CheckPassword("abc123"));
			Assert.False(Constants.CheckPassword("abc12"));
			Assert.False(Constants.CheckPassword("abc 1234"));
		}

		[Fact]
		public void Battery_FullChargeTimeCountsEveryMissingUnit()
		{
			var max = DataManager.GetRV3_GlobalWeightTable_INT(101).Value;
			var seconds = DataManager.GetRV3_GlobalWeightTable_INT(102).Value;
			// Seconds since the Unix epoch, the form in which the battery time field is given.
			var now = (long)(DateClass.Now - new System.DateTime(1970, 1, 1)).TotalSeconds;
			var data = NewUserData("{\"battery\":[{\"type\":\"Battery\",\"count\":" + (max - 2) + ",\"time\":" + now + "}]}");

			// Two missing units at seconds each make a full charge of 2 * seconds, less up to 2
			// for the time gone since now was taken.
			Assert.InRange(data.BatteryFullChargeTime(eTicketType.Battery), 2 * seconds - 2, 2 * seconds);
			// max - 2 units are on hand, so asking for max fails.
			Assert.True(data.CheckBattery(eTicketType.Battery, max - 2));
			Assert.False(data.CheckBattery(eTicketType.Battery, max));

			// A count of zero stamped one charge period ago.
			data.FromJsonObjectBattery(JSONObject.Parse("{\"battery\":[{\"type\":\"Battery\",\"count\":0,\"time\":" + (now - seconds) + "}]}"));
			Assert.True(data.CheckBattery(eTicketType.Battery, 1)); // one unit charged since
		}

		[Fact]
		public void UserBlock_IsTakenInWithCarsInventoryAndStages()
		{
			var data = NewUserData(@"{
				""user"": { ""uuid"": 7, ""nickname"": ""Ace"", ""level"": 3, ""exp"": 10, ""coin"": 500, ""gem"": 20, ""bp"": 5,
					""progress_chapter"": 1, ""progress_stage"": 2, ""selected_car"": 1102 },
				""inven"": [ { ""id"": 5001, ""count"": 4 } ],
				""car"": [ { ""jointid"": 1101, ""operation_lv"": 101, ""operation_step"": [0,0,0,0], ""control_lv"": 201, ""control_step"": [0,0,0,0],
					""tire_lv"": 301, ""tire_step"": [0,0,0,0], ""upgrade_lv"": 0, ""decal_slot"": 0, ""decal_buy"": [1,0,0,0,0] },
					{ ""jointid"": 1102, ""operation_lv"": 101, ""operation_step"": [1,0,0,0], ""control_lv"": 201, ""control_step"": [0,0,0,0],
					""tire_lv"": 301, ""tire_step"": [0,0,0,0], ""upgrade_lv"": 1, ""decal_slot"": 0, ""decal_buy"": [1,0,0,0,0] } ],
				""singlestage"": [ { ""id"": 1001, ""state"": 1, ""count"": 0 }, { ""id"": 1002, ""state"": 0, ""count"": 0 } ]
			}");

			Assert.Equal("Ace", data.Nickname);
			Assert.Equal(3, data.Level);
			Assert.Equal(500, data.Coin);
			Assert.Equal(4, data.GetInvenCount(5001));
			Assert.Equal(0, data.GetInvenCount(5002));
			Assert.True(data.CheckHaveCar(1102));
			Assert.False(data.CheckHaveCar(1103));
			Assert.Equal(1102, data.SelectedMyCarJoint);
			Assert.Equal(1, data.GetCampaignClearState(1001));
			Assert.Equal(0, data.GetCampaignClearState(1002));
			// A stage missing from singlestage reads -1.
			Assert.Equal(-1, data.GetCampaignClearState(1003));
			Assert.True(data.SelectedCarTableData.MajorStatWithReinforce.TotalScore
				> new CarTableData(0, DataManager.GetRV3_CarJointTable(1102)).MajorStatWithReinforce.TotalScore); // its class-up and part count
		}

		[Fact]
		public void Options_AreSavedAndReadBack()
		{
			var options = new OptionInfo();
			options.BgmVolume = 0.25f;
			options.SfxVolume = 2f;
			options.Control.Type = ControlInfo.TYPE.ButtonB;
			options.Control.IsAccHold = false;

			var read = new OptionInfo();
			// RoadData on a fresh instance reads back what the setters above stored.
			read.RoadData();
			Assert.Equal(0.25f, read.BgmVolume);
			// A stored SfxVolume of 2 reads back as 1.
			Assert.Equal(1f, read.SfxVolume);
			Assert.Equal(ControlInfo.TYPE.ButtonB, read.Control.Type);
			// For Button B, IsAccHold follows the control's own flag.
			Assert.False(read.IsAccHold);

			read.Control.Type = ControlInfo.TYPE.ButtonA; // accelerates by itself, so it always holds
			Assert.True(read.IsAccHold);
		}
	}
}
