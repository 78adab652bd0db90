using System.Net.Http;
using System.Text.Json.Nodes;
using Revolt3;
using Revolt3.Car;
using Revolt3.Mode;
using UISystem;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Multiplayer from the mode select: the popup, the room's matching, the race against a rival
	/// and its end; and the room rules. The rival is a second player of the scene's server, played
	/// by the test through the server's requests.
	/// </summary>
	public class MultiTests
	{
		/// <summary>A second player: the requests its client would send.</summary>
		sealed class Rival
		{
			public readonly long Uuid;
			public int Room;

			public Rival(string name)
			{
				var body = new JsonObject { ["uuid"] = 0, ["pid"] = "guest", ["id"] = name, ["nickname"] = name, ["password"] = "", ["nation"] = "KOR", ["email"] = "", ["device"] = name };
				Uuid = (long)Post("/user/create", body)["uuid"];
			}

			public JsonObject Send(string path, JsonObject body = null)
			{
				body = body ?? new JsonObject();
				body["uuid"] = Uuid;
				body["room_key"] = Room;
				return Post(path, body);
			}

			public void Join()
			{
				Room = (int)Send("/multi/join")["room_key"];
			}

			static JsonObject Post(string path, JsonObject body)
			{
				using (var client = new HttpClient()) {
					var reply = client.PostAsync(FirstScene.Server.BaseUrl + path.TrimStart('/'), new StringContent(body.ToJsonString())).Result;
					var json = JsonNode.Parse(reply.Content.ReadAsStringAsync().Result).AsObject();
					Assert.Equal(0, (int)json["result"]);
					return json;
				}
			}
		}

		static void OpenPopup()
		{
			Scene.Tap("Btn_ModeSelect");
			Scene.Tap("Card_Multiplay");
			Assert.Equal(eSubUI.SU_POPUP_MULTI_MAIN, Scene.Sub);
		}

		[Fact]
		public void Race_AgainstARivalFromTheRoomToTheResultAndBackToThePopup()
		{
			using (var scene = new Scene()) {
				scene.ToLobby();
				var rival = new Rival("Rival");
				rival.Join();
				OpenPopup();
				Assert.Equal("0", Scene.Text("Top/Label_CurrentLP"));
				Scene.Tap("TrackInfo/Btn_Match", 1f);
				Assert.Equal("Matching players 2/4", Scene.Text("Matching/Label_Desc"));
				Assert.Equal("Rival", Scene.Text("Matching/Player_1/Info/labName_"));
				Assert.Equal("Racer", Scene.Text("Matching/Player_2/Info/labName_"));
				Assert.Equal("WAITING", Scene.Text("Matching/Player_3/Label_Desc"));

				// The room is not full: its wait runs out, and the countdown opens the loader with the roster.
				Assert.True(Scene.RunUntil(() => Scene.Main == eMainUI.MU_LOBBY_TO_RACE, 20f));
				Assert.Equal("Rival", Scene.Text("Loading_Multi/Player_1/labName_"));
				Assert.Equal("Racer", Scene.Text("Loading_Multi/Player_2/labName_"));
				var race = GameManager.Instance.RaceManager;
				Assert.True(Scene.RunUntil(race.IsRaceStart, 40f));
				Assert.Equal(2, PlayerManager.Instance.Players.Count);

				// The rival's car goes where its relayed state puts it and drives on with its inputs between
				// relays; the rival gets the player's state with the player's inputs.
				GameManager.Instance.IsAutoRace = true;
				UIHost.Run(0.5f);
				var car = MultiMgr.Instance.UserList.Find(u => u.name == "Rival").InputControl.GetComponent<CarController>();
				var states = (JsonArray)rival.Send("/multi/relay", new JsonObject { ["rate"] = 0.25, ["lateral"] = 1.5, ["speed"] = 0, ["accel"] = 1 })["states"];
				Assert.Equal((long)GameManager.Instance.UserData.UUID, (long)states[0]["uuid"]);
				Assert.Equal(1.0, (double)states[0]["accel"]);
				UIHost.Run(0.2f);
				Assert.InRange(car.CurRate, 0.25f, 0.26f);
				UIHost.Run(1f);
				Assert.True(car.CurrentSpeed > 10f, "the rival's car keeps its throttle: " + car.CurrentSpeed);

				// The rival finishes first: 100 LP, which reach the first LP tier's 50 BP; the player second.
				var end = rival.Send("/multi/end", new JsonObject { ["laptime"] = 20000 });
				Assert.Equal(1, (int)end["multi_result"]["rank"]);
				Assert.Equal(100, (int)end["multi_result"]["lp"]);
				Assert.Equal(50, (int)end["multi_result"]["bp"]);
				Assert.True(Scene.RunUntil(race.IsRaceFinished, 90f));
				UIHost.Run(0.5f);
				Assert.Equal("MULTIPLAY RACE", Scene.Text("GPResult/Title"));
				Assert.Equal("2", Scene.Text("GPResult/Rank"));
				Assert.Equal("LP +60  BP +0", Scene.Text("GPResult/Reward"));
				Assert.Equal("1. Rival  00:20.00", Scene.Text("GPResult/Rows/Row1"));
				Assert.StartsWith("2. Racer", Scene.Text("GPResult/Rows/Row2"));
				Assert.Equal(MultiMgr.eSTATE.None, MultiMgr.Instance.State_); // no more relays

				Scene.Tap("GPResult/Btn_Lobby");
				Assert.True(Scene.RunUntil(() => Scene.Main == eMainUI.MU_LOBBY && Scene.Sub == eSubUI.SU_POPUP_MULTI_MAIN, 15f));
				Assert.Equal("60", Scene.Text("Top/Label_CurrentLP"));
				Assert.Equal("1", Scene.Text("Top/Label_RaceCount"));
				Assert.Equal("2", Scene.Text("Top/Label_MyPos"));
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void Room_DropsWhoLeavesMatchesAtOnceWhenFullAndGivingUpLeavesIt()
		{
			using (var scene = new Scene()) {
				scene.ToLobby();
				var rivals = new[] { new Rival("A"), new Rival("B"), new Rival("C") };
				rivals[0].Join();
				OpenPopup();
				Scene.Tap("TrackInfo/Btn_Match", 1f);
				Assert.Equal(2, ((JsonArray)rivals[0].Send("/multi/room")["users"]).Count);

				// The matching page is left for the main page, and the server drops the player.
				Scene.Tap("Btn_Back");
				Assert.Equal(eSubUI.SU_POPUP_MULTI_MAIN, Scene.Sub);
				Assert.NotNull(UIHost.FindActive("TrackInfo/Btn_Match"));
				Assert.Single((JsonArray)rivals[0].Send("/multi/room")["users"]);

				// Back in with two more: the room is full, its matching ends at once and takes no one else.
				rivals[1].Join();
				rivals[2].Join();
				Scene.Tap("TrackInfo/Btn_Match", 1f);
				Assert.Equal(MultiMgr.eSTATE.MatchingEnd, MultiMgr.Instance.State_);
				Assert.Equal(4, MultiMgr.Instance.UserList.Count);
				var late = new Rival("D");
				late.Join();
				Assert.NotEqual(rivals[0].Room, late.Room);

				// Giving up the race leaves the room.
				Assert.True(Scene.RunUntil(GameManager.Instance.RaceManager.IsRaceStart, 40f));
				Scene.GiveUp();
				Assert.Equal("-", Scene.Text("GPResult/Rank"));
				Assert.Equal(3, ((JsonArray)rivals[0].Send("/multi/room")["users"]).Count);
				Assert.Empty(EngineHost.Exceptions);
			}
		}
	}
}
