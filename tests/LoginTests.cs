/*
 * Walks the game from boot through login to the ship screen. Each fact owns a Game that is
 * disposed when its using block ends. EnterGame is the shared start: the facts then either wait
 * for the ship-inside scene or use the Game constructor's callback on the reply folder to steer
 * login into character creation, a failed login or account binding. The last fact checks the ship
 * screen's HUD and cabins.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace GameTests
{
	/// <summary>
	/// Enter game (config sync, player login), character creation, the ship screen.
	/// </summary>
	public class LoginTests
	{
		/// <summary>
		/// Returns right after the enter handler is sent and does not wait for login to finish, so
		/// each caller waits on its own outcome: a scene, a tip or a panel.
		/// </summary>
		internal static void EnterGame(Game game)
		{
			game.Boot();
			// Both conditions must hold: the load scene is current and the enter panel exists, so
			// the send below has a target.
			game.Until(() => Application.loadedLevelName == HTSceneManager.SCENE_LOAD_SCENE && game.Find("EnterGamePanelUI") != null);
			game.Runner.Frames(10);
			game.Do("send EnterGamePanelUI OnEnterGame EnterGamePanelUI");
		}

		[Fact]
		public void EnterGameSyncsConfigsAndLogsIn()
		{
			using (Game game = new Game()) {
				EnterGame(game);
				// Starts below any slider value, so the Max inside the poll keeps the highest
				// progress seen. If the slider never appears, it stays at -1 and the assert fails.
				float progress = -1f;
				// Samples the slider on every poll until the ship scene loads, so progress shown
				// only while loading still counts.
				game.Until(() => {
					GameObject slider = game.Find("progress");
					if (slider != null)
						progress = Mathf.Max(progress, slider.GetComponent<UISlider>().sliderValue);
					return Application.loadedLevelName == HTSceneManager.SCENE_SHIP_INSIDE;
				});
				Assert.True(progress > 0f);
				string saved = Path.Combine(Application.persistentDataPath, "Configs");
				// The synced cabin config may be saved with or without the .json extension, and
				// either one passes.
				Assert.True(File.Exists(Path.Combine(saved, "GameConfigCabin")) || File.Exists(Path.Combine(saved, "GameConfigCabin.json")));
				Assert.Equal("20001", PlayerInfo.GetInstance().GetUserId());
			}
		}

		[Fact]
		public void NewPlayerCreatesCharacter()
		{
			// A 1001 reply with exist 0 sends the flow into character creation instead of straight
			// to the ship.
			using (Game game = new Game(data => Game.Reply(data, 1001, "{\"sc\":0,\"exist\":0}"))) {
				EnterGame(game);
				// Once a photo is picked, the panel resumes: the head box opens and the name prompt shows.
				game.Until(() => game.Find("photoList(Clone)/photo.3") != null);
				game.Do("send photoList(Clone)/photo.3 OnSelectPhoto photoList(Clone)/photo.3", "send photoList(Clone) OnConfirm");
				game.Sees("GameCreatePanel(Clone)/nameUIInput", "[label: Name]");
				game.Do("send GameCreatePanel(Clone) OnConfirm");
				// An empty name gives a tip. The one-letter name on the next line gives a length
				// dialog instead, read through Show rather than Tip.
				Assert.Contains("Please enter a name.", game.Tip());
				game.Do("type GameCreatePanel(Clone)/nameUIInput N", "send GameCreatePanel(Clone) OnConfirm");
				Assert.Contains(LanguageManager.GetInstance().GetText("dialog_name_length_check"), game.Show());
				game.Do("type GameCreatePanel(Clone)/nameUIInput Nemo");
				// Overwrites the 1001 reply with the 1003 reply's content, so the request after
				// the valid confirm no longer gets the exist-0 answer set up in the constructor.
				File.Copy(Path.Combine(game.Data, "1003.json"), Path.Combine(game.Data, "1001.json"), true);
				game.Do("send GameCreatePanel(Clone) OnConfirm");
				game.Until(() => Application.loadedLevelName == HTSceneManager.SCENE_SHIP_INSIDE);
			}
		}

		[Fact]
		public void FailedPlayerLoginLetsEnterLogInAgain()
		{
			// The constructor moves the normal 902 reply aside. Reply then writes a status-9 reply
			// under 902, and the kept copy is restored once the failure is seen.
			using (Game game = new Game(data => File.Move(Path.Combine(data, "902.json"), Path.Combine(data, "902.keep")))) {
				game.Reply(902, "{\"sc\":9}");
				EnterGame(game);
				Assert.Contains(LanguageManager.GetInstance().GetText("dialog_server_maintain"), game.Tip());
				// Waiting for the login manager to be idle again makes the retry start a fresh
				// login instead of landing mid-failure.
				game.Until(() => LoginManager.GetInstance().IsIdleState());
				// The overwrite flag is needed because the status-9 file still sits at 902.json.
				File.Move(Path.Combine(game.Data, "902.keep"), Path.Combine(game.Data, "902.json"), true);
				game.Do("wait 2", "send EnterGamePanelUI OnEnterGame EnterGamePanelUI");
				game.Until(() => Application.loadedLevelName == HTSceneManager.SCENE_SHIP_INSIDE);
			}
		}

		[Fact]
		public void VelneViaLoginSignUpAndBind()
		{
			// Only code 400 is changed, to status 10003. The sign-up later in this fact expects
			// the sign_up_fail_1 notice.
			using (Game game = new Game(data => Game.Reply(data, 400, "{\"sc\":10003}"))) {
				game.Boot();
				// Unlike EnterGame, this waits for LoginManager and never presses enter; the
				// account login is started directly.
				game.Until(() => Application.loadedLevelName == HTSceneManager.SCENE_LOAD_SCENE && game.Find("LoginManager") != null);
				game.Runner.Frames(10);
				VelneViaLoginManager.GetInstance().Login();
				game.Until(() => game.Find("VelneViaLoginPanel(Clone)") != null);
				game.Do("type VelneViaLoginPanel(Clone)/accountUIInput sailor@example.org",
					"type VelneViaLoginPanel(Clone)/passwordUIInput secret",
					"send VelneViaLoginPanel(Clone) OnLogin");
				// The login panel closing marks the account login as finished.
				game.Until(() => game.Find("VelneViaLoginPanel(Clone)") == null);
				Assert.True(VelneViaLoginManager.GetInstance().HasAccount());
				Assert.Equal("sailor@example.org", VelneViaLoginManager.GetInstance().GetUserName());

				VelneViaSignUpController signUp = VelneViaSignUpController.Create();
				signUp.VelneViaSignUp("new@example.org", "secret");
				game.Until(() => game.Show().Contains(LanguageManager.GetInstance().GetText("dialog_sign_up_fail_1_notify")));

				// Creating the binding controller opens the binding panel. The panel closing after
				// OnLogin ends the fact.
				VelneViaLoginBindingController.Create();
				game.Until(() => game.Find("VelneViaLoginBindingPanel(Clone)") != null);
				game.Do("type VelneViaLoginBindingPanel(Clone)/accountUIInput sailor@example.org",
					"type VelneViaLoginBindingPanel(Clone)/passwordUIInput secret",
					"send VelneViaLoginBindingPanel(Clone) OnLogin");
				game.Until(() => game.Find("VelneViaLoginBindingPanel(Clone)") == null);
			}
		}

		[Fact]
		public void ShipScreenShowsPlayerAndCabins()
		{
			using (Game game = new Game()) {
				game.Ship();
				string hud = game.Show("PlayerInfoController");
				Assert.Contains("playerNameText [label: Captain]", hud);
				Assert.Contains("coinText [label: 5000]", hud);
				Assert.Contains("moneyText [label: 100]", hud);
				// Stamina shows as current over maximum: 50 of 100.
				Assert.Contains("powerText [label: 50/100]", hud);
				Assert.Equal(6, CabinManager.GetInstance().GetCabinCount());
				Assert.NotNull(game.Find("preCabinGroup(Clone)/Living0"));
				// A business cabin's plate shows its bonus.
				Assert.Contains("gameObjs0 [label: HP]", game.Show("Business0"));
			}
		}
	}
}
