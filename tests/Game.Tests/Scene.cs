using System;
using System.Collections;
using System.IO;
using System.Reflection;
using Revolt3;
using UISystem;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// A scene test's first scene, built by the start's own code on a fresh data folder for a player
	/// who cleared the tutorial; Dispose stops the server stand-in.
	/// </summary>
	sealed class Scene : IDisposable
	{
		public readonly string Dir = Path.Combine(Path.GetTempPath(), "game-tests-scene");

		public Scene()
		{
			if (Directory.Exists(Dir)) {
				Directory.Delete(Dir, true);
			}
			FirstScene.Build(Dir, skipTutorial: true);
		}

		public void Dispose()
		{
			FirstScene.Stop();
		}

		public static eMainUI Main { get { return UIManager.Instance.GetCurMainUIType(); } }
		public static eSubUI Sub { get { return UIManager.Instance.GetCurSubUIType(); } }

		/// <summary>The first player of the scene's server stand-in (the one who registered first).</summary>
		public static object ServerPlayer()
		{
			var players = (IDictionary)typeof(GameServer.Server).GetField("players_", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(FirstScene.Server);
			foreach (var player in players.Values) {
				return player;
			}
			return null;
		}

		/// <summary>Sets a field of a server stand-in's record (a player's level, gems...).</summary>
		public static void SetOnServer(object target, string field, object value)
		{
			target.GetType().GetField(field).SetValue(target, value);
		}

		public static GameObject Find(string nameOrPath)
		{
			var go = UIHost.FindActive(nameOrPath);
			Assert.True(go != null, nameOrPath + " is not on screen");
			return go;
		}

		public static void Tap(string nameOrPath, float wait = 0.5f)
		{
			UIHost.Tap(Find(nameOrPath));
			UIHost.Run(wait);
		}

		/// <summary>The text of the label of that name or path.</summary>
		public static string Text(string nameOrPath)
		{
			return Find(nameOrPath).GetComponent<UILabel>().text;
		}

		/// <summary>ToLobby, then the attendance reward and the guest-link guide closed.</summary>
		public void ToFreeLobby()
		{
			ToLobby();
			Tap("SU_POPUP_DAILYREWARD(Clone)/Btn_OK");
			Tap("SU_SCENARIO_GUIDE(Clone)/Btn_Close");
			Assert.Equal(eSubUI.SU_NONE, Sub);
		}

		/// <summary>In a race: pause, give up, and Yes to the question.</summary>
		public static void GiveUp()
		{
			Tap("Btn_Pause");
			Tap("SU_POPUP_PAUSE(Clone)/Panel/Grid/Btn_GiveUp");
			Tap("SU_MSGBOX_YESNO(Clone)/Btn_Yes", 1f);
		}

		/// <summary>Runs frames until done holds, for at most the given seconds; whether it held.</summary>
		public static bool RunUntil(Func<bool> done, float seconds)
		{
			for (var t = 0f; t < seconds && !done(); t += 0.5f) {
				UIHost.Run(0.5f);
			}
			return done();
		}

		/// <summary>
		/// Logo, download (OK on the size box), lobby loader, guest login, registration: the lobby.
		/// at is called at each step ("download", "downloaded", "login", "registration").
		/// </summary>
		public void ToLobby(Action<string> at = null)
		{
			UIHost.Run(4f);
			at?.Invoke("download");
			Tap("SU_MSGBOX_OK(Clone)/Btn_Ok", 0.1f);
			at?.Invoke("downloaded");
			UIHost.Run(4f);
			at?.Invoke("login");
			Tap("Btn_Guest", 0.1f);
			at?.Invoke("registration");
			UIHost.Type(Find("Input_Name"), "Racer");
			UIHost.Type(Find("Input_Email"), "racer@example.com");
			UIHost.Type(Find("Input_Password"), "secret1");
			Tap("Btn_Yes", 2f);
			Assert.Equal(eMainUI.MU_LOBBY, Main);
		}

		/// <summary>
		/// From the lobby: the stage's popup, its race start, the loader, the fly-through skipped by
		/// the back key, the race screen's countdown: the cars are off.
		/// </summary>
		public static void StartCampaignRace(int chapter, int stage)
		{
			UIManager.Instance.OpenSubUI(eSubUI.SU_POPUP_MODE_CAMPAIGN, new uPopupMode_Campaign.CampaignModeValue(chapter, stage));
			UIHost.Run(0.5f);
			Tap("SU_POPUP_MODE_CAMPAIGN(Clone)/Btn_RaceStart");
			Assert.Equal(eMainUI.MU_LOBBY_TO_RACE, Main);
			Assert.True(RunUntil(() => Main == eMainUI.MU_CAMERA_SCENE, 10f));
			UIHost.Run(0.5f); // the fly-through has begun
			UIHost.Back();
			Assert.True(RunUntil(() => Main == eMainUI.MU_STAGE, 3f));
			Assert.True(RunUntil(() => GameManager.Instance.RaceManager.IsRaceStart(), 5f));
		}
	}
}
