/*
 * Drives the economy screens end to end. Each test builds a Game with ShipWith, whose old/new text
 * pairs edit the server's 1001.json profile before launch. It then logs in, opens a panel by
 * sending messages, and reads rendered labels through Show and Sees to check balances, prices and
 * refusal tips. Tip and Row wrap the two steps most tests repeat, and Game.Reply or Game.Edit
 * change the server's answers partway through. A pair whose old text is absent from the sample
 * file changes nothing, so the expected numbers below assume the unedited sample values they start
 * from.
 */
using UnityEngine;
using Xunit;

namespace GameTests
{
	/// <summary>
	/// Store, shop, VIP, nobility, profile, avatar, diamonds to coins, stamina, knapsack.
	/// </summary>
	public class EconomyJobTests
	{
		/// <summary>
		/// Waits for the weak tip, keeps its text, then removes it. Unity's Destroy takes effect
		/// only at the end of the frame, so the one frame run afterwards is what lets a later Tip
		/// call wait for a new tip instead of finding this one again.
		/// </summary>
		static string Tip(Game game)
		{
			string tip = game.Tip();
			UnityEngine.Object.Destroy(game.Find("WeakTipPanel(Clone)"));
			game.Do("frames 1");
			return tip;
		}

		/// <summary>
		/// What a row's button does: its message to the row at that index of a list.
		/// </summary>
		static void Row(Game game, string list, int index, string method)
		{
			// GetChild counts in hierarchy order, hidden rows included. The row is both the
			// receiver and the argument, as its button would send itself, and the one-second wait
			// gives the resulting request time to come back.
			GameObject row = game.Find(list).transform.GetChild(index).gameObject;
			row.SendMessage(method, row);
			game.Do("wait 1");
		}

		[Fact]
		public void StoreListsGoodsAndBuysForCoins()
		{
			using (Game game = Game.ShipWith()) {
				game.OpenCabin();
				game.Sees("StorePanel(Clone)/uiTradeTable", "[label: Mary]");
				game.Do("wait 2");
				// After two seconds only the minute is fixed; the seconds depend on frame timing,
				// so any two digits are accepted.
				Assert.Matches(@"timeLabelTrans \[label: New goods in 00:59:\d\d\]", game.Show("StorePanel(Clone)"));
				Assert.Contains("Small Experience Book [34e23c]x5[-]", game.Show("uiStoreTable"));
				// The first row is priced in coins, so the sample's 5000 (still shown in the
				// refusal test) drops to 3000. The store's total, the row's Bought mark, the trade
				// table's player name and the top bar must all agree.
				Row(game, "uiStoreTable", 0, "OnBuy");
				game.Sees("StorePanel(Clone)/totalCoinLabelTrans", "[label: 3000]");
				Assert.Contains("[label: Bought]", game.Show("uiStoreTable"));
				Assert.Contains("[label: Captain]", game.Show("uiTradeTable"));
				Assert.Contains("[label: 3000]", game.Show("coinText"));
			}
		}

		[Fact]
		public void StoreRefusesTooFewDiamondsAndChangedGoods()
		{
			using (Game game = Game.ShipWith()) {
				game.OpenCabin();
				game.Sees("uiStoreTable", "Bar Normal Refresh Card");
				// Row 2 is priced in diamonds and the unedited profile lacks enough of them, so
				// the tip comes before anything changes.
				Row(game, "uiStoreTable", 2, "OnBuy");
				Assert.Contains("Not enough diamonds.", Tip(game));
				// The reply file makes the server answer every later code 2001 request with this
				// status. The store must then report changed goods, mark nothing bought and keep
				// coins at 5000.
				game.Reply(2001, "{\"sc\":1048}");
				Row(game, "uiStoreTable", 0, "OnBuy");
				Assert.Contains("The goods changed. Please try again.", Tip(game));
				Assert.DoesNotContain("Bought", game.Show("uiStoreTable"));
				Assert.Contains("[label: 5000]", game.Show("coinText"));
			}
		}

		[Fact]
		public void ShopListsGoodsAndPaymentAddsNoDiamonds()
		{
			using (Game game = Game.ShipWith()) {
				game.Do("send BaseUIPanelController OnShop");
				game.Sees("ShopPanel(Clone)/uiTable", "[label: 300 [34e23c]x2[-]]");
				Assert.Contains("[label: VIP 1]", game.Show("ShopPanel(Clone)/uiTable"));
				Row(game, "ShopPanel(Clone)/uiTable", 0, "OnButtonDown");
				game.Do("wait 2");
				// The order came back and went to the platform's pay, which answered unpaid.
				Row(game, "ShopPanel(Clone)/uiTable", 0, "OnButtonDown");
				Assert.Contains("You cannot buy more of this.", Tip(game));
				// Diamonds stay at the sample's 100 in both the top bar and the shop's own total,
				// so no payment result added any.
				Assert.Contains("[label: 100]", game.Show("moneyText"));
				Assert.Contains("[label: 100]", game.Show("ShopPanel(Clone)/totalMoneyLabelTrans"));
			}
		}

