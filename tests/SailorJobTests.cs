/*
 * Covers the sailor jobs on the ship: the bar, the prison, the crew list, training, books and
 * skill re-rolls. Most facts start from Game.ShipWithBag, given optional bag items as JSON and an
 * optional data callback, with Game.Cabin choosing which cabin OpenCabin opens. The others open a
 * sailor page through Open. Each step sends UI commands through Game.Do, waits with Sees for a
 * label to appear, then checks labels or the crew held in PlayerInfo. Separate using blocks inside
 * a fact start from fresh games.
 */
using System;
using UnityEngine;
using Xunit;

namespace GameTests
{
	/// <summary>
	/// Bar, prison, crew list, training, books, skill re-roll, tokens, collection, captain skills.
	/// </summary>
	public partial class SailorJobTests
	{
		/// <summary>
		/// Ends in a comma because it is spliced right after "sailors":[ in the 902 reply, making
		/// it the first sailor ahead of the existing ones. Its attack of 40 and trainCount of 0
		/// feed the training checks: 40 +5 shown, then 45 saved and a count of 1/4.
		/// </summary>
		const string GRACE = "{\"id\":3,\"name\":\"Grace\",\"icon\":21,\"star\":4,\"exp\":0,\"dreamWork\":1,\"backRepute\":40,\"costCoin\":400,\"workCabinId\":0,\"skillId\":0,\"trainCount\":0,\"prop\":{\"attack\":40,\"armor\":20,\"hp\":400,\"motion\":4}},";

		/// <summary>
		/// The one-second wait after the navigator command gives the page's panel time to appear
		/// before the caller sends commands to it.
		/// </summary>
		static void Open(Game game, int page)
		{
			NavigatorManager.GetInstance().RunCommand(page);
			game.Do("wait 1");
		}

		[Fact]
		public void BarListsRefreshesAndRecruits()
		{
			using (Game game = Game.ShipWithBag(more: Game.Cabin(Game.BAR))) {
				game.OpenCabin();
				game.Sees("BarPanel(Clone)/SailorPanel0", "[label: Mira]");
				// Only the minutes are pinned, at 59; the seconds depend on how long the steps
				// took.
				Assert.Matches(@"refreshButtonLabel \[label: 00:59:\d\d\]", game.Show("BarPanel(Clone)"));
				// The paid refresh needs the money confirm. The money label then drops from the
				// 100 shown on the ship screen to 90, so this refresh cost 10.
				game.Do("send BarPanel(Clone) OnRefreshBtn", "send UIMoneyConfirmPanel(Clone) OnConfirm");
				game.Sees("BarPanel(Clone)/SailorPanel0", "[label: Jonas]");
				Assert.Contains("[label: 90]", game.Show("moneyText"));
				game.Do("send BarPanel(Clone) OnAdvancedRefresh", "send UIConfirmPanel(Clone) OnConfirm");
				game.Sees("BarAdvancedResultPanel(Clone)/tokenObjs0", "Grace token");
				Assert.Contains("[label: x2]", game.Show("BarAdvancedResultPanel(Clone)/tokenObjs0"));
				// Recruiting the first bar sailor raises the crew from 2 to 3. Coins fall from the
				// 5000 set in the 1001 reply to 4700 across the advanced refresh and this recruit.
				game.Do("send BarAdvancedResultPanel(Clone) OnClose", "send BarPanel(Clone)/SailorPanel0 OnButtonDown");
				game.Until(() => PlayerInfo.GetInstance().GetCurShip().GetSailorList().Count == 3);
				Assert.DoesNotContain("Jonas", game.Show("BarPanel(Clone)/SailorPanel0"));
				game.Sees("coinText", "[label: 4700]");
			}
		}

		[Fact]
		public void BarRecruitNeedsRoomAndCoins()
		{
			// With roomy set to false, the living cabin has no free berth, so recruiting stops at
			// the tip.
			using (Game game = Game.ShipWithBag(roomy: false, more: Game.Cabin(Game.BAR))) {
				game.OpenCabin();
				game.Sees("BarPanel(Clone)/SailorPanel0", "Mira");
				game.Do("send BarPanel(Clone)/SailorPanel0 OnButtonDown");
				Assert.Contains("No room in the living cabin.", game.Tip());
			}
			// Drops the starting coins from 5000 to 250. The recruit is refused, and the crew
			// stays at the 2 sailors it started with.
			using (Game game = Game.ShipWithBag(more: Game.Cabin(Game.BAR, data => Game.Edit(data, "1001.json", "\"coin\":5000", "\"coin\":250")))) {
				game.OpenCabin();
				game.Sees("BarPanel(Clone)/SailorPanel0", "Mira");
				game.Do("send BarPanel(Clone)/SailorPanel0 OnButtonDown");
				Assert.Contains("Not enough coins.", game.Tip());
				Assert.Equal(2, PlayerInfo.GetInstance().GetCurShip().GetSailorList().Count);
			}
		}

