/*
 * Holds the shared helpers of the partial BattleJobTests class together with its story,
 * quick-battle and arena cases. Text looks up the language string a panel shows, so asserts follow
 * the loaded wording. OpenStage taps through the story map, the first chapter and a named stage
 * node, with a wait after each tap. Tests start from Game.ShipWith or a new Game, press handlers
 * with Do, wait with Sees or Until, then check PlayerInfo and BattleManager values.
 */
using UnityEngine;
using Xunit;

namespace GameTests
{
	/// <summary>
	/// Story, elite story, treasure map, arena, plunder, convoy, and the battle view with its replays.
	/// </summary>
	public partial class BattleJobTests
	{
		static string Text(string key)
		{
			return LanguageManager.GetInstance().GetText(key);
		}

		/// <summary>
		/// Opens the first chapter's stage panel from the ship's story button.
		/// </summary>
		static void OpenStage(Game game, string stage)
		{
			game.Do("send BaseUIPanelController OnStory", "wait 1", "send ChapterNode(Clone) OnButtonDown", "wait 1",
				"send MapStoryController(Clone) OnSelectNode " + stage, "wait 1");
		}

		[Fact]
		public void StoryBattlePlaysToTheRewardAndOpensTheNextStage()
		{
			using (Game game = new Game().Ship()) {
				OpenStage(game, "StoryNode_100_101");
				// The next stage node stays hidden until the first one is cleared.
				Assert.DoesNotContain("StoryNode_100_102", game.Show("MapStoryController(Clone)"));
				game.Do("send StoryPanel(Clone) OnBattle");
				game.Sees("BattlePlayer(Clone)", "0 - 30", 40f);
				game.Sees("WarPrizePanel(Clone)", "Coins:", 40f);
				Assert.Contains("Value [label: 100]", game.Show("WarPrizePanel(Clone)/contentObjs0"));
				// The story battle used 2 stamina: 50 - 2 = 48.
				Assert.Equal(48, PlayerInfo.GetInstance().GetPhysicalPower());
				game.Do("send WarPrizePanel(Clone) OnClose");
				game.Sees("MapStoryController(Clone)", "StoryNode_100_102", 40f);
				// Closing the prize panel returns to the ship-inside scene rather than a separate
				// map scene.
				Assert.Equal(HTSceneManager.SCENE_SHIP_INSIDE, Application.loadedLevelName);
			}
		}
			[Fact]
		public void QuickBattleOnAClearedStageCostsDiamondsAndStamina()
		{
			// Setting storyId to 102 marks stage 101 as cleared, which is what offers the quick
			// attack.
			using (Game game = Game.ShipWith("\"storyId\":101", "\"storyId\":102")) {
				OpenStage(game, "StoryNode_100_101");
				Assert.Contains("quickAttackObj", game.Show("StoryPanel(Clone)"));
				game.Do("send StoryPanel(Clone) OnQuickBattle", "wait 1");
				Assert.Contains("Quick battle for 2 diamonds?", game.Show("UIMoneyConfirmPanel(Clone)"));
				game.Do("send UIMoneyConfirmPanel(Clone) OnConfirm");
				// Waits on stamina because the battle resolves after the confirm; it then costs 2
				// diamonds (100 - 2 = 98) and pays 100 coins (5000 + 100 = 5100).
				game.Until(() => PlayerInfo.GetInstance().GetPhysicalPower() == 48);
				Assert.Equal(98, PlayerInfo.GetInstance().GetMoney());
				Assert.Equal(5100, PlayerInfo.GetInstance().GetCoin());
			}
		}

		[Fact]
		public void QuickBattleWithTooFewDiamondsShowsATip()
		{
			using (Game game = Game.ShipWith("\"storyId\":101", "\"storyId\":102", "\"money\":100", "\"money\":1")) {
				OpenStage(game, "StoryNode_100_101");
				game.Do("send StoryPanel(Clone) OnQuickBattle", "wait 1", "send UIMoneyConfirmPanel(Clone) OnConfirm");
				Assert.Contains(Text("basic_no_enough_money"), game.Tip());
				game.Do("wait 1");
				// After a wait, stamina is still 50, so the refused battle took nothing.
				Assert.Equal(50, PlayerInfo.GetInstance().GetPhysicalPower());
			}
		}

