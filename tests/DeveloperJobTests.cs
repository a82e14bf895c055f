/*
 * Exercises the cheat panel, the arena battle sweep, and the battle and fishing scenes booted on
 * their own. The cheat tests read HUD labels after cheat replies, and the sweep test fixes every
 * sweep battle's outcome. Before a scene test boots its level, Synced copies the data folder's
 * configs, minus their extensions, into the device's Configs folder. The battle scene is also
 * given a matchup file built from the first logged battle.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace GameTests
{
	/// <summary>
	/// Cheat panel, battle sweep test, test scenes.
	/// </summary>
	public class DeveloperJobTests
	{
		/// <summary>
		/// The configs as an earlier run's config sync left them on the device, for a level played on its own.
		/// </summary>
		static void Synced(Game game)
		{
			string folder = Path.Combine(Application.persistentDataPath, "Configs");
			Directory.CreateDirectory(folder);
			// Each config is saved under its name without the extension.
			foreach (string file in Directory.GetFiles(Path.Combine(game.Data, "configs")))
				File.Copy(file, Path.Combine(folder, Path.GetFileNameWithoutExtension(file)));
		}

		[Fact]
		public void CheatCommandShowsTheReplyOnTheHud()
		{
			using (Game game = new Game().Ship()) {
				game.Do("send BaseUIPanelController OnCheat", "frames 2", "send CheatPanel(Clone) OnAddCoin");
				// The HUD updates once the cheat reply arrives; 5000 coins plus the cheat shows
				// 6000.
				game.Sees("PlayerInfoController/coinText", "6000");
				string hud = game.Show("PlayerInfoController");
				Assert.Contains("reputeText [label: 250]", hud);
				Assert.Contains("powerText [label: 60/100]", hud);
				Assert.Contains("expText [label: 100/200]", hud);
			}
		}

		[Fact]
		public void CheatMoneyResyncsAndCabinLevelUpLogsOut()
		{
			using (Game game = new Game().Ship()) {
				game.Do("send BaseUIPanelController OnCheat");
				// The reply carries only addMoney 50, yet the HUD shows the 999 edited into
				// 1001.json after login, so the money is re-read rather than added.
				game.Reply(40, "{\"sc\":0,\"addMoney\":50}");
				Game.Edit(game.Data, "1001.json", "\"money\":100", "\"money\":999");
				game.Do("frames 2", "send CheatPanel(Clone) OnAddMoney");
				game.Sees("PlayerInfoController/moneyText", "999");

				game.Reply(40, "{\"sc\":0}");
				game.Do("send CheatPanel(Clone) OnCabinLevelUp");
				// The cabin cheat ends at the load scene with its enter-game panel, which means a
				// logout.
				game.Until(() => Application.loadedLevelName == HTSceneManager.SCENE_LOAD_SCENE && game.Find("EnterGamePanelUI") != null);
			}
		}

		[Fact]
		public void BattleSweepCountsWinsOfBothSides()
		{
			using (Game game = Game.ShipWith("\"exp\":0,", "\"exp\":20000,")) {
				// The try battle's reply (1042) opens the sweep; each sweep battle (1081) is lost by white.
				game.Reply(1081, "{\"sc\":0,\"isWin\":0}");
				game.Do("send BaseUIPanelController OnEnterArena");
				game.Sees("ArenaPanel(Clone)", "Blackbeard", 40f);
				game.Do("send ArenaPanel(Clone) OnRank");
				game.Sees("RankListPanel(Clone)", "Ahab");
				game.Do("send RankListPanel(Clone)/container_/preRankListItem(Clone) OnHide");
				game.Sees("ArenaSweepPanel(Clone)/container", "win 100/100 when you're white");
				// White lost every sweep battle, giving 100/100 wins for the other side, while
				// black's count reads 1/100.
				Assert.Contains("win 1/100 when you're black", game.Show("ArenaSweepPanel(Clone)/container"));
			}
		}

		[Fact]
		public void TestBattleSceneSendsTheLocalMatchupAndPlaysIt()
		{
			using (Game game = new Game()) {
				Synced(game);
				// Takes the attack and defend sides of the first entry in 1081.json's log.
				JsonValue log = JsonUtility.ToObject(File.ReadAllText(Path.Combine(game.Data, "1081.json"))).Get("log").Get(0);
				File.WriteAllText(Path.Combine(Application.persistentDataPath, "TempBattle"),
					"{\"root\":{\"attack\":[" + log.Get("attack") + "],\"defend\":[" + log.Get("defend") + "]}}");
				game.Boot(HTSceneManager.SCENE_ON_BATTLE);
				game.Sees("WarPrizePanel(Clone)", "Victory");
			}
		}

		[Fact]
		public void TestFishBootsOfflineAndPlaysAFishingRun()
		{
			using (Game game = new Game()) {
				Synced(game);
				game.Boot(HTSceneManager.SCNEE_FISH);
				// The run timer starts just under six minutes, at 05:5x.
				game.Sees("fishController_/remainTimeTxt_", "Ends in 05:5");
				game.Do("wait 3");
				Assert.True(game.Find("FishManager/fishHolder_").transform.childCount > 0);
				// Three waits later the label reads 05:4x or 05:5x, and fish have spawned under
				// the holder.
				Assert.Matches(@"remainTimeTxt_ \[label: Ends in 05:[45]\d\]", game.Show("fishController_"));
			}
		}
	}
}