		[Fact]
		public void PrisonRecruitsFreesOneAndFreesAll()
		{
			using (Game game = Game.ShipWithBag(more: Game.Cabin(Game.PRISON))) {
				game.OpenCabin();
				game.Sees("PrisonPanel(Clone)/capacityTxt", "2/5");
				game.Do("send PrisonListItem(Clone) OnButtonDown");
				// Recruiting from prison costs 600 coins: 5000 - 600 = 4400, as checked after the
				// prisoner count drops from 2/5 to 1/5.
				game.Sees("PrisonSailorDetailPanel(Clone)", "Recruit for 600 coins");
				Assert.Contains("[label: Rook]", game.Show("PrisonSailorDetailPanel(Clone)"));
				game.Do("send PrisonSailorDetailPanel(Clone) OnRecruit");
				game.Sees("PrisonPanel(Clone)/capacityTxt", "1/5");
				Assert.Contains("[label: 4400]", game.Show("coinText"));
				game.Do("send PrisonListItem(Clone) OnButtonDown");
				game.Sees("PrisonSailorDetailPanel(Clone)", "[label: Silas]");
				// Freeing a prisoner instead of recruiting them changes the repute label. Freeing
				// both at once in the next block gives 240 instead of 210.
				game.Do("send PrisonSailorDetailPanel(Clone) OnFree");
				game.Sees("PrisonPanel(Clone)/capacityTxt", "0/5");
				Assert.Contains("[label: 210]", game.Show("reputeText"));
			}
			using (Game game = Game.ShipWithBag(more: Game.Cabin(Game.PRISON))) {
				game.OpenCabin();
				game.Sees("PrisonPanel(Clone)/capacityTxt", "2/5");
				game.Do("send PrisonPanel(Clone) OnFreeAll");
				game.Sees("UIConfirmPanel(Clone)", "Free all prisoners?");
				game.Do("send UIConfirmPanel(Clone) OnConfirm");
				game.Sees("PrisonPanel(Clone)/capacityTxt", "0/5");
				Assert.Contains("[label: 240]", game.Show("reputeText"));
			}
		}

		[Fact]
		public void CrewListFiresThenExpels()
		{
			using (Game game = Game.ShipWithBag()) {
				Open(game, NavigatorManager.PAGE_SAILOR);
				game.Sees("SailorListItem(Clone)", "[label: Dismiss]");
				// The first page lists every sailor, then the free berth.
				Assert.Contains("[label: Nora]", game.Show("SailorListItem(Clone)#2"));
				Assert.NotNull(game.Find("SailorListItem(Clone)#3"));
				// The first press takes the sailor off work and turns the button from Dismiss to
				// Expel with an Idle status. The second press asks for confirmation to expel.
				game.Do("send SailorListItem(Clone) OnSelectSailor");
				game.Sees("SailorListItem(Clone)", "[label: Expel]");
				Assert.Contains("currentWorkTrans [label: Idle]", game.Show("SailorListItem(Clone)"));
				game.Do("send SailorListItem(Clone) OnSelectSailor");
				game.Sees("UIConfirmPanel(Clone)", "Expel this sailor?");
				game.Do("send UIConfirmPanel(Clone) OnConfirm");
				// The label has no space before the count. One sailor is left of the two the crew
				// started with.
				game.Sees("capacityTxt", "Crew capacity1/5");
				Assert.Contains("[label: Nora]", game.Show("SailorListItem(Clone)"));
			}
		}

		[Fact]
		public void TrainShowsGainAndSavesIt()
		{
			// Six of item 200 (data 501) are enough to train. The next fact gives four of the same
			// item and gets the not-enough-tokens tip.
			using (Game game = Game.ShipWithBag("{\"type\":200,\"num\":6,\"data\":\"501\"}", more: data => Game.Edit(data, "902.json", "\"sailors\":[", "\"sailors\":[" + GRACE))) {
				Open(game, NavigatorManager.PAGE_SAILOR);
				game.Do("send SailorTabPanel(Clone) OnTab SailorTabPanel(Clone)/trainObj");
				game.Sees("SailorTrainPanel(Clone)/uiGrid", "Grace");
				// The first OnTrain only previews the gain, in a colour tag, and relabels the
				// button Save. The second OnTrain saves it.
				game.Do("send SailorTrainListItem(Clone) OnButtonDown", "send SailorTrainPanel(Clone) OnTrain");
				game.Sees("SailorTrainPanel(Clone)/attackTrans", "40 [8cc763]+5[-]");
				Assert.Contains("[label: Save]", game.Show("SailorTrainPanel(Clone)/trainLabelTrans"));
				game.Do("send SailorTrainPanel(Clone) OnTrain");
				game.Sees("SailorTrainPanel(Clone)/trainCountTrans", "1/4");
				Assert.Contains("[label: 45]", game.Show("SailorTrainPanel(Clone)/attackTrans"));
			}
		}

