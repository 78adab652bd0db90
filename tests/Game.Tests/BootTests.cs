using System;
using System.IO;
using System.Linq;
using Revolt3;
using UISystem;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The start's first scene to the lobby: the patch (version check, download list, bundles,
	/// version file), the lobby loader, the guest login and registration.
	/// </summary>
	public class BootTests
	{
		static string[] Bundles(string root)
		{
			return Directory.Exists(root)
				? Directory.GetFiles(root, "*", SearchOption.AllDirectories).Select(f => Path.GetRelativePath(root, f)).OrderBy(f => f).ToArray()
				: new string[0];
		}

		static readonly string[] Shipped = Bundles(Path.Combine(AppContext.BaseDirectory, "Bundles"));

		static string VersionFile(Scene scene)
		{
			var path = Path.Combine(scene.Dir, "patch_version.txt");
			return File.Exists(path) ? File.ReadAllText(path).Trim() : null;
		}

		static string DownloadCount()
		{
			return Scene.Find("LoadingBar/loadingMsg_Count_").GetComponent<UILabel>().text;
		}

		[Fact]
		public void FirstScene_PatchesAndLogsANewPlayerIntoTheLobby()
		{
			using (var scene = new Scene()) {
				scene.ToLobby(at => {
					switch (at) {
					case "download":
						Assert.Equal(eMainUI.MU_DOWNLOAD, Scene.Main);
						Assert.Equal(eSubUI.SU_MSGBOX_OK, Scene.Sub);
						Assert.Equal("(0/" + Shipped.Length + ")", DownloadCount());
						Assert.Null(VersionFile(scene));
						break;
					case "downloaded":
						Assert.Equal("(" + Shipped.Length + "/" + Shipped.Length + ")", DownloadCount());
						Assert.Equal(Shipped, Bundles(Path.Combine(scene.Dir, "Bundles")));
						Assert.Equal("1", VersionFile(scene));
						break;
					case "login":
						Assert.Equal(eMainUI.MU_LOADLOBBY, Scene.Main);
						Assert.Equal(eSubUI.SU_POPUP_LOGIN_SNS, Scene.Sub);
						break;
					case "registration":
						Assert.Equal(eSubUI.SU_POPUP_PROFILE_REGISTRATION, Scene.Sub);
						break;
					}
				});

				var data = GameManager.Instance.UserData;
				Assert.Equal("Racer", data.Nickname);
				Assert.Equal(11000, data.Coin); // the welcome 10,000 and the first day's attendance reward
				Assert.Equal(100, data.Gem);
				Assert.Equal("11,000", Scene.Find("TopBar/labCoin_").GetComponent<UILabel>().text);
				Assert.Equal(eSubUI.SU_POPUP_DAILYREWARD, Scene.Sub);
				Assert.Empty(EngineHost.Exceptions);
			}
		}

		[Fact]
		public void Patch_DownloadsOnlyMissingOrNewerBundles()
		{
			using (var scene = new Scene()) {
				UIHost.Run(4f);
				Scene.Tap("SU_MSGBOX_OK(Clone)/Btn_Ok");

				// Up to date: no size box, straight on to the lobby loader.
				FirstScene.Build(scene.Dir, skipTutorial: true);
				UIHost.Run(4f);
				Assert.Equal(eMainUI.MU_LOADLOBBY, Scene.Main);

				// One bundle gone: that one only.
				var gone = Path.Combine(scene.Dir, "Bundles", Shipped[0]);
				File.Delete(gone);
				FirstScene.Build(scene.Dir, skipTutorial: true);
				UIHost.Run(4f);
				Assert.Equal("(0/1)", DownloadCount());
				Scene.Tap("SU_MSGBOX_OK(Clone)/Btn_Ok");
				Assert.True(File.Exists(gone));

				// A newer patch: every bundle again, and its version recorded.
				FirstScene.Build(scene.Dir, skipTutorial: true);
				FirstScene.Server.PatchVersion = 2;
				UIHost.Run(4f);
				Assert.Equal("(0/" + Shipped.Length + ")", DownloadCount());
				Scene.Tap("SU_MSGBOX_OK(Clone)/Btn_Ok");
				Assert.Equal("2", VersionFile(scene));
				Assert.Empty(EngineHost.Exceptions);
			}
		}
	}
}