		[Fact]
		public void VipShowsLevelAndClaimsReward()
		{
			// Starting at VIP 1 with 20 points gives the 20/100 progress. The empty reward list
			// leaves level 1's reward unclaimed, which is why the reward label reads VIP 1.
			using (Game game = Game.ShipWith("\"vipLevel\":0,\"vipScore\":0,\"vipReward\":[]", "\"vipLevel\":1,\"vipScore\":20,\"vipReward\":[]")) {
				game.Do("send BaseUIPanelController OnUserInfo BaseUIPanelController", "send UserInfoPanel(Clone) OnVIP");
				game.Sees("VIPPanel(Clone)/slotObjs1", "icon_small_book");
				string panel = game.Show("VIPPanel(Clone)");
				Assert.Contains("vipLabelTrans [label: LV.1]", panel);
				Assert.Contains("vipProgressLabelTrans [label: 20/100]", panel);
				Assert.Contains("Buy stamina 3 times a day]", panel);
				Assert.Contains("rewardVIPLabel [label: VIP 1]", panel);
				// The profile on disk is changed before the claim, so the server's next answer
				// carries reward 1 as taken and 15000 coins. The panel must then move its reward
				// row on to VIP 2, drop the claim button and show the new coin total.
				Game.Edit(game.Data, "1001.json", "\"vipReward\":[]", "\"vipReward\":[1]");
				Game.Edit(game.Data, "1001.json", "\"coin\":5000", "\"coin\":15000");
				game.Do("send VIPPanel(Clone) OnReward VIPPanel(Clone)");
				game.Sees("VIPPanel(Clone)/rewardVIPLabel", "[label: VIP 2]");
				Assert.Null(game.Find("VIPPanel(Clone)/rewardButtonObj"));
				Assert.Contains("icon_repute", game.Show("VIPPanel(Clone)/slotObjs0"));
				Assert.DoesNotContain("StoryRewardItem", game.Show("VIPPanel(Clone)/slotObjs1"));
				Assert.Contains("[label: 15000]", game.Show("coinText"));
			}
		}

		[Fact]
		public void VipRewardWaitsWhileCoinsAreFull()
		{
			// With 20000 coins the game reports the coin store full, so a reward whose first slot
			// holds coins is refused. A second later the label still reads VIP 1 and the button is
			// kept, so nothing was claimed.
			using (Game game = Game.ShipWith("\"vipLevel\":0,\"vipScore\":0", "\"vipLevel\":1,\"vipScore\":20", "\"coin\":5000", "\"coin\":20000")) {
				game.Do("send BaseUIPanelController OnUserInfo BaseUIPanelController", "send UserInfoPanel(Clone) OnVIP");
				game.Sees("VIPPanel(Clone)/slotObjs0", "icon_coin");
				game.Do("send VIPPanel(Clone) OnReward VIPPanel(Clone)");
				Assert.Contains("Your coin store is full.", Tip(game));
				game.Do("wait 1");
				Assert.Contains("rewardVIPLabel [label: VIP 1]", game.Show("VIPPanel(Clone)"));
				Assert.NotNull(game.Find("VIPPanel(Clone)/rewardButtonObj"));
			}
		}

		[Fact]
		public void NobilityRisesWithReputation()
		{
			// With 1500 reputation, becoming Baron leaves 500, so the rank costs 1000 here; it
			// also sets the daily coin to 500.
			using (Game game = Game.ShipWith("\"repute\":200", "\"repute\":1500")) {
				game.Do("send BaseUIPanelController OnUserInfo BaseUIPanelController", "send UserInfoPanel(Clone) OnNobility");
				game.Sees("NobilityPanel(Clone)/uiGrid", "[label: Duke]");
				Assert.Contains("currentReputeTrans [label: 1500]", game.Show("NobilityPanel(Clone)"));
				Row(game, "NobilityPanel(Clone)/uiGrid", 1, "OnUpgrade");
				Assert.Contains("You are now Baron!", Tip(game));
				string panel = game.Show("NobilityPanel(Clone)");
				Assert.Contains("currentNobilityNameTrans [label: Baron]", panel);
				Assert.Contains("currentDailyCoinTrans [label: 500]", panel);
				Assert.Contains("currentReputeTrans [label: 500]", panel);
				// Splitting on the item name leaves the text before the first row at index 0.
				// Index 3 is therefore row 2, the rank after Baron, which now carries the upgrade
				// button.
				Assert.Contains("upgradeButtonObj", game.Show("NobilityPanel(Clone)/uiGrid").Split("NobilityListItem")[3]);
			}
		}

