/*
 * Drives the logged-in game through plunder, convoy, elite story, treasure map, arena purchases
 * and battle-log replays, then checks panels and player totals. Start rewrites the copied server
 * data before login: it always raises exp in 1001.json to 20000, then applies the caller's edits
 * in order, so a later edit can rewrite text the first one wrote. Tests press buttons by sending
 * handler names to scene objects, then poll with Until, Sees and Tip. The asserted totals follow
 * from the edited data, such as 5000 coins less a 500-coin search giving 4500.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace GameTests
{
	/// <summary>
	/// Elite story, treasure map, plunder, convoy, the arena's
	/// bought fights and reward, and the treasure and rob-log replays of the battle view.
	/// </summary>
	public partial class BattleJobTests
	{
		/// <summary>
		/// Exact text Start replaces in 1001.json; if the file lacks it, Replace leaves the file
		/// unchanged and the login stays at exp 0.
		/// </summary>
		const string LEVEL_20 = "\"exp\":0,";

		/// <summary>
		/// Logs in at level 20 with further text of the server data replaced (file, old text, new text).
		/// </summary>
		static Game Start(params string[] edits)
		{
			// The callback receives the data folder. The level edit runs before the caller's
			// edits, which is what lets TreasureMapNeedsLevel20 replace the 20000 this line
			// writes.
			return new Game(data => {
				Edit(data, "1001.json", LEVEL_20, "\"exp\":20000,");
				// Edits are read as (file, old, new) triples, so their count must be a multiple of
				// three; one or two leftover strings index past the array and throw.
				for (int i = 0; i < edits.Length; i += 3)
					Edit(data, edits[i], edits[i + 1], edits[i + 2]);
			}).Ship();
		}

		static void Edit(string data, string file, string from, string to)
		{
			string path = Path.Combine(data, file);
			// Replace swaps every occurrence of from, not only the first, so a pattern must be
			// unique in its file to change just one field.
			File.WriteAllText(path, File.ReadAllText(path).Replace(from, to));
		}

		static string Tip(Game game)
		{
			// Polls until the tip panel exists, then returns its shown text for the caller's
			// Contains check.
			game.Until(() => game.Find("WeakTipPanel(Clone)") != null);
			return game.Show("WeakTipPanel(Clone)");
		}

		static void Sees(Game game, string path, string text)
		{
			// Both conditions are checked on each poll, so Show runs only once the object exists;
			// 40 is passed as Until's limit.
			game.Until(() => game.Find(path) != null && game.Show(path).Contains(text), 40f);
		}

		static void OpenRob(Game game)
		{
			game.Do("send BaseUIPanelController OnRob");
			// Callers start only once the plunder page shows its "plundered you" line, so their
			// first asserts read a filled page.
			Sees(game, "RobTabPanel(Clone)/RobPanel(Clone)", "plundered you");
		}

		static void OpenConvoy(Game game)
		{
			OpenRob(game);
			// A fixed one-wait pause with nothing to poll for; tests read the convoy page right
			// after it.
			game.Do("send RobTabPanel(Clone) OnTabConvoy", "wait 1");
		}

		[Fact]
		public void PlunderSearchesAnEnemyFightsAndReturnsToThePlunderPage()
		{
			using (Game game = Start()) {
				OpenRob(game);
				Assert.Contains("plundered you", game.Show("RobTabPanel(Clone)/RobPanel(Clone)/preRobInfoSimpleItem(Clone)"));
				game.Do("send RobPanel(Clone) OnQueryEnemy", "wait 1");
				Sees(game, "RobTabPanel(Clone)/RobPanel(Clone)", "Ishmael");
				// 5000 coins less the 500-coin search gives 4500.
				Assert.Equal(4500, PlayerInfo.GetInstance().GetCoin());
				game.Do("send RobPanel(Clone) OnRob");
				Sees(game, "WarPrizePanel(Clone)", "Coins:");
				Assert.Contains("Value [label: 900]", game.Show("WarPrizePanel(Clone)/contentObjs0"));
				game.Do("send WarPrizePanel(Clone) OnClose");
				Sees(game, "RobTabPanel(Clone)/RobPanel(Clone)/remainCountLabel_", "Plunders left: 4");
				// The plunder paid 900, so 4500 + 900 = 5400, and the count fell from the data's 5
				// to 4.
				Assert.Equal(5400, PlayerInfo.GetInstance().GetCoin());
			}
		}

		[Fact]
		public void PlunderRevengeFromTheLogAttacksTheRaider()
		{
			using (Game game = Start()) {
				OpenRob(game);
				game.Do("send RobPanel(Clone) OnMoreInfo", "wait 1");
				Assert.Contains("Ahab", game.Show("preRobInfoItem(Clone)/container"));
				game.Do("send preRobInfoItem(Clone)/container/preItem(Clone) OnRevenage");
				Sees(game, "WarPrizePanel(Clone)", "Coins:");
				// Revenge is recorded on the defence log's first entry, and the new attack log's
				// first entry names the raider Ahab.
				Assert.True(RobManager.GetInstance().GetDefendRobLogInfoList()[0].IsRevenge());
				Assert.Equal("Ahab", RobManager.GetInstance().GetAttackRobLogInfoList()[0].GetEnemy().GetUserName());
			}
		}

		[Fact]
		public void PlunderSpeedUpBuysAnAttemptForDiamonds()
		{
			// With availablePillageCount at 0, the page shows the speed-up intro instead of a
			// search.
			using (Game game = Start("1001.json", "\"availablePillageCount\":5", "\"availablePillageCount\":0")) {
				OpenRob(game);
				Assert.Contains(Text("rob_skill_btn_intro_name"), game.Show("RobTabPanel(Clone)/RobPanel(Clone)/btnIntroLabelTrans_"));
				game.Do("send RobPanel(Clone) OnSpeedUpRob", "wait 1");
				Assert.Contains("Speed up for 5 diamonds?", game.Show("UIConfirmPanel(Clone)"));
				game.Do("send UIConfirmPanel(Clone) OnConfirm");
				Sees(game, "RobTabPanel(Clone)/RobPanel(Clone)/remainCountLabel_", "Plunders left: 1");
				// 100 diamonds less 5 leaves 95, and the count goes from 0 to 1.
				Assert.Equal(95, PlayerInfo.GetInstance().GetMoney());
			}
		}

		[Fact]
		public void PlunderNeedsTheLevelCoinsForASearchAndDiamondsForASpeedUp()
		{
			// A plain Game skips Start, so exp stays 0 and the level-15 requirement fails before
			// any rob page opens.
			using (Game game = new Game().Ship()) {
				game.Do("send BaseUIPanelController OnRob");
				Assert.Contains(string.Format(Text("dialog_rob_no_enough_level"), 15), Tip(game));
				Assert.Null(game.Find("RobTabPanel(Clone)"));
			}
			// 100 coins is below the 500 a search costs.
			using (Game game = Start("1001.json", "\"coin\":5000", "\"coin\":100")) {
				OpenRob(game);
				game.Do("send RobPanel(Clone) OnQueryEnemy");
				Assert.Contains(Text("basic_no_coin"), Tip(game));
				Assert.DoesNotContain("Ishmael", game.Show("RobTabPanel(Clone)"));
			}
			// Two edits to the same file run in order: no plunders left and 1 diamond, which is
			// less than the 5 a speed-up needs.
			using (Game game = Start("1001.json", "\"availablePillageCount\":5", "\"availablePillageCount\":0",
				"1001.json", "\"money\":100", "\"money\":1")) {
				OpenRob(game);
				game.Do("send RobPanel(Clone) OnSpeedUpRob");
				Assert.Contains(Text("basic_no_enough_money"), Tip(game));
				// A shortfall is caught before the confirm dialog opens.
				Assert.Null(game.Find("UIConfirmPanel(Clone)"));
			}
		}

		[Fact]
		public void ConvoyStartsAnEscortCountsDownAndInspires()
		{
			// A first inspiration of 150 thousandths: the offer and the page both show +15%.
			using (Game game = Start("configs/GameConfigValues.json", "{\"key\":\"perfectDreamValue\"",
				"{\"key\":\"addRateBattlePropOfConvoyInspire\",\"value\":\"150,200\"},{\"key\":\"perfectDreamValue\"")) {
				OpenConvoy(game);
				// The data allows 3 convoys at the start.
				Assert.Contains("Convoys left: 3", game.Show("RobTabPanel(Clone)/ConvoyPanel(Clone)"));
				game.Do("send ConvoyPanel(Clone) OnQuery ConvoyPanel(Clone)", "wait 1");
				Sees(game, "RobTabPanel(Clone)/ConvoyPanel(Clone)", "Reward: 3000 coins");
				// 5000 coins less the 1000-coin query leaves 4000.
				Assert.Equal(4000, PlayerInfo.GetInstance().GetCoin());
				game.Do("send ConvoyPanel(Clone) OnConvoy ConvoyPanel(Clone)");
				Sees(game, "RobTabPanel(Clone)/ConvoyPanel(Clone)", "Arrives in ");
				// The reply ends the escort at 7200; the label counts down from the game's time (or the second before).
				long left = 7200 - GameManager.GetInstance().GetCurrentTime();
				string shown = game.Show("RobTabPanel(Clone)/ConvoyPanel(Clone)");
				// Takes either second: at game time 1000, left is 6200, so the label may read
				// 01:43:20 or 01:43:21.
				Assert.True(shown.Contains("Arrives in " + TimeSpan.FromSeconds(left)) || shown.Contains("Arrives in " + TimeSpan.FromSeconds(left + 1)), shown);
				// Only a left of 3600 to 7199 seconds formats as 01:..., which bounds the game
				// time to 1 through 3600.
				Assert.StartsWith("01:", TimeSpan.FromSeconds(left).ToString());
				// Starting the escort uses one of the 3 convoys.
				Assert.Equal(2, RobManager.GetInstance().GetConvoyCount());
				game.Do("send ConvoyPanel(Clone) OnInspire ConvoyPanel(Clone)", "wait 1");
				Assert.Contains("Inspire for 5 diamonds: +15% reward", game.Show("UIConfirmPanel(Clone)"));
				game.Do("send UIConfirmPanel(Clone) OnConfirm");
				Sees(game, "RobTabPanel(Clone)/ConvoyPanel(Clone)", "Inspired 1 times: +15% reward");
				// The inspiration cost 5 diamonds: 100 - 5 = 95.
				Assert.Equal(95, PlayerInfo.GetInstance().GetMoney());
			}
		}

		[Fact]
		public void ConvoyRewardOfAFinishedEscortThenBuyingAnotherConvoy()
		{
			// An end time of 1 is already past at login, so the page offers the reward, and no
			// convoys are left.
			using (Game game = Start("1001.json", "\"convoyAvailableCount\":3",
				"\"convoyAvailableCount\":0,\"convoyEndTime\":1,\"convoyInfo\":{\"gpId\":\"20041\",\"name\":\"Queequeg\",\"addCoin\":3000}")) {
				OpenConvoy(game);
				Assert.Contains(Text("dialog_convoy_finish_time_intro"), game.Show("RobTabPanel(Clone)/ConvoyPanel(Clone)"));
				game.Do("send ConvoyPanel(Clone) OnReward ConvoyPanel(Clone)", "wait 1");
				// 5000 coins plus the 3000 addCoin give 8000.
				Assert.Equal(8000, PlayerInfo.GetInstance().GetCoin());
				Assert.Contains("Convoys left: 0", game.Show("RobTabPanel(Clone)/ConvoyPanel(Clone)"));
				game.Do("send ConvoyPanel(Clone) OnSpeedUp ConvoyPanel(Clone)", "wait 1");
				Assert.Contains("Buy a convoy for 10 diamonds?", game.Show("UIConfirmPanel(Clone)"));
				game.Do("send UIConfirmPanel(Clone) OnConfirm");
				Sees(game, "RobTabPanel(Clone)/ConvoyPanel(Clone)", "Convoys left: 1");
				// Buying a convoy costs 10 diamonds: 100 - 10 = 90, and the count goes from 0 to
				// 1.
				Assert.Equal(90, PlayerInfo.GetInstance().GetMoney());
			}
		}

		[Fact]
		public void ConvoySearchNeedsCoins()
		{
			// 100 coins is below the 1000 the convoy query costs.
			using (Game game = Start("1001.json", "\"coin\":5000", "\"coin\":100")) {
				OpenConvoy(game);
				game.Do("send ConvoyPanel(Clone) OnQuery ConvoyPanel(Clone)");
				Assert.Contains(Text("basic_no_coin"), Tip(game));
				Assert.DoesNotContain("Queequeg", game.Show("RobTabPanel(Clone)/ConvoyPanel(Clone)"));
			}
		}

		[Fact]
		public void EliteStoryFightsWithAHelperAndOffersToBefriendHim()
		{
			// Setting storyId to 201 gives the first chapter an elite node to select.
			using (Game game = Start("1001.json", "\"storyId\":101", "\"storyId\":201")) {
				game.Do("send BaseUIPanelController OnStory", "wait 1", "send ChapterNode(Clone) OnButtonDown", "wait 1");
				game.Do("send MapStoryController(Clone) OnSelectEliteNode MapStoryController(Clone)/preNode(Clone)", "wait 1");
				Assert.Contains("Battles left: 3", game.Show("ElitePanel(Clone)"));
				Assert.Contains("Kidd", game.Show("ElitePanel(Clone)/enemySlots_0"));
				// Opens the member list from the second player slot, picks its first member, then
				// closes the list so the helper shows in that slot.
				game.Do("send ElitePanel(Clone)/playerSlots_1/preAddPlayerObject(Clone) OnButtonDown", "wait 1",
					"send EliteMemberPanel(Clone)/uiGrid_/preMemberItemObj(Clone) OnButtonDown", "send EliteMemberPanel(Clone) OnClose", "wait 1");
				Assert.Contains("Nemo", game.Show("ElitePanel(Clone)/playerSlots_1"));
				game.Do("send ElitePanel(Clone) OnFight ElitePanel(Clone)");
				Sees(game, "WarPrizePanel(Clone)", "Experience:");
				// The fight used 6 stamina (50 - 6 = 44) and one of the 3 battles on elite story
				// 100.
				Assert.Equal(44, PlayerInfo.GetInstance().GetPhysicalPower());
				Assert.Equal(2, EliteStoryManager.GetInstance().GetEliteStory(100).GetAvailableCount());
				game.Do("send WarPrizePanel(Clone) OnClose");
				// The friend offer for the helper appears only after the prize panel is closed.
				Sees(game, "InquireFriendPanel(Clone)", "Nemo");
				Assert.Contains(Text("dialog_inquire_add_friend"), game.Show("InquireFriendPanel(Clone)"));
			}
		}

		[Fact]
		public void EliteStoryAlonePlayerIsAskedToConfirm()
		{
			using (Game game = Start("1001.json", "\"storyId\":101", "\"storyId\":201")) {
				game.Do("send BaseUIPanelController OnStory", "wait 1", "send ChapterNode(Clone) OnButtonDown", "wait 1");
				game.Do("send MapStoryController(Clone) OnSelectEliteNode MapStoryController(Clone)/preNode(Clone)", "wait 1");
				game.Do("send ElitePanel(Clone) OnFight ElitePanel(Clone)", "wait 1");
				Assert.Contains(Text("elite_story_members_lack_confirm"), game.Show("UIConfirmPanel(Clone)"));
				// Stamina stays at 50 because the fight waits on the confirm dialog.
				Assert.Equal(50, PlayerInfo.GetInstance().GetPhysicalPower());
			}
		}

		/// <summary>
		/// The treasure-map battle drops a chest on its fourth turn; tapping it opens it (1009).
		/// </summary>
		[Fact]
		public void TreasureMapBattleDropsAChestThatATapOpens()
		{
			// Puts two treasure maps of type 1501 in the bag.
			using (Game game = Start("1001.json", "\"bag\":[]", "\"bag\":[{\"type\":1501,\"num\":2}]")) {
				game.Do("send BaseUIPanelController OnStory", "wait 1", "send MapController(Clone) OnTreasure", "wait 1");
				Assert.Contains("Treasure Map 1 [34e23c]x2", game.Show("TreasurePanel(Clone)"));
				game.Do("send TreasurePanel(Clone)/uiTable/TreasureListItem(Clone) OnButtonDown");
				string chest = null;
				// The chest spawns under one of five names; the lambda stores the first one found
				// so the tap below can target it.
				game.Until(() => (chest = Enumerable.Range(0, 5).Select(i => "preTreasureObjs" + i + "(Clone)").FirstOrDefault(p => game.Find(p) != null)) != null, 40f);
				// These totals are read after the battle and before the chest is opened.
				Assert.Equal(5300, PlayerInfo.GetInstance().GetCoin());
				Assert.Equal(20040, PlayerInfo.GetInstance().GetExp());
				game.Do("send " + chest + " Select");
				// Opening the chest adds 200 coins: 5300 becomes 5500.
				game.Until(() => PlayerInfo.GetInstance().GetCoin() == 5500);
				Sees(game, "WarPrizePanel(Clone)", "Coins:");
				Assert.Equal(2, TranscriptManager.GetInstance().GetAvailableTreasureCount());
			}
		}

		[Fact]
		public void TreasureMapNeedsLevel20()
		{
			// Replaces the 20000 that Start wrote with 18050, which falls below the level-20
			// requirement.
			using (Game game = Start("1001.json", "\"exp\":20000,", "\"exp\":18050,")) {
				game.Do("send BaseUIPanelController OnStory", "wait 1", "send MapController(Clone) OnTreasure");
				Assert.Contains(string.Format(Text("dialog_treasure_no_enough_level"), 20), Tip(game));
				Assert.Null(game.Find("TreasurePanel(Clone)"));
			}
		}

		/// <summary>
		/// A defence log is fetched (1405) and replayed; the player's own attack replays from the log it saved.
		/// </summary>
		[Fact]
		public void RobLogsReplayFetchedDefencesAndOwnAttacks()
		{
			using (Game game = Start()) {
				OpenRob(game);
				game.Do("send RobPanel(Clone) OnMoreInfo");
				// The log list fills in after the page opens, so the test waits for an entry
				// before tapping it.
				game.Until(() => game.Find("preRobInfoItem(Clone)/container/preItem(Clone)") != null);
				game.Do("send preRobInfoItem(Clone)/container/preItem(Clone) OnReplay");
				Sees(game, "WarPrizePanel(Clone)", Text("dialog_war_failed_notify"));
				// Fetched defence logs play as video battles.
				Assert.True(BattleManager.GetInstance().GetBattleParams().isVideo_);
				game.Do("send WarPrizePanel(Clone) OnClose");
				Sees(game, "RobTabPanel(Clone)/RobPanel(Clone)", "plundered you");
				game.Do("send RobPanel(Clone) OnQueryEnemy");
				Sees(game, "RobTabPanel(Clone)/RobPanel(Clone)", "Ishmael");
				// A new plunder is made here so the attack tab has the player's own log to replay.
				game.Do("send RobPanel(Clone) OnRob");
				Sees(game, "WarPrizePanel(Clone)", "Coins:");
				game.Do("send WarPrizePanel(Clone) OnClose");
				Sees(game, "RobTabPanel(Clone)/RobPanel(Clone)", "plundered you");
				game.Do("send RobPanel(Clone) OnMoreInfo");
				game.Until(() => game.Find("preRobInfoItem(Clone)/container/preItem(Clone)") != null);
				game.Do("send preRobInfoItem(Clone) OnTabAttack");
				Sees(game, "preRobInfoItem(Clone)/container", "Ishmael");
				game.Do("send preRobInfoItem(Clone)/container/preItem(Clone) OnReplay");
				// Seen only while the replay is running.
				Sees(game, "BattlePlayer(Clone)", "0 - 30");
				Sees(game, "WarPrizePanel(Clone)", Text("dialog_war_win_notify"));
			}
		}

		[Fact]
		public void ArenaBuysFightsAndFetchesTheRankReward()
		{
			// The pattern keeps the space after the colon because that is how 1040.json is
			// written; without it Replace would change nothing.
			using (Game game = Start("1040.json", "\"battleTimes\": 5", "\"battleTimes\": 2")) {
				game.Do("send BaseUIPanelController OnEnterArena");
				Sees(game, "ArenaPanel(Clone)", "Blackbeard");
				game.Do("send ArenaPanel(Clone) OnBuyCount", "wait 1");
				Assert.Contains("Buy more arena battles for 10 diamonds?", game.Show("UIMoneyConfirmPanel(Clone)"));
				game.Do("send UIMoneyConfirmPanel(Clone) OnConfirm");
				Sees(game, "ArenaPanel(Clone)/remindInfo_", string.Format(Text("arena_remind_info"), 6));
				// The extra battles cost 10 diamonds: 100 - 10 = 90.
				Assert.Equal(90, PlayerInfo.GetInstance().GetMoney());
				Assert.NotNull(game.Find("ArenaPanel(Clone)/rewardBar_"));
				game.Do("send ArenaPanel(Clone) OnRequstReward", "wait 1");
				Assert.Equal(5300, PlayerInfo.GetInstance().GetCoin());
				Assert.Equal(220, PlayerInfo.GetInstance().GetRepute());
				// Once the reward is fetched, the reward bar gives way to the no-reward bar.
				Assert.NotNull(game.Find("ArenaPanel(Clone)/noRewardBar_"));
			}
		}
	}
}
