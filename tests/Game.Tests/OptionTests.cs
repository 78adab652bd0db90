/*
 * Exercises the option popup from a free lobby and the saved language, checking labels, the stored
 * OptionInfo and the PlayerPrefs language entry. The language test restarts through
 * LoginTests.Restart to show that the choice outlives a restart, then switches back to English so
 * the saved value ends as English.
 */
using MyData.Data;
using Revolt3;
using Revolt3.User;
using UISystem;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The option popup from the lobby: its toggles and terms, the control page, the language popup;
	/// the saved language they rest on.
	/// </summary>
	public class OptionTests
	{
		[Fact]
		public void OptionPopup_TogglesReadOffWhenReopenedAndAboutShowsTheTerms()
		{
			using (var scene = new Scene()) {
				scene.ToFreeLobby();
				Scene.Tap("Btn_Option");
				Assert.Equal("Player ID: " + GameManager.Instance.UserData.MyID, Scene.Text("labID_"));
				// The toggle is flipped once; the reopened popup must read it OFF, while Notify,
				// left untouched, stays ON.
				Scene.Tap("Toggle_ItemCamera");
				Scene.Tap("SU_POPUP_OPTION(Clone)/Btn_Close");
				Scene.Tap("Btn_Option");
				Assert.Equal("OFF", Scene.Text("Toggle_ItemCamera/labMsg_"));
				Assert.Equal("ON", Scene.Text("Toggle_Notify/labMsg_"));

				Scene.Tap("Tab_About");
				Scene.Tap("Btn_Terms");
				Assert.Equal(eSubUI.SU_POPUP_AGREEMENT, Scene.Sub);
				Assert.Equal("Terms of Service", Scene.Text("Label_Desc1[0]"));
				// The terms opened from About carry no cancel button.
				Assert.Null(UIHost.FindActive("Agreement/Btn_Cancel"));
				// Back closes the agreement and returns to the option popup without asking the app
				// to quit.
				UIHost.Back();
				UIHost.Run(0.5f);
				Assert.Equal(eSubUI.SU_POPUP_OPTION, Scene.Sub);
				Assert.False(Application.IsQuitRequested);
			}
		}

		[Fact]
		public void ControlPage_SavesTheTypeAndHoldsAccelerationByItselfForAutoTypes()
		{
			using (var scene = new Scene()) {
				scene.ToFreeLobby();
				Scene.Tap("Btn_Option");
				Scene.Tap("Tab_Control");
				// Button B's hold toggle starts OFF, and tapping it sets IsAccHold in the saved
				// control info.
				Scene.Tap("Control_ButtonB");
				Assert.Equal(ControlInfo.TYPE.ButtonB, GameManager.Instance.OptionInfo.Control.Type);
				Assert.Equal("OFF", Scene.Text("Toggle_AccHold/labMsg_"));
				Scene.Tap("Toggle_AccHold");
				Assert.True(GameManager.Instance.OptionInfo.Control.IsAccHold);

				// For Button A the toggle reads AUTO instead of ON or OFF.
				Scene.Tap("Control_ButtonA");
				Assert.Equal("AUTO", Scene.Text("Toggle_AccHold/labMsg_"));
			}
		}

		[Fact]
		public void Language_SwitchesTheTextsIsSavedForTheNextStartAndSwitchesBack()
		{
			using (var scene = new Scene()) {
				scene.ToFreeLobby();
				Scene.Tap("Btn_Option");
				Scene.Tap("Btn_Language");
				// Btn2 picks Korean and closes the popup, and the lobby's stat title switches to
				// Korean.
				Scene.Tap("Item(Clone)/Btn2", 1f);
				Assert.Equal(eSubUI.SU_NONE, Scene.Sub);
				Assert.Equal("최고 속도", Scene.Text("Stat_TopSpeed/labTitle_"));

				// After a restart and a guest login the saved Korean still applies, down to the
				// option popup's language name and player ID prefix.
				LoginTests.Restart(scene);
				Scene.Tap("Btn_Guest", 2f);
				Assert.Equal("최고 속도", Scene.Text("Stat_TopSpeed/labTitle_"));
				Scene.Tap("SU_SCENARIO_GUIDE(Clone)/Btn_Close");
				Scene.Tap("Btn_Option");
				Assert.Equal("Korean", Scene.Text("labBtnLanguage_"));
				Assert.Equal("플레이어 ID: " + GameManager.Instance.UserData.MyID, Scene.Text("labID_"));
				Scene.Tap("Btn_Language");
				// Btn1 returns to English, which PlayerPrefs then holds as SystemLanguage.English.
				Scene.Tap("Item(Clone)/Btn1", 1f);
				Assert.Equal("Top Speed", Scene.Text("Stat_TopSpeed/labTitle_"));
				Assert.Equal((int)SystemLanguage.English, PlayerPrefs.GetInt(Constants.PlayerPrefs.MyLanguage, -1));
			}
		}

		[Fact]
		public void SavedLanguage_IsEnglishForALanguageWithoutRows()
		{
			using (var scene = new Scene()) {
				DataTests.LoadData();
				DataManager.SetMyLanguage(SystemLanguage.Unknown); // a device language the game has no rows for
				// The fallback itself is saved, so the stored value is English rather than
				// Unknown.
				Assert.Equal((int)SystemLanguage.English, PlayerPrefs.GetInt(Constants.PlayerPrefs.MyLanguage, -1));
				Assert.Equal("Top Speed", GameManager.GetString(Constants.STR.TopSpeed));
			}
		}
	}
}
