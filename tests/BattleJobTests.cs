using System.IO;
using UnityEngine;
using Xunit;

namespace GameTests
{
	/// <summary>
	/// JOBS.md 24-30: story, elite story, treasure map, arena, plunder, convoy, and the battle view with its replays.
	/// </summary>
	public class BattleJobTests
	{
		static void Reply(Game game, int code, string json)
		{
			File.WriteAllText(Path.Combine(game.Data, code + ".json"), json);
		}

		/// <summary>
		/// Logs in with the profile's fields changed (pairs of old and new text of 1001.json).
		/// </summary>
		static Game Start(params string[] profile)
		{
			return new Game(data => {
				for (int i = 0; i < profile.Length; i += 2)
					Edit(data, "1001.json", profile[i], profile[i + 1]);
			}).Ship();
		}

		static void Edit(string data, string file, string from, string to)
		{
			string path = Path.Combine(data, file);
			File.WriteAllText(path, File.ReadAllText(path).Replace(from, to));
		}

		static string Tip(Game game)
		{
			game.Until(() => game.Find("WeakTipPanel(Clone)") != null);
			return game.Show("WeakTipPanel(Clone)");
		}

		static string Text(string key)
		{
			return LanguageManager.GetInstance().GetText(key);
		}

		static void Sees(Game game, string path, string text)
		{
			game.Until(() => game.Find(path) != null && game.Show(path).Contains(text), 40f);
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
				Assert.DoesNotContain("StoryNode_100_102", game.Show("MapStoryController(Clone)"));
				game.Do("send StoryPanel(Clone) OnBattle");
				Sees(game, "BattlePlayer(Clone)", "0 - 30");
				Sees(game, "WarPrizePanel(Clone)", "Coins:");
				Assert.Contains("Value [label: 100]", game.Show("WarPrizePanel(Clone)/contentObjs0"));
				Assert.Equal(48, PlayerInfo.GetInstance().GetPhysicalPower());
				game.Do("send WarPrizePanel(Clone) OnClose");
				Sees(game, "MapStoryController(Clone)", "StoryNode_100_102");
				Assert.Equal(HTSceneManager.SCENE_SHIP_INSIDE, Application.loadedLevelName);
			}
		}
			[Fact]
		public void QuickBattleOnAClearedStageCostsDiamondsAndStamina()
		{
			using (Game game = Start("\"storyId\":101", "\"storyId\":102")) {
				OpenStage(game, "StoryNode_100_101");
				Assert.Contains("quickAttackObj", game.Show("StoryPanel(Clone)"));
				game.Do("send StoryPanel(Clone) OnQuickBattle", "wait 1");
				Assert.Contains("Quick battle for 2 diamonds?", game.Show("UIMoneyConfirmPanel(Clone)"));
				game.Do("send UIMoneyConfirmPanel(Clone) OnConfirm");
				game.Until(() => PlayerInfo.GetInstance().GetPhysicalPower() == 48);
				Assert.Equal(98, PlayerInfo.GetInstance().GetMoney());
				Assert.Equal(5100, PlayerInfo.GetInstance().GetCoin());
			}
		}

		[Fact]
		public void QuickBattleWithTooFewDiamondsShowsATip()
		{
			using (Game game = Start("\"storyId\":101", "\"storyId\":102", "\"money\":100", "\"money\":1")) {
				OpenStage(game, "StoryNode_100_101");
				game.Do("send StoryPanel(Clone) OnQuickBattle", "wait 1", "send UIMoneyConfirmPanel(Clone) OnConfirm");
				Assert.Contains(Text("basic_no_enough_money"), Tip(game));
				game.Do("wait 1");
				Assert.Equal(50, PlayerInfo.GetInstance().GetPhysicalPower());
			}
		}

		[Fact]
		public void ArenaAttackPlaysTheBattleAndReturnsToTheArenaWithItsLog()
		{
			using (Game game = Start("\"exp\":0,", "\"exp\":20000,")) {
				game.Do("send BaseUIPanelController OnEnterArena");
				Sees(game, "ArenaPanel(Clone)", "Blackbeard");
				Assert.Contains("Rank: 120", game.Show("ArenaPanel(Clone)/rankTxt_"));
				Assert.Contains(string.Format(Text("arena_remind_info"), 5), game.Show("ArenaPanel(Clone)"));
				game.Do("send ArenaPanel(Clone) OnBattleFirst", "wait 1", "send UIConfirmPanel(Clone) OnConfirm");
				Sees(game, "WarPrizePanel(Clone)", "Reputation:");
				Assert.Equal(100, PlayerInfo.GetInstance().GetRank());
				game.Do("send WarPrizePanel(Clone) OnClose");
				Sees(game, "ArenaPanel(Clone)", "You attacked");
				Assert.Contains("rank up to 100", game.Show("ArenaPanel(Clone)"));
			}
		}

		[Fact]
		public void ArenaNeedsTheLevelAndBattlesLeft()
		{
			using (Game game = Start()) {
				game.Do("send BaseUIPanelController OnEnterArena");
				Assert.Contains(string.Format(Text("dialog_arena_no_enough_level"), 10), Tip(game));
				Assert.Null(game.Find("ArenaPanel(Clone)"));
			}
			using (Game game = new Game(data => {
				Edit(data, "1001.json", "\"exp\":0,", "\"exp\":20000,");
				Edit(data, "1040.json", "\"battleTimes\": 5", "\"battleTimes\": 0");
			}).Ship()) {
				game.Do("send BaseUIPanelController OnEnterArena");
				Sees(game, "ArenaPanel(Clone)", "Blackbeard");
				game.Do("send ArenaPanel(Clone) OnBattleFirst");
				Assert.Contains(Text("dialog_arena_no_battle_times"), Tip(game));
				Assert.Null(game.Find("UIConfirmPanel(Clone)"));
			}
		}

		[Fact]
		public void ArenaLogReplaysFetchedBattleAndTheResultPanelReplaysIt()
		{
			using (Game game = Start("\"exp\":0,", "\"exp\":20000,")) {
				game.Do("send BaseUIPanelController OnEnterArena");
				Sees(game, "preArenaInfoSimpleItem_(Clone)", "attacked you");
				game.Do("send preArenaInfoSimpleItem_(Clone) OnReplay");
				Sees(game, "WarPrizePanel(Clone)", Text("dialog_war_win_notify"));
				Assert.True(BattleManager.GetInstance().GetBattleParams().isRevert_);
				game.Do("send WarPrizePanel(Clone) OnReplay");
				Sees(game, "BattlePlayer(Clone)", "0 - 30");
				Sees(game, "WarPrizePanel(Clone)", "Replay");
				game.Do("send WarPrizePanel(Clone) OnClose");
				Sees(game, "ArenaPanel(Clone)", "Blackbeard");
			}
		}
	}
}
