using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace GameTests
{
	/// <summary>
	/// Fish swim along the scene's paths, a fired net catches the fish it overlaps, a catch opens a
	/// treasure (1704).
	/// </summary>
	public class FishingJobTests
	{
		/// <summary>
		/// The fish group prefab the scene's inspector names: one sardine (tagged "fish", with a box collider); every path
		/// runs from x 6 to x -6 along the cannon's line of fire (the bullets start at z 1 and fly along x).
		/// </summary>
		static void LayOut(FishManager manager)
		{
			GameObject group = (GameObject)Resources.Load("FishGroups/Sardine");
			group.AddComponent<FishGroup>().specialPaths = new FishPathParam[0];
			foreach (Transform filled in group.transform)
				UnityEngine.Object.DestroyImmediate(filled.gameObject);
			GameObject sardine = group.transform.Find("Sardine").gameObject;
			sardine.tag = "fish";
			Fish fish = sardine.AddComponent<Fish>();
			fish.id_ = 1;
			fish.struggle_.AddComponent<BJAnimController>().times = 1;
			_ = sardine.collider;
			manager.groupManager_.groupsModels[0].modelPath = "FishGroups/Sardine";
			foreach (FishPathParam path in manager.pathManager_.fishPathParams) {
				path.isPermitRevert = false;
				path.range.center = new Vector3(6, 0, 1);
				path.range.size = Vector3.zero;
				path.itweenPath.nodes = new System.Collections.Generic.List<Vector3> { Vector3.zero, new Vector3(-12, 0, 0) };
			}
		}

		[Fact]
		public void NetCatchesASwimmingFishAndOpensOneTreasure()
		{
			using (Game.Requests requests = new Game.Requests())
			using (Game game = new Game(Game.Cabin(Game.FISH, data => {
				Game.Edit(data, "configs/GameConfigFish.json", "\"caughtRate\":0.8,\"genRate\":3,\"treasureRate\":0.2", "\"caughtRate\":1,\"genRate\":3,\"treasureRate\":1");
				Game.Edit(data, "configs/GameConfigFishScene.json", "\"caughtRateBegin\":0.8", "\"caughtRateBegin\":1");
				Game.Edit(data, "configs/GameConfigFishScene.json", "\"sceneDampFactor\":1,", "\"sceneDampFactor\":1000,");
			}))) {
				game.OpenFish();
				game.Do("send preFishSceneItem_(Clone) OnButtonDown preFishSceneItem_(Clone)");
				game.Until(() => Application.loadedLevelName == "Fish" && game.Find("fishController_/bulletLabel_") != null);
				LayOut(FishManager.GetInstance());

				game.Until(() => game.Find("fishHolder_/Sardine(Clone)/Sardine") != null);
				Transform sardine = game.Find("fishHolder_/Sardine(Clone)/Sardine").transform;
				Vector3 start = sardine.position;
				game.Do("wait 1");
				Assert.Equal(start.x - 0.8f, sardine.position.x, 1);
				Assert.Equal(1, sardine.position.z, 3);

				game.Do("click fishController_");
				game.Until(() => requests.ToString().Contains("1704 {\"id\":7001"));
				game.Until(() => game.Show("fishController_/coinAnim_").Contains("[label: 10]"));
				game.Until(() => game.Find("CurrencyTipPanel(Clone)") != null);
				Assert.Contains("+ 100", game.Show("CurrencyTipPanel(Clone)"));

				// Another catch scores again but the one treasure of the scene is taken.
				game.Do("wait 2", "click fishController_");
				game.Until(() => game.Show("fishController_/coinAnim_").Contains("[label: 20]"));
				Assert.Single(Regex.Matches(requests.ToString(), "\n1704 "));
			}
		}

		[Fact]
		public void PauseDialogHidesTheMaskWhenCancelled()
		{
			using (Game game = new Game(Game.Cabin(Game.FISH))) {
				game.OpenFish();
				game.Do("send preFishSceneItem_(Clone) OnButtonDown preFishSceneItem_(Clone)");
				game.Until(() => Application.loadedLevelName == "Fish" && game.Find("fishController_/bulletLabel_") != null);
				game.Do("wait 1", "send fishController_ OnPause fishController_", "wait 1");
				Assert.NotNull(game.Find("anchor_/MaskLayer(Clone)"));
				game.Do("send prePauseObj_(Clone) OnCancel", "wait 1");
				Assert.Null(game.Find("prePauseObj_(Clone)"));
				Assert.Null(game.Find("anchor_/MaskLayer(Clone)"));
			}
		}
	}
}