		[Fact]
		public void NobilityNeedsReputation()
		{
			using (Game game = Game.ShipWith()) {
				game.Do("send BaseUIPanelController OnUserInfo BaseUIPanelController", "send UserInfoPanel(Clone) OnNobility");
				game.Sees("NobilityPanel(Clone)/uiGrid", "[label: Baron]");
				Row(game, "NobilityPanel(Clone)/uiGrid", 1, "OnUpgrade");
				Assert.Contains("Not enough reputation.", Tip(game));
				// An empty name label means the player still has no rank after the refusal.
				Assert.Contains("currentNobilityNameTrans [label: ]", game.Show("NobilityPanel(Clone)"));
			}
		}

		[Fact]
		public void ProfileShowsLevelNameAndShipStats()
		{
			// Both skills are owned and selected, so the profile's skill slots are filled and
			// skill_2 has a tip to show.
			using (Game game = Game.ShipWith("\"skills\":[]", "\"skills\":[1,2]", "\"selectedSkills\":[]", "\"selectedSkills\":[1,2]")) {
				game.Do("send BaseUIPanelController OnUserInfo BaseUIPanelController");
				game.Sees("UserInfoPanel(Clone)", "tenacityTrans [label:");
				// The second skill slot shows its skill's tip.
				game.Do("send UserInfoPanel(Clone) OnShowSkill UserInfoPanel(Clone)/skill_2");
				game.Sees("SkillTipDetailPanel(Clone)", "Boarding party");
				string panel = game.Show("UserInfoPanel(Clone)");
				Assert.Contains("levelTrans [label: 1]", panel);
				Assert.Contains("nameTrans [label: Captain]", panel);
				Assert.Contains("iconTrans [sprite: player_icon_1]", panel);
				// The pattern accepts only a positive whole number with no leading zero, so a stat
				// left at 0 fails.
				Assert.Matches(@"hpTrans \[label: [1-9]\d*\]", panel);
				Assert.Matches(@"attackTrans \[label: [1-9]\d*\]", panel);
			}
		}

		[Fact]
		public void AvatarIsBoughtThenUsed()
		{
			using (Game game = Game.ShipWith()) {
				game.Do("send BaseUIPanelController OnUserInfo BaseUIPanelController", "send UserInfoPanel(Clone) OnIconSelect");
				game.Sees("IconSelectPanel(Clone)/dragPanel", "player_icon_8");
				// The rows are named "order id": a path with a space, quoted.
				game.Do("send \"dragPanel/8 8\" OnSelectIcon \"dragPanel/8 8\"");
				// Buying takes diamonds from the sample's 100 to 50, the price named in the
				// prompt.
				game.Sees("preBuyPanel_(Clone)", "Spend 50 Diamonds on Portrait?");
				game.Do("send preBuyPanel_(Clone) OnBuy", "wait 2");
				game.Sees("moneyText", "[label: 50]");
				// The text between row "8 8" and row "9 9" belongs to row 8 alone. No lockObj_ in
				// it means the bought icon is now unlocked.
				Assert.DoesNotContain("lockObj_", game.Show("IconSelectPanel(Clone)/dragPanel").Split("8 8")[1].Split("9 9")[0]);
				// The confirmed choice must make the player image show icon 8.
				Row(game, "IconSelectPanel(Clone)/dragPanel", 2, "OnSelectIcon");
				game.Do("send UIConfirmPanel(Clone) OnConfirm");
				game.Sees("playerImage", "player_icon_8");
			}
		}

		[Fact]
		public void AvatarNeedsDiamondsAndVip()
		{
			using (Game game = Game.ShipWith()) {
				game.Do("send BaseUIPanelController OnUserInfo BaseUIPanelController", "send UserInfoPanel(Clone) OnIconSelect");
				game.Sees("IconSelectPanel(Clone)/dragPanel", "[label: Needs VIP 2.]");
				// Row 3 opens a buy prompt that the sample's 100 diamonds cannot pay. The prompt
				// is closed before the next row is tried.
				Row(game, "IconSelectPanel(Clone)/dragPanel", 3, "OnSelectIcon");
				game.Do("send preBuyPanel_(Clone) OnBuy");
				Assert.Contains("Not enough diamonds.", Tip(game));
				game.Do("send preBuyPanel_(Clone) OnClose");
				// Row 4 needs VIP 2, so it opens a detail panel stating the requirement instead of
				// a buy prompt, and no diamonds are spent.
				Row(game, "IconSelectPanel(Clone)/dragPanel", 4, "OnSelectIcon");
				Assert.Contains("[label: Needs VIP 2]", game.Show("preDetailPanel_(Clone)"));
				Assert.Contains("[label: 100]", game.Show("moneyText"));
			}
		}

