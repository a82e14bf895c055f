using System.IO;
using UnityEngine;
using Xunit;

namespace GameTests
{
	/// <summary>
	/// JOBS.md 2, 5, 7: enter game (config sync, player login), character creation, the ship screen.
	/// </summary>
	public class LoginTests
	{
		internal static void EnterGame(Game game)
		{
			game.Boot();
			game.Until(() => Application.loadedLevelName == HTSceneManager.SCENE_LOAD_SCENE && game.Find("EnterGamePanelUI") != null);
			game.Runner.Frames(10);
			game.Do("send EnterGamePanelUI OnEnterGame EnterGamePanelUI");
		}

		[Fact]
		public void EnterGameSyncsConfigsAndLogsIn()
		{
			using (Game game = new Game()) {
				EnterGame(game);
				float progress = -1f;
				game.Until(() => {
					GameObject slider = game.Find("progress");
					if (slider != null)
						progress = Mathf.Max(progress, slider.GetComponent<UISlider>().sliderValue);
					return Application.loadedLevelName == HTSceneManager.SCENE_SHIP_INSIDE;
				});
				Assert.True(progress > 0f);
				string saved = Path.Combine(Application.persistentDataPath, "Configs");
				Assert.True(File.Exists(Path.Combine(saved, "GameConfigCabin")) || File.Exists(Path.Combine(saved, "GameConfigCabin.json")));
				Assert.Equal("20001", PlayerInfo.GetInstance().GetUserId());
			}
		}

		[Fact]
		public void NewPlayerCreatesCharacter()
		{
			using (Game game = new Game(data => File.WriteAllText(Path.Combine(data, "1001.json"), "{\"sc\":0,\"exist\":0}"))) {
				EnterGame(game);
				game.Until(() => game.Find("GameCreateUI") != null || FindCreate(game) != null);
				GameCreateUI create = FindCreate(game);
				create.OnConfirm();
				game.Runner.Frames(2);
				Assert.Contains(LanguageManager.GetInstance().GetText("dialog_name_length_check"), game.Show());
				create.nameUIInput.text = "Nemo";
				File.Copy(Path.Combine(game.Data, "1003.json"), Path.Combine(game.Data, "1001.json"), true);
				create.OnConfirm();
				game.Until(() => Application.loadedLevelName == HTSceneManager.SCENE_SHIP_INSIDE);
			}
		}

		static GameCreateUI FindCreate(Game game)
		{
			return Object.FindObjectOfType(typeof(GameCreateUI)) as GameCreateUI;
		}
	}
}