		[Fact]
		public void ArenaAttackPlaysTheBattleAndReturnsToTheArenaWithItsLog()
		{
			using (Game game = Game.ShipWith("\"exp\":0,", "\"exp\":20000,")) {
				game.Do("send BaseUIPanelController OnEnterArena");
				game.Sees("ArenaPanel(Clone)", "Blackbeard", 40f);
				// Rank 120 from the data becomes 100 after the win.
				Assert.Contains("Rank: 120", game.Show("ArenaPanel(Clone)/rankTxt_"));
				Assert.Contains(string.Format(Text("arena_remind_info"), 5), game.Show("ArenaPanel(Clone)"));
				game.Do("send ArenaPanel(Clone) OnBattleFirst", "wait 1", "send UIConfirmPanel(Clone) OnConfirm");
				game.Sees("WarPrizePanel(Clone)", "Reputation:", 40f);
				Assert.Equal(100, PlayerInfo.GetInstance().GetRank());
				game.Do("send WarPrizePanel(Clone) OnClose");
				game.Sees("ArenaPanel(Clone)", "verbLabel [label: Attack]", 40f);
				Assert.Contains("rank up to 100", game.Show("ArenaPanel(Clone)"));
			}
		}

		[Fact]
		public void ArenaNeedsTheLevelAndBattlesLeft()
		{
			using (Game game = Game.ShipWith()) {
				game.Do("send BaseUIPanelController OnEnterArena");
				Assert.Contains(string.Format(Text("dialog_arena_no_enough_level"), 10), game.Tip());
				Assert.Null(game.Find("ArenaPanel(Clone)"));
			}
			// This case needs edits to two files, so it calls Game.Edit inside its own callback
			// instead of ShipWith.
			using (Game game = new Game(data => {
				Game.Edit(data, "1001.json", "\"exp\":0,", "\"exp\":20000,");
				Game.Edit(data, "1040.json", "\"battleTimes\": 5", "\"battleTimes\": 0");
			}).Ship()) {
				game.Do("send BaseUIPanelController OnEnterArena");
				game.Sees("ArenaPanel(Clone)", "Blackbeard", 40f);
				game.Do("send ArenaPanel(Clone) OnBattleFirst");
				Assert.Contains(Text("dialog_arena_no_battle_times"), game.Tip());
				Assert.Null(game.Find("UIConfirmPanel(Clone)"));
			}
		}

		[Fact]
		public void ArenaRefreshesAfterAFailedFetch()
		{
			using (Game game = Game.ShipWith("\"exp\":0,", "\"exp\":20000,")) {
				// Read before the 1040 reply is replaced, so the refresh can be given the real
				// enemy list again.
				string enemies = System.IO.File.ReadAllText(System.IO.Path.Combine(game.Data, "1040.json"));
				// A non-zero sc makes the first fetch fail and leaves the panel without enemies.
				game.Reply(1040, "{\"sc\":1048}");
				game.Do("send BaseUIPanelController OnEnterArena", "wait 2");
				Assert.DoesNotContain("Blackbeard", game.Show("ArenaPanel(Clone)"));
				game.Reply(1040, enemies);
				game.Do("send ArenaPanel(Clone) OnRefreshEnemies");
				game.Sees("ArenaPanel(Clone)", "Blackbeard", 40f);
			}
		}

		[Fact]
		public void ArenaLogReplaysFetchedBattleAndTheResultPanelReplaysIt()
		{
			using (Game game = Game.ShipWith("\"exp\":0,", "\"exp\":20000,")) {
				game.Do("send BaseUIPanelController OnEnterArena");
				game.Sees("preArenaInfoSimpleItem_(Clone)", "attacked you", 40f);
				game.Do("send preArenaInfoSimpleItem_(Clone) OnReplay");
				game.Sees("WarPrizePanel(Clone)", Text("dialog_war_win_notify"), 40f);
				// A defence replay shows the battle from the defender's side.
				Assert.True(BattleManager.GetInstance().GetBattleParams().isRevert_);
				game.Do("send WarPrizePanel(Clone) OnReplay");
				game.Sees("BattlePlayer(Clone)", "0 - 30", 40f);
				game.Sees("WarPrizePanel(Clone)", "Replay", 40f);
				game.Do("send WarPrizePanel(Clone) OnClose");
				game.Sees("ArenaPanel(Clone)", "Blackbeard", 40f);
			}
		}
	}
}