		[Fact]
		public void DiamondsBuyCoins()
		{
			using (Game game = Game.ShipWith()) {
				game.Do("send BaseUIPanelController OnMoneyToCoin");
				// One exchange costs 10 diamonds for 1000 coins. Diamonds go from 100 to 90, coins
				// from 5000 to 6000, and the next exchange is priced at 20.
				game.Sees("MoneyToCoinPanel(Clone)/consumeValueTrans", "[label: 10]");
				Assert.Contains("gainValueTrans [label: 1000]", game.Show("MoneyToCoinPanel(Clone)"));
				game.Do("send MoneyToCoinPanel(Clone) OnEnter");
				game.Sees("MoneyToCoinPanel(Clone)/coinLabelTrans", "[label: 6000]");
				string panel = game.Show("MoneyToCoinPanel(Clone)");
				Assert.Contains("totalMoneyLabelTrans [label: 90]", panel);
				Assert.Contains("consumeValueTrans [label: 20]", panel);
				Assert.Contains("[label: 90]", game.Show("moneyText"));
			}
		}

		[Fact]
		public void DiamondsToCoinsNeedsRoomAndDiamonds()
		{
			// Coins start full at 20000 and diamonds at 5, so the full coin store is reported
			// first.
			using (Game game = Game.ShipWith("\"coin\":5000", "\"coin\":20000", "\"money\":100", "\"money\":5")) {
				game.Do("send BaseUIPanelController OnMoneyToCoin", "send MoneyToCoinPanel(Clone) OnEnter");
				Assert.Contains("Your coin store is full.", Tip(game));
				// Lowering coins on the client makes room, so the same request now fails on
				// diamonds and the 5 diamonds stay.
				PlayerInfo.GetInstance().SetCoin(100);
				game.Do("send MoneyToCoinPanel(Clone) OnEnter");
				Assert.Contains("Not enough diamonds.", Tip(game));
				Assert.Contains("[label: 5]", game.Show("moneyText"));
			}
		}

		[Fact]
		public void StaminaIsClaimedThenBought()
		{
			// The first dialog only offers stamina from tasks, and claiming it takes stamina from
			// 50 to 80. The second dialog buys stamina for 10 diamonds, filling 80 to 100 and
			// leaving 90 diamonds.
			using (Game game = Game.ShipWith("\"buyPpTimes\":0", "\"buyPpTimes\":2")) {
				NetUtility.ShowBuyPhysicalPowerDialog();
				game.Sees("UIConfirmPanel(Clone)", "Stamina is 50. Claim stamina from your tasks.");
				game.Do("send UIConfirmPanel(Clone) OnConfirm");
				game.Sees("powerText", "[label: 80/100]");
				game.Do("wait 1");
				NetUtility.ShowBuyPhysicalPowerDialog();
				game.Sees("UIConfirmPanel(Clone)", "Buy stamina for 10 diamonds? (2 buys left today, stamina 80)");
				game.Do("send UIConfirmPanel(Clone) OnConfirm");
				game.Sees("powerText", "[label: 100/100]");
				Assert.Contains("[label: 90]", game.Show("moneyText"));
			}
		}

		[Fact]
		public void StaminaCannotBeBoughtPastTheDailyLimit()
		{
			// With this task type listed as finished, the dialog refuses at once with a tip and
			// opens no confirm panel.
			using (Game game = Game.ShipWith("\"finishDailyTaskTypes\":[]", "\"finishDailyTaskTypes\":[100003]")) {
				NetUtility.ShowBuyPhysicalPowerDialog();
				Assert.Contains("No more stamina can be bought today.", Tip(game));
				Assert.Null(game.Find("UIConfirmPanel(Clone)"));
			}
		}

		[Fact]
		public void KnapsackShowsTheBagItemsOfItsGroup()
		{
			// The bag holds two kinds of items and the first business cabin is the bar. The bar's
			// knapsack lists only its own group, so the x2 count appears before the Skill Reset
			// Card name and the stone is left out.
			using (Game game = Game.ShipWithBag("{\"type\":1001,\"num\":2,\"data\":\"\"},{\"type\":401,\"num\":3,\"data\":\"\"}", more: Game.Cabin(Game.BAR))) {
				game.OpenCabin();
				game.Do("send BarPanel(Clone) OnKnapsack");
				game.Sees("KnapsackDetailPanel(Clone)/uiTable", "[label: Skill Reset Card]");
				string list = game.Show("KnapsackDetailPanel(Clone)/uiTable");
				Assert.Contains("[label: x2]", list.Split("Skill Reset Card")[0]);
				Assert.DoesNotContain("Armament Reinforce Stone", list);
			}
		}
	}
}
