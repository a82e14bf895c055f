/*
 * Drives a Game from boot to the login scene and checks what that screen shows: the notice, the
 * chosen server and the player name. ReachLoginScreen is the shared first step of each test. The
 * other tests then stop the server before boot, pick a server from the list, or switch account.
 * Each test makes its own Game inside a using block, so it is disposed when the test ends, even if
 * an assertion fails.
 */
using System;
using UnityEngine;
using Xunit;

namespace GameTests
{
	/// <summary>
	/// Boot, server list, switch account, through the start's scene table.
	/// </summary>
	public class StartTests
	{
		/// <summary>
		/// Boots the game and holds until the login screen is usable, then runs ten more frames
		/// before the caller reads any labels.
		/// </summary>
		static void ReachLoginScreen(Game game)
		{
			game.Boot();
			// Both parts must hold: the load scene being current is not enough on its own, because
			// the server name label has to exist too.
			game.Until(() => Application.loadedLevelName == HTSceneManager.SCENE_LOAD_SCENE && game.Find("LoginManager/serverNameTrans") != null);
			game.Runner.Frames(10);
		}

		[Fact]
		public void BootShowsNoticeAndChosenServer()
		{
			using (Game game = new Game()) {
				ReachLoginScreen(game);
				Assert.Equal("Welcome aboard! This is the local test server.", game.Label("LoginManager/noticeTrans"));
				Assert.Equal("Harbour", game.Label("LoginManager/serverNameTrans"));
				Assert.Equal("Captain", game.Label("LoginManager/playerNameTrans"));
			}
		}

		[Fact]
		public void FailedServerListStillReachesLoginScreen()
		{
			using (Game game = new Game()) {
				// The server is stopped before Boot, so the server list cannot be fetched; the
				// test expects boot to still reach the login screen, with an empty server name.
				game.Server.Stop();
				ReachLoginScreen(game);
				Assert.Equal(string.Empty, game.Label("LoginManager/serverNameTrans"));
			}
		}

		[Fact]
		public void SelectServerShowsChosenName()
		{
			using (Game game = new Game()) {
				ReachLoginScreen(game);
				game.Do("send EnterGamePanelUI OnServerSwitch EnterGamePanelUI");
				// The first Find guards the second, so childCount is only read once the grid
				// exists; the list is complete when it holds three rows.
				game.Until(() => game.Find("SelectServerPanel(Clone)/uiGrid") != null
					&& game.Find("SelectServerPanel(Clone)/uiGrid").transform.childCount == 3);
				Assert.Contains("Maintenance", game.Show("SelectServerPanel(Clone)/uiGrid"));
				// The second of the same-named rows, named as the start names it.
				game.Do("send \"SelectServerPanel(Clone)/uiGrid/SelectServerListItem(Clone)#2\" OnButtonDown SelectServerPanel(Clone)/uiGrid",
					"send SelectServerPanel(Clone) OnSave SelectServerPanel(Clone)", "frames 5");
				// After OnSave and five frames, the login screen shows the second row's name and
				// the select panel is gone.
				Assert.Equal("Open Sea", game.Label("LoginManager/serverNameTrans"));
				Assert.Null(game.Find("SelectServerPanel(Clone)"));
			}
		}

		[Fact]
		public void SwitchAccountSignsInThroughThePlatformAgain()
		{
			using (Game game = new Game()) {
				ReachLoginScreen(game);
				// The first sign-in at boot shows "Captain"; these variables are set only after
				// that, and the test expects the account switch to pick up "Mate".
				Environment.SetEnvironmentVariable("GAME_SDK_USER_NAME", "Mate");
				Environment.SetEnvironmentVariable("GAME_SDK_USER_ID", "10002");
				game.Do("send EnterGamePanelUI OnAccountSwitch EnterGamePanelUI");
				game.Until(() => game.Label("LoginManager/playerNameTrans") == "Mate");
			}
		}
	}
}
