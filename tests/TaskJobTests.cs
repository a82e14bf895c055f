/*
 * Tests for the ship screen's task, reward, gift, option, help, HUD-tip and guide panels. Each
 * test reaches the ship through Ship and then sends messages to scene objects by path. It checks
 * labels, which objects exist and grid row counts through the Active, Rows and TaskRow helpers.
 * Many tests pass a lambda to the Game constructor that changes the data directory before the game
 * starts. The lambda sets a reply for a message id with Game.Reply, replaces text in 1001.json
 * with Game.Edit, or writes a whole config file. The default data gives 5000 coins against a
 * capacity of 20000, 100 diamonds, 200 reputation and level 1.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace GameTests
{
	/// <summary>
	/// Reward tasks, newbie rewards, sign-in, daily task, gifts, options, HUD tips and the guide.
	/// </summary>
	public class TaskJobTests
	{
		/// <summary>
		/// The ship screen once its post-load has run and it takes touches (a second after the load).
		/// </summary>
		static void Ship(Game game)
		{
			game.Ship();
			// Sends that come before CanTouch is true could be lost, so every test waits on it
			// here.
			game.Until(() => GameManager.GetInstance().CanTouch());
		}

		static bool Active(Game game, string path)
		{
			// Only checks that Find returns an object; callers use it for buttons that are shown
			// or hidden.
			return game.Find(path) != null;
		}

		static int Rows(Game game, string grid)
		{
			GameObject obj = game.Find(grid);
			// Returns -1 when the grid is missing, so a wait such as Rows(...) == 2 stays false
			// instead of throwing before the panel opens.
			return obj == null ? -1 : obj.transform.childCount;
		}

		/// <summary>
		/// The reward task row with this title, or null.
		/// </summary>
		static GameObject TaskRow(Game game, string title)
		{
			// Scans only the grid's direct children and compares the text of each one's titleTrans
			// label; the first match is returned.
			GameObject grid = game.Find("TaskPanel(Clone)/uiGrid");
			if (grid != null)
				foreach (Transform row in grid.transform)
					if (row.Find("titleTrans").GetComponent<UILabel>().text == title)
						return row.gameObject;
			return null;
		}

		[Fact]
		public void RewardTasksListClaimAndShine()
		{
			// The reply for message 1060 reports success with 200 coins, so a claim takes the coin
			// label from 5000 to 5200.
			using (Game game = new Game(data => Game.Reply(data, 1060, "{\"sc\":0,\"addCoin\":200}"))) {
				Ship(game);
				// The shine is absent at first and appears only after OnExtend opens the menu.
				Assert.False(Active(game, "BaseUIPanelController/taskTrans/shine"));
				game.Do("send BaseUIPanelController OnExtend");
				game.Until(() => Active(game, "BaseUIPanelController/taskTrans/shine"));
				game.Do("send BaseUIPanelController OnDailyTasks");
				game.Until(() => TaskRow(game, "Daily coins") != null);
				Assert.Contains("Reach level 1", game.Show("TaskPanel(Clone)"));
				GameObject row = TaskRow(game, "Daily coins");
				// Calls the row's handler directly through Unity's SendMessage, with the row
				// itself as the argument, rather than going through game.Do.
				row.SendMessage("OnButtonDown", row);
				game.Until(() => TaskRow(game, "Daily coins") == null);
				// Claiming one row removes only that row; the "Reach level 1" row stays listed.
				Assert.Contains("Reach level 1", game.Show("TaskPanel(Clone)"));
				Assert.Equal("5200", game.Label("PlayerInfoController/coinText"));
			}
		}

		[Fact]
		public void GetTopTaskClaimsTheTopRow()
		{
			using (Game game = new Game(data => Game.Reply(data, 1060, "{\"sc\":0,\"addCoin\":200}"))) {
				Ship(game);
				game.Do("send BaseUIPanelController OnDailyTasks");
				game.Until(() => TaskRow(game, "Daily coins") != null);
				// Same reply as above; OnGetTopTask alone removes the "Daily coins" row and adds
				// its 200 coins.
				game.Do("send TaskPanel(Clone) OnGetTopTask");
				game.Until(() => TaskRow(game, "Daily coins") == null);
				Assert.Equal("5200", game.Label("PlayerInfoController/coinText"));
			}
		}

		[Fact]
		public void RewardTaskWithCoinsFullShowsTip()
		{
			// Raising coins from 5000 to 20000 fills the 20000 capacity, so the claim is refused:
			// the full-coins tip shows and the row stays.
			using (Game game = new Game(data => Game.Edit(data, "1001.json", "\"coin\":5000", "\"coin\":20000"))) {
				Ship(game);
				game.Do("send BaseUIPanelController OnDailyTasks");
				game.Until(() => TaskRow(game, "Daily coins") != null);
				GameObject row = TaskRow(game, "Daily coins");
				row.SendMessage("OnButtonDown", row);
				game.Runner.Frames(3);
				Assert.Contains(LanguageManager.GetInstance().GetText("dialog_coin_full_notify"), game.Show());
				Assert.NotNull(TaskRow(game, "Daily coins"));
			}
		}

		[Fact]
		public void NewbieRewardClaimSwitchesToSignInButton()
		{
			using (Game game = new Game()) {
				Ship(game);
				// A new player sees the newbie button and no sign-in button; claiming day 1 swaps
				// the two.
				Assert.True(Active(game, "BaseUIPanelController/newbieTaskButtonObj"));
				Assert.False(Active(game, "BaseUIPanelController/signInTaskButtonObj"));
				game.Do("send BaseUIPanelController OnNewbieTask");
				game.Until(() => Rows(game, "NewbieTaskPanel(Clone)/uiGrid") == 1);
				Assert.Equal("Day 1", game.Label("NewbieTaskPanel(Clone)/uiGrid/NewbieTaskListItem(Clone)/dayLabelTrans"));
				game.Do("send NewbieTaskPanel(Clone)/uiGrid/NewbieTaskListItem(Clone) OnHunt");
				game.Until(() => game.Find("NewbieTaskPanel(Clone)") == null);
				Assert.False(Active(game, "BaseUIPanelController/newbieTaskButtonObj"));
				Assert.True(Active(game, "BaseUIPanelController/signInTaskButtonObj"));
			}
		}

		[Fact]
		public void DailySignInMarksDayAndTotal()
		{
			// With 1001001 already in finishTaskIds, the sign-in button is shown from the start,
			// not the newbie one.
			using (Game game = new Game(data => Game.Edit(data, "1001.json", "\"finishTaskIds\":[]", "\"finishTaskIds\":[1001001]"))) {
				Ship(game);
				Assert.True(Active(game, "BaseUIPanelController/signInTaskButtonObj"));
				game.Do("send BaseUIPanelController OnSignInTask");
				game.Until(() => Rows(game, "SignInTaskPanel(Clone)/uiGrid") == 2);
				Assert.Equal("Sign in", game.Label("SignInTaskPanel(Clone)/uiGrid/NewbieTaskListItem(Clone)/buttonLabelTrans"));
				game.Do("send SignInTaskPanel(Clone)/uiGrid/NewbieTaskListItem(Clone) OnHunt");
				game.Until(() => game.Label("SignInTaskPanel(Clone)/totalLabelTrans") == "Signed in 1 days in total");
				Assert.Equal("Signed in", game.Label("SignInTaskPanel(Clone)/uiGrid/NewbieTaskListItem(Clone)/buttonLabelTrans"));
				// The first total-day box, not yet reached, shows its reward.
				game.Do("send SignInTaskPanel(Clone) OnGetTotal SignInTaskPanel(Clone)/box_0");
				game.Sees("KnapsackDetailPanel(Clone)", "[sprite: icon_coin]");
			}
		}

		[Fact]
		public void DailyTaskAcceptGiveUpAndReward()
		{
			using (Game game = new Game()) {
				Ship(game);
				game.Do("send BaseUIPanelController OnDailyTask");
				game.Until(() => game.Label("DailyTaskPanel(Clone)/buttonLabelTrans") == "Accept");
				Assert.Equal("Three victories[0/3]", game.Label("DailyTaskPanel(Clone)/taskTitleTrans"));
				game.Do("send DailyTaskPanel(Clone) OnHunt");
				game.Until(() => game.Label("DailyTaskPanel(Clone)/buttonLabelTrans") == "Give up task");
				// Once accepted, the title shows one victory of three and the count left today
				// drops to 2.
				Assert.Equal("Three victories[1/3]", game.Label("DailyTaskPanel(Clone)/taskTitleTrans"));
				Assert.Equal("Tasks left today: 2", game.Label("DailyTaskPanel(Clone)/remainLabelTrans"));
				// The start marker on the HUD is shown while a daily task is held.
				Assert.True(Active(game, "BaseUIPanelController/dailyTaskStartObj"));
				// A second OnHunt gives the task up, and the button returns to Accept.
				game.Do("send DailyTaskPanel(Clone) OnHunt");
				game.Until(() => game.Label("DailyTaskPanel(Clone)/buttonLabelTrans") == "Accept");

				// Set on the running game, before the OnHunt that gets it. After that OnHunt the
				// button reads "Reward", and the next OnHunt pays out.
				game.Reply(2101, "{\"sc\":0,\"dailyTask\":1,\"dtv\":3,\"dailyTaskStatus\":1,\"lastAddExp\":0,\"availDailyTaskCount\":2}");
				game.Do("send DailyTaskPanel(Clone) OnHunt");
				game.Until(() => game.Label("DailyTaskPanel(Clone)/buttonLabelTrans") == "Reward");
				game.Do("send DailyTaskPanel(Clone) OnHunt");
				game.Until(() => game.Label("PlayerInfoController/coinText") == "20000");
				// Reputation rises from the default 200 to 250.
				Assert.Equal("250", game.Label("PlayerInfoController/reputeText"));
			}
		}

		[Fact]
		public void GiftsClaimAndHideButtons()
		{
			using (Game game = new Game()) {
				Ship(game);
				Assert.True(Active(game, "BaseUIPanelController/giftButtonObj"));
				Assert.True(Active(game, "BaseUIPanelController/giftEngButtonObj"));
				game.Do("send BaseUIPanelController OnGift");
				// The first gift lists two reward rows.
				game.Until(() => Rows(game, "GiftPanel(Clone)/uiGrid") == 2);
				Assert.Equal("Welcome aboard", game.Label("GiftPanel(Clone)/titleLabelTrans"));
				game.Do("send GiftPanel(Clone) OnEnter");
				game.Until(() => game.Find("GiftPanel(Clone)") == null);
				Assert.False(Active(game, "BaseUIPanelController/giftButtonObj"));
				// Diamonds rise from the default 100 to 120, and the claimed gift's button is
				// hidden.
				Assert.Equal("120", game.Label("PlayerInfoController/moneyText"));

				// Three frames give the stamina gift panel time to open before its label is read.
				game.Do("send BaseUIPanelController OnGiftEng", "frames 3");
				Assert.Equal("+ 20", game.Label("GiftEngPanel(Clone)/engValueTrans"));
				game.Do("send GiftEngPanel(Clone) OnEnter");
				game.Until(() => game.Find("GiftEngPanel(Clone)") == null);
				Assert.False(Active(game, "BaseUIPanelController/giftEngButtonObj"));
			}
		}

		[Fact]
		public void StaminaGiftRefusedWhenStaminaFull()
		{
			// Stamina is raised from 50 to 100, so this data has full stamina.
			using (Game game = new Game(data => Game.Edit(data, "1001.json", "\"pp\":50", "\"pp\":100"))) {
				Ship(game);
				game.Do("send BaseUIPanelController OnGiftEng", "frames 3", "send GiftEngPanel(Clone) OnEnter", "frames 3");
				Assert.Contains(LanguageManager.GetInstance().GetText("full_of_physical_power"), game.Show());
				// The refusal keeps both the panel and its HUD button.
				Assert.NotNull(game.Find("GiftEngPanel(Clone)"));
				Assert.True(Active(game, "BaseUIPanelController/giftEngButtonObj"));
			}
		}

		[Fact]
		public void OptionsSaveTogglesAndLogOut()
		{
			using (Game game = new Game()) {
				Ship(game);
				game.Do("send BaseUIPanelController OnOption", "frames 3");
				Assert.Equal("Account", game.Label("OptionPanel(Clone)/itemObjs0/Label"));
				Assert.True(Active(game, "OptionPanel(Clone)/musicButtonObj"));
				game.Do("send OptionPanel(Clone) OnMusic", "send OptionPanel(Clone) OnSound", "frames 1");
				Assert.False(Active(game, "OptionPanel(Clone)/musicButtonObj"));
				Assert.False(Active(game, "OptionPanel(Clone)/soundButtonObj"));
				// The toggles are already written to UserData under persistentDataPath while the
				// options panel is still open.
				string saved = File.ReadAllText(Path.Combine(Application.persistentDataPath, "UserData"));
				Assert.Contains("\"isMusicOn\":false", saved);
				Assert.Contains("\"isSoundOn\":false", saved);

				// OnItemA and then confirming the dialog logs out, back to the load scene with the
				// login panel.
				game.Do("send OptionPanel(Clone) OnItemA", "frames 3", "send UIConfirmPanel(Clone) OnConfirm");
				game.Until(() => Application.loadedLevelName == HTSceneManager.SCENE_LOAD_SCENE && game.Find("EnterGamePanelUI") != null);
			}
		}

		[Fact]
		public void HelpShowsFaqAndNotice()
		{
			using (Game game = new Game()) {
				Ship(game);
				game.Do("send BaseUIPanelController OnHelp");
				// Either tab of the help panel can be the one showing first, so the wait accepts
				// either.
				game.Until(() => game.Find("HelpTabPanel(Clone)/NoticePanel(Clone)") != null || Active(game, "HelpPanel(Clone)/uiFAQGrid/HelpItem(Clone)"));
				string help = game.Show("HelpTabPanel(Clone)");
				Assert.Contains("Cabins", help);
				Assert.Contains("Sailors", help);
				game.Do("send HelpTabPanel(Clone) OnTab HelpTabPanel(Clone)/noticeObj", "wait 1");
				// The notice tab shows the same text as the login screen's notice.
				Assert.Equal("Welcome aboard! This is the local test server.", game.Label("NoticePanel(Clone)/contentTrans"));
			}
		}

		[Fact]
		public void HudTipsAndMenu()
		{
			using (Game game = new Game()) {
				Ship(game);
				// The menu is collapsed (x scale 0) until OnExtend; the transform is captured once
				// and read again in the final wait.
				Transform menu = game.Find("BaseUIPanelController/xOrderGameObject").transform;
				Assert.Equal(0f, menu.localScale.x);
				// Each send passes the HUD object the tip is attached to.
				game.Do("send BaseUIPanelController OnPlayerDetail PlayerInfoController/playerImage",
					"send BaseUIPanelController OnCoinDetail PlayerInfoController/coinText",
					"send BaseUIPanelController OnMoneyDetail PlayerInfoController/moneyText",
					"send BaseUIPanelController OnReputeDetail PlayerInfoController/reputeText",
					"send BaseUIPanelController OnWorkerDetail PlayerInfoController/workerText",
					"send BaseUIPanelController OnShieldDetail PlayerInfoController/shieldTimeTrans",
					"frames 3");
				string screen = game.Show();
				Assert.Contains("Captain\nLevel 1, exp 0/200", screen);
				Assert.Contains("Coins: capacity 20000, you have 5000", screen);
				Assert.Contains("Diamonds: 100", screen);
				Assert.Contains("Reputation: 200", screen);
				Assert.Contains("Builders: 2, building: 0", screen);
				Assert.Contains("No shield", screen);
				game.Do("click LightTipPanel(Clone)", "wait 1");
				// Clicking the tip panel and waiting one second removes the player tip.
				Assert.DoesNotContain("Captain\nLevel 1", game.Show());

				game.Do("send BaseUIPanelController OnExtend");
				game.Until(() => menu.localScale.x == 1f);
			}
		}

		/// <summary>
		/// Three guide steps, all at level 1, with action 0, 1 and 2; the test expects the talk,
		/// touch and drag panels in that order. The first two steps share transactionId 1 and the
		/// last has 2.
		/// </summary>
		const string GUIDE = "{\"root\":["
			+ "{\"id\":1,\"level\":1,\"action\":0,\"desc\":\"guide_talk_welcome\",\"aPointX\":0,\"aPointY\":0,\"bPointX\":0,\"bPointY\":0,\"boxWidth\":0,\"boxHeight\":0,\"eventId\":0,\"direction\":0,\"transactionId\":1},"
			+ "{\"id\":2,\"level\":1,\"action\":1,\"desc\":\"\",\"aPointX\":0,\"aPointY\":0,\"bPointX\":0,\"bPointY\":0,\"boxWidth\":80,\"boxHeight\":80,\"eventId\":30000,\"direction\":1,\"transactionId\":1},"
			+ "{\"id\":3,\"level\":1,\"action\":2,\"desc\":\"\",\"aPointX\":-100,\"aPointY\":0,\"bPointX\":100,\"bPointY\":0,\"boxWidth\":0,\"boxHeight\":0,\"eventId\":0,\"direction\":0,\"transactionId\":2}]}";

		[Fact]
		public void GuideLeadsThroughStepsAndSkips()
		{
			// Overwrites the guide config before start, so only these three steps are loaded.
			using (Game game = new Game(data => File.WriteAllText(Path.Combine(data, "configs", "GameConfigGuide_en.json"), GUIDE))) {
				Ship(game);
				game.Until(() => game.Find("GuideTalkPanel(Clone)") != null);
				Assert.Equal("Welcome aboard, Captain! Let me show you around your ship.", game.Label("GuideTalkPanel(Clone)/talkLabelTrans"));
				game.Do("send GuideTalkPanel(Clone) OnClose");
				game.Until(() => game.Find("GuideTouchPanel(Clone)") != null);
				game.Do("send GuideTouchPanel(Clone) OnClickObject GuideTouchPanel(Clone)");
				game.Until(() => game.Find("GuideDragPanel(Clone)") != null);
				// Once the touch step is clicked, TaskPanel is open and the touch panel is closed.
				Assert.NotNull(game.Find("TaskPanel(Clone)"));
				Assert.Null(game.Find("GuideTouchPanel(Clone)"));
				game.Do("send GuideDragPanel(Clone) OnSkipGuide");
				// Skipping on the drag step closes it and TaskPanel, and GuideManager stops
				// working.
				game.Until(() => game.Find("TaskPanel(Clone)") == null);
				Assert.Null(game.Find("GuideDragPanel(Clone)"));
				Assert.False(GuideManager.GetInstance().IsWorking());
			}
		}
	}
}
