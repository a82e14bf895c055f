/*
 * Drives the social screens from the ship: friends, friend requests, messages, pushed messages,
 * rank lists and fishing. OpenFriends and OpenArenaRank bring a game to a panel. Facts that check
 * traffic wrap a Game.Requests recorder, whose text lists each request as its code followed by its
 * JSON body, as the assertions match it. Reply edits go through the Game constructor's data
 * callback before boot. Negative cases let frames pass and then assert that a request code never
 * appeared.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace GameTests
{
	/// <summary>
	/// Friends, friend requests, private messages, server push messages, rank lists, fishing.
	/// </summary>
	public class SocialJobTests
	{
		/// <summary>
		/// Waits for the tab object itself and then five more frames before the tab switch, so the
		/// switch has a target.
		/// </summary>
		static Game OpenFriends(Game game, string tab)
		{
			game.Ship();
			// Taps are taken a second after the ship screen loads (GameManager.CanTouch).
			game.Do("wait 2", "send BaseUIPanelController OnFriend");
			game.Until(() => game.Find("FriendTabPanel(Clone)/" + tab) != null);
			game.Runner.Frames(5);
			game.Do("send FriendTabPanel(Clone) OnTab " + tab);
			// Returns the same game, so the caller can put it straight into a using statement.
			return game;
		}

		static T Row<T>(Game game, string grid, int index) where T : Component
		{
			// Reaches a row by its position under the grid, for when a handler must run on a
			// particular row.
			return game.Find(grid).transform.GetChild(index).GetComponent<T>();
		}

		[Fact]
		public void FriendListGivesTakesStaminaSparsAndDeletes()
		{
			using (Game game = OpenFriends(new Game(), "friendObj"))
			using (Game.Requests requests = new Game.Requests()) {
				game.Until(() => game.Show("FriendPanel(Clone)").Contains("Ishmael"));
				string list = game.Show("FriendPanel(Clone)");
				Assert.Contains("countLabelTrans [label: Friends: 2/20]", list);
				Assert.Contains("arenaTrans [label: 7]", list);
				Assert.Contains("getPpLabelTrans [label: Get stamina]", list);

				// The first OnGetPp takes stamina: 50/100 becomes 55/100, and the row's button
				// turns into Send stamina. The second press sends stamina back.
				game.Do("send FriendListItem(Clone) OnGetPp");
				game.Until(() => game.Show("PlayerInfoController/powerText").Contains("55/100"));
				Assert.Contains("Send stamina", game.Show("FriendListItem(Clone)/getPpLabelTrans"));
				game.Do("send FriendListItem(Clone) OnGetPp");
				game.Until(() => game.Find("WeakTipPanel(Clone)") != null && game.Show("WeakTipPanel(Clone)").Contains("Stamina sent to Ahab."));

				// Calls the fight handler on the second row, so the 1509 request carries that
				// friend's id, 20032.
				Row<FriendListItemController>(game, "FriendPanel(Clone)/uiGrid", 1).OnFight();
				game.Until(() => requests.ToString().Contains("1509 {\"fGpId\":\"20032\""));

				game.Do("send FriendListItem(Clone) OnDelete");
				game.Until(() => game.Find("UIConfirmPanel(Clone)") != null);
				Assert.Contains("Remove Ahab from your friends?", game.Show("UIConfirmPanel(Clone)"));
				// Confirming the delete drops the count from 2 to 1 and sends 1506 with the row's
				// id, 31.
				game.Do("send UIConfirmPanel(Clone) OnConfirm");
				game.Until(() => game.Show("FriendPanel(Clone)").Contains("Friends: 1/20"));
				Assert.DoesNotContain("Ahab", game.Show("FriendPanel(Clone)"));
				Assert.Contains("1506 {\"id\":31", requests.ToString());
			}
		}

		[Fact]
		public void FriendListRefusesSparWithoutCoinsAndStaminaWhenFull()
		{
			// Coins at 50 are too few to spar, and stamina at 100 is already full. Both buttons
			// are refused: no 1509 or 1508 goes out, and the button keeps its Get stamina label.
			using (Game game = OpenFriends(new Game(data => { Game.Edit(data, "1001.json", "\"coin\":5000", "\"coin\":50"); Game.Edit(data, "1001.json", "\"pp\":50", "\"pp\":100"); }), "friendObj"))
			using (Game.Requests requests = new Game.Requests()) {
				game.Until(() => game.Show("FriendPanel(Clone)").Contains("Ishmael"));
				game.Do("send FriendListItem(Clone) OnFight");
				Assert.Contains(LanguageManager.GetInstance().GetText("basic_no_coin"), game.Show("WeakTipPanel(Clone)"));
				game.Do("send FriendListItem(Clone) OnGetPp");
				// Thirty frames give any request time to appear before its absence is asserted.
				game.Runner.Frames(30);
				Assert.DoesNotContain("1509 ", requests.ToString());
				Assert.DoesNotContain("1508 ", requests.ToString());
				Assert.Contains("Get stamina", game.Show("FriendListItem(Clone)/getPpLabelTrans"));
			}
		}

		[Fact]
		public void FriendRequestsAddAgreeAndReject()
		{
			using (Game game = OpenFriends(new Game(), "requestObj"))
			using (Game.Requests requests = new Game.Requests()) {
				game.Until(() => game.Show("FriendRequestPanel(Clone)").Contains("Queequeg"));
				Assert.Contains("gpIdTrans [label: 20001]", game.Show("FriendRequestPanel(Clone)"));

				// Adding 20077 sends 1503. The input then falls back to its placeholder text, as
				// checked below.
				game.Do("type gpIdUIInput 20077", "send FriendRequestPanel(Clone) OnAdd");
				game.Until(() => game.Find("WeakTipPanel(Clone)") != null);
				Assert.Contains("Friend request sent to 20077.", game.Show("WeakTipPanel(Clone)"));
				Assert.Contains("1503 {\"fGpId\":\"20077\"", requests.ToString());
				Assert.Contains("Enter a player id.", game.Show("gpIdUIInput"));

				// Agreeing to the only pending request empties the list, so the no-data panel
				// appears and 1504 carries the request's id, 41.
				game.Do("send FriendRequestListItem(Clone) OnEnter");
				game.Until(() => game.Find("FriendRequestPanel(Clone)/NoDataPanel(Clone)") != null);
				Assert.Contains("1504 {\"id\":41", requests.ToString());
			}
		}

		[Theory]
		[InlineData(2002, "dialog_friend_cant_find_notify")]
		[InlineData(2004, "dialog_friend_full_notify")]
		public void AddFriendShowsWhyItFailed(int status, string tip)
		{
			// The 1503 reply's status picks the tip text key, which is formatted with the typed
			// id. For example, 2002 gives dialog_friend_cant_find_notify with 20077 filled in.
			using (Game game = OpenFriends(new Game(data => Game.Reply(data, 1503, "{\"sc\":" + status + "}")), "requestObj")) {
				game.Until(() => game.Show("FriendRequestPanel(Clone)").Contains("Queequeg"));
				game.Do("type gpIdUIInput 20077", "send FriendRequestPanel(Clone) OnAdd");
				game.Until(() => game.Find("WeakTipPanel(Clone)") != null);
				Assert.Contains(string.Format(LanguageManager.GetInstance().GetText(tip), "20077"), game.Show("WeakTipPanel(Clone)"));
			}
		}

		[Fact]
		public void MessagesListSendAndDeleteKeepTheLocalFile()
		{
			using (Game game = OpenFriends(new Game(), "msgObj"))
			using (Game.Requests requests = new Game.Requests()) {
				game.Until(() => game.Show("FriendMsgPanel(Clone)").Contains("Welcome aboard."));
				Assert.Contains("countLabelTrans [label: Messages: 2/50]", game.Show("FriendMsgPanel(Clone)"));

				game.Do("send FriendMsgListItem(Clone) OnReply");
				game.Until(() => game.Find("FriendSendMsgPanel(Clone)") != null);
				Assert.Contains("titleTrans [label: To: Ahab]", game.Show("FriendSendMsgPanel(Clone)"));
				game.Do("type contentUIInput Hello there", "wait 1");
				// The limit is 100 characters. "Hello there" has 11 characters, so 100 - 11 = 89
				// are left.
				Assert.Contains("Up to 89 characters", game.Show("FriendSendMsgPanel(Clone)/tipLabelTrans"));
				game.Do("send FriendSendMsgPanel(Clone) OnSend");
				game.Until(() => game.Find("FriendSendMsgPanel(Clone)") == null);
				Assert.Contains("1601 {\"toGpId\":\"20031\",\"toName\":\"Ahab\",\"content\":\"Hello there\"", requests.ToString());

				game.Do("send FriendMsgListItem(Clone) OnDelete");
				game.Until(() => game.Find("UIConfirmPanel(Clone)") != null);
				game.Do("send UIConfirmPanel(Clone) OnConfirm");
				game.Until(() => game.Show("FriendMsgPanel(Clone)").Contains("Messages: 1/50"));
				Assert.Contains("1602 {\"id\":501", requests.ToString());
				// The local message file is named after the user id, 20001. After the delete, it
				// keeps the remaining message and not the deleted one.
				string saved = File.ReadAllText(Path.Combine(Application.persistentDataPath, "FriendMsgData20001"));
				Assert.Contains("Welcome aboard.", saved);
				Assert.DoesNotContain("Fair winds", saved);
			}
		}

		[Fact]
		public void MessageSendRefusesPlaceholderAndTooLongText()
		{
			using (Game game = OpenFriends(new Game(), "msgObj"))
			using (Game.Requests requests = new Game.Requests()) {
				game.Until(() => game.Show("FriendMsgPanel(Clone)").Contains("Fair winds"));
				game.Do("send FriendMsgListItem(Clone) OnReply");
				game.Until(() => game.Find("FriendSendMsgPanel(Clone)") != null);
				// Sending with only the placeholder is refused. The 101-character text after it is
				// refused with a tip naming the 100 limit. Neither sends 1601, and the panel stays
				// open.
				game.Do("send FriendSendMsgPanel(Clone) OnSend");
				game.Do("type contentUIInput " + new string('a', 101), "send FriendSendMsgPanel(Clone) OnSend");
				Assert.Contains("100", game.Show("WeakTipPanel(Clone)"));
				game.Runner.Frames(30);
				Assert.DoesNotContain("1601 ", requests.ToString());
				Assert.NotNull(game.Find("FriendSendMsgPanel(Clone)"));
			}
		}

		[Fact]
		public void PushedMessagesShowTipLevelUpAndPurchaseDialogs()
		{
			// The 1501 reply carries three pushed messages of types 1, 10000 and 3. A target rank
			// of 1500 shows as 1000+. The purchase shows its original 100 rather than the delta of
			// 200, along with the double label.
			string msgs = "{\"sc\":0,\"friends\":[],\"msgs\":[{\"type\":1,\"battleName\":\"Ahab\",\"targetRank\":1500},"
				+ "{\"type\":10000,\"hp1\":100,\"hp2\":120,\"attack1\":10,\"attack2\":12,\"armor1\":5,\"armor2\":6,\"motion1\":3,\"motion2\":4,\"pp1\":100,\"pp2\":105,\"newSkill\":0},"
				+ "{\"type\":3,\"orderNo\":\"A1\",\"deltaMoney\":200,\"orinalDeltaMoney\":100}]}";
			using (Game game = OpenFriends(new Game(data => Game.Reply(data, 1501, msgs)), "friendObj")) {
				game.Until(() => game.Find("TopTipPanel(Clone)") != null && game.Find("LevelUpTipPanel(Clone)") != null);
				Assert.Contains("Ahab", game.Show("TopTipPanel(Clone)"));
				Assert.Contains("1000+", game.Show("TopTipPanel(Clone)"));
				string levelUp = game.Show("LevelUpTipPanel(Clone)");
				Assert.Contains("Value1 [label: 100]", levelUp);
				Assert.Contains("Value2 [label: 120]", levelUp);

				game.Do("send LevelUpTipPanel(Clone) OnClose LevelUpTipPanel(Clone)");
				// The purchase dialog is only waited for after the level-up panel is closed, so
				// the dialogs come one at a time.
				game.Until(() => game.Find("BuyMoneyTipPanel(Clone)") != null);
				Assert.Contains("valueTrans [label: + 100]", game.Show("BuyMoneyTipPanel(Clone)"));
				Assert.NotNull(game.Find("BuyMoneyTipPanel(Clone)/doubleLabelObj"));
			}
		}

		[Fact]
		public void DialogQueuedWhenLeavingTheShipShowsOnReturn()
		{
			string msgs = "\"msgs\":[{\"type\":10000,\"hp1\":100,\"hp2\":120,\"attack1\":10,\"attack2\":12,\"armor1\":5,\"armor2\":6,\"motion1\":3,\"motion2\":4,\"pp1\":100,\"pp2\":105,\"newSkill\":0},"
				+ "{\"type\":3,\"orderNo\":\"A1\",\"deltaMoney\":200,\"orinalDeltaMoney\":100}],";
			// Splices the same two messages into the 1700 reply right after its status field. The
			// purchase dialog is expected only after the trip to the Fish scene and back, within a
			// longer 30-second wait.
			using (Game game = new Game(Game.Cabin(Game.FISH, data => Game.Edit(data, "1700.json", "{\"sc\":0,", "{\"sc\":0," + msgs))).OpenFish()) {
				game.Until(() => game.Find("LevelUpTipPanel(Clone)") != null);
				game.Do("send preFishSceneItem_(Clone) OnButtonDown preFishSceneItem_(Clone)");
				game.Until(() => Application.loadedLevelName == "Fish" && game.Find("fishController_") != null);
				game.Do("send fishController_ OnCommit");
				game.Until(() => game.Find("FishResultPanel(Clone)") != null);
				game.Do("send FishResultPanel(Clone) OnConfirm");
				game.Until(() => game.Find("BuyMoneyTipPanel(Clone)") != null, 30f);
			}
		}

		/// <summary>
		/// At level 12, opens the arena's rank list.
		/// </summary>
		static Game OpenArenaRank()
		{
			// Raising exp from 0 to 12000 in the 1001 reply gives the level the arena needs.
			Game game = new Game(data => Game.Edit(data, "1001.json", "\"exp\":0,", "\"exp\":12000,")).Ship();
			game.Do("wait 2", "send BaseUIPanelController OnEnterArena");
			game.Until(() => game.Find("ArenaPanel(Clone)") != null);
			game.Do("send ArenaPanel(Clone) OnRank");
			return game;
		}

		[Fact]
		public void RankListsShowPodiumAndRows()
		{
			using (Game game = OpenArenaRank()) {
				game.Until(() => game.Show("RankListPanel(Clone)").Contains("Starbuck"));
				string arena = game.Show("RankListPanel(Clone)");
				// Show prints a tree indented by two spaces per level, so each assert pins a child
				// line directly under its parent.
				Assert.Contains("podiumRankListItems0\n    nameTxt_ [label: Ahab]", arena);
				Assert.Contains("podiumRankListItems2\n    nameTxt_ [label: Queequeg]", arena);
				Assert.Contains("container_\n    preRankListItem(Clone)\n      nameTxt_ [label: Starbuck]", arena);
				// Both arena panels are closed before the rob panel is opened from the ship
				// screen.
				game.Do("send RankListPanel(Clone) OnConfirm", "send ArenaPanel(Clone) OnClose");

				game.Do("send BaseUIPanelController OnRob");
				game.Until(() => game.Find("RobPanel(Clone)") != null);
				game.Do("send RobPanel(Clone) OnRank");
				game.Until(() => game.Find("preRankList(Clone)") != null && game.Show("preRankList(Clone)").Contains("Starbuck"));
				string rob = game.Show("preRankList(Clone)");
				Assert.Contains("titleLabel_ [label: Plunder ranking]", rob);
				Assert.Contains("podiumRankListItems0\n    nameTxt_ [label: Queequeg]\n    rankTxt_ [label: 1]", rob);
				Assert.Contains("coinTxt_ [label: 9]", rob);
			}
		}

		[Fact]
		public void RankListChallengeCostsStaminaAndPlaysTheTryBattle()
		{
			using (Game game = OpenArenaRank()) {
				game.Sees("RankListPanel(Clone)", "Starbuck");
				// Challenging a rank-list row needs a confirm. The battle view is given up to 40
				// seconds to show its score.
				game.Do("send container_/preRankListItem(Clone) OnButtonDown container_/preRankListItem(Clone)", "send UIConfirmPanel(Clone) OnConfirm");
				game.Sees("BattlePlayer(Clone)", "0 - 30", 40f);
				// The reply's stamina (pp) replaces the player's.
				Assert.Equal(49, PlayerInfo.GetInstance().GetPhysicalPower());
			}
		}

		[Fact]
		public void FishingEntersFiresCommitsAndTakesTheChampionReward()
		{
			using (Game game = new Game(Game.Cabin(Game.FISH)).OpenFish())
			using (Game.Requests requests = new Game.Requests()) {
				string scene = game.Show("preFishSceneItem_(Clone)");
				Assert.Contains("bestNameTxt [label: Ahab]", scene);
				Assert.Contains("bestScoreTxt [label: 880]", scene);
				Assert.Contains("rewardLabel [label: Champion reward]", scene);
				// Claiming the champion reward sends 1705 with the player's id and the scene id.
				game.Do("send preFishSceneItem_(Clone) OnRequstReward");
				game.Until(() => requests.ToString().Contains("1705 {\"gpId\":\"20001\",\"sceneId\":1"));

				game.Do("send preFishSceneItem_(Clone) OnButtonDown preFishSceneItem_(Clone)");
				game.Until(() => Application.loadedLevelName == "Fish" && game.Find("fishController_/bulletLabel_") != null);
				Assert.Contains("1701 {\"sceneId\":1", requests.ToString());
				Assert.Contains("[label: 50]", game.Show("fishController_/bulletLabel_"));
				game.Do("click fishController_");
				// One click spends one bullet, 50 to 49. The commit request below reports that 49
				// along with a 32-character hex sign.
				Assert.Contains("[label: 49]", game.Show("fishController_/bulletLabel_"));

				game.Do("send fishController_ OnCommit");
				game.Until(() => game.Find("FishResultPanel(Clone)") != null);
				Assert.Contains("coinTxt [label: Reward: 150 coins]", game.Show("FishResultPanel(Clone)"));
				Assert.Matches("1702 \\{\"id\":\"F9001\",\"sceneId\":1,.*\"remainBullet\":49,.*\"sign\":\"[0-9a-f]{32}\"", requests.ToString());
			}
		}

		[Fact]
		public void FishingRefusesEntryWithoutCoins()
		{
			// Coins at 100 are too few to enter fishing, so the tip shows and no 1701 entry
			// request appears within 30 frames.
			using (Game game = new Game(Game.Cabin(Game.FISH, data => Game.Edit(data, "1001.json", "\"coin\":5000", "\"coin\":100"))).OpenFish())
			using (Game.Requests requests = new Game.Requests()) {
				game.Do("send preFishSceneItem_(Clone) OnButtonDown preFishSceneItem_(Clone)");
				Assert.Contains(LanguageManager.GetInstance().GetText("basic_no_coin"), game.Show("WeakTipPanel(Clone)"));
				game.Runner.Frames(30);
				Assert.DoesNotContain("1701 ", requests.ToString());
			}
		}
	}
}
