/*
 * Drives the game's own boot, login and lobby flow inside a Scene. Play time is advanced with
 * UIHost.Run or Scene.RunUntil, and actions are taps on objects found by path; the tests then
 * check screens, saved data and NetworkManager results. Platform services are replaced:
 * DeviceLocale answers java.util.Locale calls through AndroidJavaClass.Register, and
 * DeclinedSignIn takes the place of Social.Active. Whatever global setting a test changes (the
 * data language, Social.Active, the locale answer) is restored in a finally block or in Dispose,
 * so later tests start from the defaults.
 */
using System;
using System.Globalization;
using System.IO;
using GooglePlayGames;
using MyData.Data;
using Revolt3;
using UISystem;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Boot, login and lobby through the start's own scene: another country's device, offline, the
	/// first run, returning players, log out, Facebook, the pickers, the lobby marks, the back key and
	/// the screen stack; the account and locale rules they rest on.
	/// </summary>
	public class LoginTests
	{
		/// <summary>The same device started again: the patch is up to date, the login popup opens.</summary>
		internal static void Restart(Scene scene)
		{
			// The first scene is rebuilt over scene.Dir, the folder the earlier boot used.
			// RunUntil allows up to 10f of run time for the login popup, and the assert fails the
			// calling test here if the popup never opens.
			FirstScene.Build(scene.Dir, skipTutorial: true);
			Assert.True(Scene.RunUntil(() => Scene.Sub == eSubUI.SU_POPUP_LOGIN_SNS, 10f));
		}

		/// <summary>java.util.Locale of a device in another country; disposed, the machine's again.</summary>
		sealed class DeviceLocale : IJavaStandIn, IDisposable
		{
			readonly AndroidJavaClass machine_ = new AndroidJavaClass("java.util.Locale");
			string iso3_;

			public DeviceLocale(string iso3)
			{
				iso3_ = iso3;
				AndroidJavaClass.Register("java.util.Locale", this);
			}

			public object Call(string method, object[] args)
			{
				// After Dispose sets iso3_ to null the registration stays in place. Every call is
				// then passed on to machine_, and that is how the machine's own locale comes back.
				if (iso3_ == null) {
					return machine_.CallStatic<AndroidJavaObject>(method, args);
				}
				// getDefault returns this object, so the game's following getISO3Country call
				// comes back here and gets iso3_ (with "ITA", that is "ITA"). Any other method
				// name gets an empty string.
				return method == "getDefault" ? this : method == "getISO3Country" ? iso3_ : (object)"";
			}

			public void Dispose()
			{
				iso3_ = null;
			}
		}

		[Fact]
		public void ForeignDevice_BootsAndRegisters()
		{
			// The usings are disposed in reverse order, so the scene is torn down while the
			// Italian locale still answers. Only after that does the machine's locale return.
			using (new DeviceLocale("ITA"))
			using (var scene = new Scene()) {
				scene.ToLobby();
				Assert.Equal(eNationType.ITA, GameManager.Instance.myNation);
				Assert.Empty(EngineHost.Exceptions);
			}
			using (new DeviceLocale("")) // a language with no country
			using (new Scene()) {
				UIHost.Run(4f);
				Scene.Find("SU_MSGBOX_OK(Clone)/Btn_Ok"); // the boot went on to the download
				// With no country code, the nation is expected to fall back to GBR.
				Assert.Equal(eNationType.GBR, GameManager.Instance.myNation);
			}
		}

		/// <summary>A Play Games account whose sign-in is declined (cancelled, or the device is offline).</summary>
		sealed class DeclinedSignIn : ISocialPlatform, ILocalUser
		{
			public int Prompts;

			public ILocalUser localUser { get { return this; } }
			public bool authenticated { get { return false; } }
			public string id { get { return ""; } }
			public string userName { get { return ""; } }
			public Texture2D image { get { return null; } }

			public void Authenticate(Action<bool> callback)
			{
				// Prompts is raised before the check, so the first and second calls decline at
				// once.
				if (++Prompts < 3) {
					callback(false); // the third prompt is left open, so a retry loop ends
				}
			}

			public void ReportProgress(string achievementID, double progress, Action<bool> callback) { }
			public void ReportScore(long score, string board, Action<bool> callback) { }
			public void LoadAchievements(Action<IAchievement[]> callback) { }
			public void ShowAchievementsUI() { }
			public void ShowLeaderboardUI() { }
		}

		[Fact]
		public void DeclinedSignIn_GoesOnToTheLoginAndTheLobby()
		{
			var signIn = new DeclinedSignIn();
			using (var scene = new Scene()) {
				try {
					scene.ToLobby(at => {
						if (at != "download") return;
						Assert.NotNull(NativeServiceMgr.Instance); // made, it activates Play Games
						Social.Active = signIn;
					});
					// A count of one means the decline was not retried.
					Assert.Equal(1, signIn.Prompts);
					Assert.False(uWating.Instance.activeSelf);
				}
				finally {
					// Social.Active is static, so Play Games is put back even when an assert above
					// fails.
					Social.Active = PlayGamesPlatform.Instance;
				}
			}
		}

		[Fact]
		public void LocaleParse_KnowsEveryCountryADeviceReports()
		{
			foreach (var culture in CultureInfo.GetCultures(CultureTypes.SpecificCultures)) {
				var region = new RegionInfo(culture.Name);
				if (region.ThreeLetterISORegionName.Length == 0) {
					continue; // a continent ("001", "419"), not a country
				}
				// Enum.Parse throws for a name that is not a member. Each three-letter code must
				// therefore be in eNationType, and its two-letter form parsed from eNationType2
				// must have the same number: for it-IT, ITA and IT must give one value.
				var nation = (eNationType)Enum.Parse(typeof(eNationType), region.ThreeLetterISORegionName);
				Assert.Equal(nation, (eNationType)Enum.Parse(typeof(eNationType2), region.TwoLetterISORegionName));
			}
			Assert.Equal(eNationType.AUS, (eNationType)9); // the nation table's ten keep their numbers
		}

		[Fact]
		public void Offline_PlaysOnWithASavedPlayerElseAsksForTheInternetAndQuits()
		{
			using (var scene = new Scene()) {
				// The first boot is offline with no saved player, so its only choice is an OK that
				// quits. The online run that follows saves a player, and the next offline boot
				// then offers Yes to play on with that player.
				FirstScene.Build(scene.Dir, offline: true, skipTutorial: true);
				UIHost.Run(4f);
				Assert.Equal("Please connect to the internet.", Scene.Text("SU_MSGBOX_OK(Clone)/labMsg_"));
				Scene.Tap("SU_MSGBOX_OK(Clone)/Btn_Ok");
				Assert.True(Application.IsQuitRequested);

				FirstScene.Build(scene.Dir, skipTutorial: true);
				scene.ToLobby();
				FirstScene.Build(scene.Dir, offline: true, skipTutorial: true);
				UIHost.Run(4f);
				Scene.Tap("SU_MSGBOX_YESNO(Clone)/Btn_Yes");
				Assert.True(Scene.RunUntil(() => Scene.Main == eMainUI.MU_LOBBY, 10f));
				Assert.Equal("Racer", GameManager.Instance.UserData.Nickname);
			}
		}

		[Fact]
		public void FirstRun_LoadsTheTutorialRaceInsteadOfTheLobby()
		{
			using (var scene = new Scene()) {
				// Without skipTutorial the boot is a first run: after the OK the tutorial race's
				// camera scene loads, and tutorial_clear is still 0.
				FirstScene.Build(scene.Dir);
				UIHost.Run(4f);
				Scene.Tap("SU_MSGBOX_OK(Clone)/Btn_Ok");
				Assert.True(Scene.RunUntil(() => Scene.Main == eMainUI.MU_CAMERA_SCENE, 8f));
				Assert.Equal(0, PlayerPrefs.GetInt("tutorial_clear", 0));
			}
		}

		[Fact]
		public void ReturningGuest_ReachesTheLobbyWithTheirProgress()
		{
			using (var scene = new Scene()) {
				scene.ToFreeLobby();
				Scene.Tap("Btn_Gacha");
				Scene.Tap("Standard/Btn_Buy1");
				var items = GameManager.Instance.UserData.GetTotalInvenCount();
				var coin = GameManager.Instance.UserData.Coin;

				Restart(scene);
				Scene.Tap("Btn_Guest", 2f);
				Assert.Equal(eMainUI.MU_LOBBY, Scene.Main);
				Assert.Equal("Racer", GameManager.Instance.UserData.Nickname);
				Assert.Equal(items, GameManager.Instance.UserData.GetTotalInvenCount());
				Assert.Equal(coin, GameManager.Instance.UserData.Coin);
			}
		}

		[Fact]
		public void Accounts_AGuestIsFoundByItsDeviceAndAnEmailAccountByItsEmail()
		{
			using (var scene = new Scene()) {
				scene.ToLobby();
				// ERR_NETWORK is only the starting value. The callback overwrites result, so each
				// check after a run sees the latest answer.
				NetworkManager.HttpResult result = NetworkManager.HttpResult.ERR_NETWORK;
				NetworkManager.onResult got = r => result = r;

				NetworkManager.Instance.Login(Constants.guest, "another-device", "", got);
				Assert.Equal(NetworkManager.HttpResult.ERR_NETWORK, result); // the answer waits for the next frame
				UIHost.Run(0.1f);
				Assert.Equal(NetworkManager.HttpResult.ERR_NOT_FOUND_USER, result);
				// The email was registered on the way to the lobby, so creating it again is
				// refused even with another password and name.
				NetworkManager.Instance.CreateUser("racer@example.com", "secret2", Constants.wegoi, "Other", "USA", "racer@example.com", got);
				UIHost.Run(0.1f);
				Assert.Equal(NetworkManager.HttpResult.ERR_DUPLICATED_ID, result);
				NetworkManager.Instance.Login(Constants.wegoi, "racer@example.com", "secret1", got);
				UIHost.Run(0.1f);
				Assert.Equal(NetworkManager.HttpResult.Success, result);
				// This machine's own device id finds the account made on the way to the lobby,
				// with the nickname Racer.
				NetworkManager.Instance.Login(Constants.guest, SystemInfo.deviceUniqueIdentifier, "", got);
				UIHost.Run(0.1f);
				Assert.Equal(NetworkManager.HttpResult.Success, result);
				Assert.Equal("Racer", GameManager.Instance.UserData.Nickname);
			}
		}

		[Fact]
		public void Logout_LeadsBackToTheLoginWhereTheEmailAndItsPasswordLogIn()
		{
			using (var scene = new Scene()) {
				scene.ToFreeLobby();
				Scene.Tap("Btn_Option");
				Scene.Tap("Btn_Logout");
				Assert.True(Scene.RunUntil(() => Scene.Sub == eSubUI.SU_POPUP_LOGIN_SNS, 10f));
				Assert.False(NetworkManager.Instance.IsConnected);

				UIHost.Type(Scene.Find("Input_Email"), "racer@example.com");
				// A wrong password shows the invalid-password message. After the OK, the password
				// field is typed again with the right one.
				UIHost.Type(Scene.Find("Input_Password"), "wrong11");
				Scene.Tap("Btn_Email");
				Assert.Equal("The password is not valid.", Scene.Text("SU_MSGBOX_OK(Clone)/labMsg_"));
				Scene.Tap("SU_MSGBOX_OK(Clone)/Btn_Ok");
				UIHost.Type(Scene.Find("Input_Password"), "secret1");
				Scene.Tap("Btn_Email", 2f);
				Assert.Equal(eMainUI.MU_LOBBY, Scene.Main);
				Assert.Equal("Racer", GameManager.Instance.UserData.Nickname);
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void Facebook_RegistersWithTheProfileNameAndEmail()
		{
			using (var scene = new Scene()) {
				// Boots by hand instead of through ToLobby: the first run's OK box, then time for
				// the login popup, where Facebook is chosen.
				UIHost.Run(4f);
				Scene.Tap("SU_MSGBOX_OK(Clone)/Btn_Ok", 0.1f);
				UIHost.Run(4f);
				Scene.Tap("Btn_Facebook");
				Assert.Equal(eSubUI.SU_POPUP_PROFILE_REGISTRATION, Scene.Sub);
				Assert.Equal("Sam Lee", Scene.Text("Input_Name/label"));
				Assert.Equal("sam.lee@example.com", Scene.Text("Input_Email/label"));
				Scene.Tap("Btn_Yes", 2f);
				Assert.Equal(eMainUI.MU_LOBBY, Scene.Main);
				Assert.Equal("Sam Lee", GameManager.Instance.UserData.Nickname);
				Assert.Equal(Constants.facebook, NetworkManager.Instance.pid);
				FaceBookMgr.LogOut();
			}
		}

		[Fact]
		public void Registration_PickersSetTheNationAndTheLanguage()
		{
			using (var scene = new Scene()) {
				// Runs inside ToLobby at the "registration" stage. The label checks show that
				// ListItem 3 is Japan and ListItem 1 is Korean.
				scene.ToLobby(at => {
					if (at != "registration") return;
					Scene.Tap("List_Nation"); // opens the list, chooses nothing
					Assert.True(Scene.Find("List_Nation/List").activeInHierarchy);
					Assert.Equal("United States", Scene.Text("List_Nation/labSelect_"));
					Scene.Tap("List_Nation/List/Scroll/ListItem 3");
					Assert.Equal("Japan", Scene.Text("List_Nation/labSelect_"));
					Scene.Tap("List_Language");
					Scene.Tap("List_Language/List/Scroll/ListItem 1");
					Assert.Equal("Korean", Scene.Text("List_Language/labSelect_"));
				});
				try {
					// The chosen nation is saved as JPN in GameServer.json under scene.Dir, and
					// the Korean label shows that the language pick changed the global data
					// language.
					Assert.Contains("\"Nation\":\"JPN\"", File.ReadAllText(Path.Combine(scene.Dir, "GameServer.json")));
					Assert.Equal("최고 속도", Scene.Text("Stat_TopSpeed/labTitle_"));
				}
				finally {
					DataManager.SetMyLanguage(SystemLanguage.English);
				}
			}
		}

		[Fact]
		public void Lobby_TheFreeDrawBadgeFollowsTheFreeDraws()
		{
			using (var scene = new Scene()) {
				scene.ToFreeLobby();
				Assert.Equal("icon_free", Scene.Find("Btn_Gacha/Free").GetComponent<UISprite>().spriteName);
				Assert.Equal("icon_new", Scene.Find("TopBar/NewMail").GetComponent<UISprite>().spriteName); // the welcome mail

				Scene.Tap("Btn_Gacha");
				Scene.Tap("Standard/Btn_Buy1");
				Scene.Tap("SU_POPUP_EXCLUSIVE_ITEMS_RESULT(Clone)/Btn_OK");
				Scene.Tap("Premium/Btn_Buy1");
				Scene.Tap("SU_POPUP_EXCLUSIVE_ITEMS_RESULT(Clone)/Btn_OK");
				Scene.Tap("Btn_Back");
				// FindActive gives null here, so no active free badge is left after both the
				// standard and the premium draw.
				Assert.Null(UIHost.FindActive("Btn_Gacha/Free"));

				EngineHost.DeviceStart = EngineHost.DeviceStart.AddMinutes(10); // the standard draw's wait has passed
				// The lobby is returned to by opening and closing the option popup before the
				// badge is looked up again.
				Scene.Tap("Btn_Option");
				Scene.Tap("SU_POPUP_OPTION(Clone)/Btn_Close");
				Scene.Find("Btn_Gacha/Free");
			}
		}

		[Fact]
		public void BackKey_ClosesPopupsAndOnTheLobbyAsksToExit()
		{
			using (var scene = new Scene()) {
				scene.ToFreeLobby();
				Scene.Tap("Btn_Option");
				UIHost.Back();
				UIHost.Run(0.5f);
				Assert.Equal(eSubUI.SU_NONE, Scene.Sub);

				// With no popup open, the back key on the lobby opens ExitMenu. Continue hides it,
				// and a second back followed by Exit requests quitting.
				UIHost.Back();
				Scene.Tap("ExitMenu/Menu/Btn_Continue");
				Assert.Null(UIHost.FindActive("ExitMenu/Menu"));
				UIHost.Back();
				Scene.Tap("ExitMenu/Menu/Btn_Exit");
				Assert.True(Application.IsQuitRequested);
			}
		}

		[Fact]
		public void ScreenStack_PopupsRiseAndCloseToTheOneBeneathAndAnErrorOffersTheShop()
		{
			using (var scene = new Scene()) {
				scene.ToFreeLobby();
				Scene.Tap("Btn_Option");
				Scene.Tap("Btn_Language");
				// Each popup sits under a UIPanel parent, and the language popup's panel must have
				// a greater depth than the option popup's.
				var option = Scene.Find("SU_POPUP_OPTION(Clone)").transform.parent.GetComponent<UIPanel>().depth;
				Assert.True(Scene.Find("SU_POPUP_SELECT_LANGUAGE(Clone)").transform.parent.GetComponent<UIPanel>().depth > option);
				Scene.Tap("SU_POPUP_SELECT_LANGUAGE(Clone)/Btn_Close");
				Assert.Equal(eSubUI.SU_POPUP_OPTION, Scene.Sub);

				// The not-enough-gems error opens a yes/no box, and its Yes leads to the shop.
				UIManager.OpenErrorPopup(NetworkManager.HttpResult.ERR_NOT_ENOUGH_GEM);
				UIHost.Run(0.5f);
				Scene.Tap("SU_MSGBOX_YESNO(Clone)/Btn_Yes");
				Assert.Equal(eSubUI.SU_POPUP_SHOP_MAIN, Scene.Sub);
				// Open reports true even though the load fails. The stack must still close and
				// open screens afterwards.
				Assert.True(UIManager.Instance.OpenSubUI(eSubUI.SU_NONE)); // no such popup: it fails to load
				UIHost.Run(0.5f);
				Assert.True(UIManager.Instance.CloseSubUI());

				Assert.True(UIManager.Instance.OpenMainUI(eMainUI.MU_NONE)); // no such screen: it fails to load
				UIHost.Run(1f);
				Assert.True(UIManager.Instance.OpenMainUI(eMainUI.MU_UPGRADE));
				Assert.True(Scene.RunUntil(() => Scene.Main == eMainUI.MU_UPGRADE, 3f));
			}
		}

		[Fact]
		public void ErrorCodes_EveryCodeTheServerSendsReadsAsAMessage()
		{
			// GetEnumString reads from the loaded tables, so the data is loaded here in case this
			// test runs before any DataTests.
			DataTests.LoadData();
			foreach (var field in typeof(GameServer.Result).GetFields()) {
				if (field.Name == "Success") continue;
				// Each public field of GameServer.Result is read statically and cast through int,
				// so server codes and HttpResult values are paired by number.
				var code = (NetworkManager.HttpResult)(int)field.GetValue(null);
				// A code whose text comes back equal to its own enum name counts as having no
				// message.
				Assert.NotEqual(code.ToString(), GameManager.GetEnumString(code.ToString()));
			}
		}
	}
}