		[Fact]
		public void TrainNeedsFourStarsAndTokens()
		{
			using (Game game = Game.ShipWithBag("{\"type\":200,\"num\":4,\"data\":\"501\"}", more: data => Game.Edit(data, "902.json", "\"sailors\":[", "\"sailors\":[" + GRACE))) {
				Open(game, NavigatorManager.PAGE_SAILOR);
				game.Do("send SailorTabPanel(Clone) OnTab SailorTabPanel(Clone)/trainObj");
				game.Sees("SailorTrainPanel(Clone)/uiGrid", "Finn");
				// Gathers every train list item in the scene, so items can be picked by star
				// rating instead of by path.
				SailorTrainListItemController[] items = Array.ConvertAll(UnityEngine.Object.FindObjectsOfType(typeof(SailorTrainListItemController)), o => (SailorTrainListItemController)o);
				// Calls the handler directly with a null argument rather than through a Do
				// command.
				Array.Find(items, i => i.GetSailor().GetStar() == 2).OnButtonDown(null);
				Assert.Contains("Only sailors of 4 stars or more can be trained.", game.Tip());
				Array.Find(items, i => i.GetSailor().GetStar() == 4).OnButtonDown(null);
				game.Runner.Frames(60);
				game.Do("send SailorTrainPanel(Clone) OnTrain");
				game.Sees("WeakTipPanel(Clone)", "Not enough tokens to train.");
				// After the refusal, the button keeps its Train label, so no gain preview was
				// produced.
				Assert.Contains("[label: Train]", game.Show("SailorTrainPanel(Clone)/trainLabelTrans"));
			}
		}

		[Fact]
		public void BooksLevelUpASailor()
		{
			// Two of item 100 and one of item 101. The panel counts the item-100 stack as small
			// books.
			using (Game game = Game.ShipWithBag("{\"type\":100,\"num\":2},{\"type\":101,\"num\":1}")) {
				Open(game, NavigatorManager.PAGE_SAILOR);
				game.Do("send SailorTabPanel(Clone) OnTab SailorTabPanel(Clone)/upgradeObj");
				game.Sees("SailorUpgradePanel(Clone)/uiGrid", "Finn");
				Assert.Contains("Small books: 2", game.Show("SailorUpgradePanel(Clone)/smallBookTrans"));
				game.Do("send SailorTabPanel(Clone) OnUpgradeTabSelectFirst");
				game.Sees("SailorUpgradePanel(Clone)/expTrans", "0/320");
				game.Do("send SailorTabPanel(Clone) OnUpgradeTabUpgradeA");
				// One small book adds 100 experience, taking 0/320 to 100/320 and leaving one
				// book. The level stays at 1.
				game.Sees("SailorUpgradePanel(Clone)/expTrans", "100/320");
				Assert.Contains("Small books: 1", game.Show("SailorUpgradePanel(Clone)/smallBookTrans"));
				Assert.Contains("[label: 1]", game.Show("SailorUpgradePanel(Clone)/levelTrans"));
			}
		}
			[Fact]
		public void SkillRerollShowsNewSkillAndKeepsIt()
		{
			using (Game game = Game.ShipWithBag()) {
				Open(game, NavigatorManager.PAGE_SAILOR);
				game.Do("send SailorTabPanel(Clone) OnTab SailorTabPanel(Clone)/skillObj");
				game.Sees("SailorSkillResetPanel(Clone)/uiGrid", "Finn");
				game.Do("send SailorTabPanel(Clone) OnSkillTabSelectFirst");
				game.Sees("SailorSkillResetPanel(Clone)/currentSkillNameTrans", "No skill");
				// The first re-roll is free. After it, the free label is gone, and saving copies
				// the re-rolled skill into the current one.
				Assert.Contains("[label: Free]", game.Show("SailorSkillResetPanel(Clone)/resetButtonNotifyTrans"));
				game.Do("send SailorTabPanel(Clone) OnSkillTabSkillReset");
				game.Sees("SailorSkillResetPanel(Clone)/resetSkillNameTrans", "Boarding party");
				Assert.DoesNotContain("Free", game.Show("SailorSkillResetPanel(Clone)/resetButtonNotifyTrans"));
				game.Do("send SailorTabPanel(Clone) OnSkillTabSkillSave");
				game.Sees("SailorSkillResetPanel(Clone)/currentSkillNameTrans", "Boarding party");
			}
		}
	}
}
