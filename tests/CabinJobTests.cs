/*
 * Checks cabin building, upgrading, living-cabin expansion, speed-ups, coin collection, rebuilding
 * and staffing on the ship screen. Start logs in with an optional edit of the copied data.
 * Finished sets a 2303 reply through that data folder before login, and EndsIn sets a reply on the
 * running game whose buildEndTime is the current game time plus a delay. That is why a 40-second
 * job shows 00:00:3x and a 60-second job 00:00:5x. Tests tap cabin objects and panels, wait with
 * Sees or Until, and check cabin behaviour types, labels and coin and diamond totals.
 */
using System;
using Xunit;

namespace GameTests
{
	/// <summary>
	/// Build, upgrade, expand, speed up, collect, rebuild and staff cabins on the ship screen.
	/// </summary>
	public class CabinJobTests
	{
		/// <summary>Exp 200: the player is at level 2, so a level 1 cabin may be upgraded once.</summary>
		const string LEVEL_2 = "\"exp\":200,";

		/// <summary>The finish reply (2303) of the cabin at this index, built up to this level.</summary>
		static void Finished(string data, int index, int nameId, int level)
		{
			// State 3 with a buildEndTime of 0 describes a cabin whose work is already done.
			Game.Reply(data, 2303, "{\"sc\":0,\"index\":" + index + ",\"state\":3,\"buildEndTime\":0,\"cabinNameId\":"
				+ nameId + ",\"level\":" + level + ",\"crystals\":\"\",\"profitsStatTime\":0}");
		}

		/// <summary>The reply of a build or upgrade request, ending the given seconds from now.</summary>
		static void EndsIn(Game game, int code, int seconds, string fields)
		{
			// At game time 1000 with 40 seconds, the end time is 1040. The fields are appended
			// after a comma, so they must be a non-empty list of JSON members.
			game.Reply(code, "{\"sc\":0,\"buildEndTime\":"
				+ (GameManager.GetInstance().GetCurrentTime() + seconds) + "," + fields + "}");
		}

		static Game Start(Action<string> edit = null)
		{
			// A null edit logs in with the data unchanged.
			return new Game(edit).Ship();
		}

		[Fact]
		public void BuildsTheNextClosedCabin()
		{
			using (Game game = Start()) {
				Assert.IsType<ClosedCabinBehavior>(CabinManager.GetInstance().GetCabin(101));
				// The reply is set before the tap because the tap sends the build request.
				EndsIn(game, 2301, 40, "\"cabinNameId\":2002,\"costCoin\":500");
				game.Do("send Business1 Select");
				game.Sees("Business1", "Tip(Clone) [label: 00:00:3", 70f);
				// The build cost 500 coins (5000 - 500), and one of the two builders is busy.
				Assert.Contains("[label: 4500]", game.Show("coinText"));
				Assert.Contains("[label: 1/2]", game.Show("workerText"));
				game.Until(() => CabinManager.GetInstance().GetCabin(101) is BusinessCabinBehavior, 60f);
				// Two frames let the cabin labels redraw after the behaviour type changes.
				game.Do("frames 2");
				Assert.DoesNotContain("Tip(Clone)", game.Show("Business1"));
				Assert.Contains("nameLabel [label: Bar]", game.Show("Business1"));
				Assert.Contains("[label: 2/2]", game.Show("workerText"));

				EndsIn(game, 2301, 40, "\"cabinNameId\":3001,\"costCoin\":500");
				game.Do("send Military1 Select");
				// A second build goes through the build list panel to pick the cabin type.
				game.Sees("CabinBuildListPanel(Clone)/uiGrid", "nameTrans [label: Gun deck]", 70f);
				game.Do("send CabinBuildListItem(Clone) OnButtonDown");
				game.Sees("Military1", "nameLabel [label: Gun deck]", 70f);
				// While it is still building, cabin 201 holds the empty behaviour.
				Assert.IsType<EmptyCabinBehavior>(CabinManager.GetInstance().GetCabin(201));
				// 4500 less another 500 leaves 4000.
				Assert.Contains("[label: 4000]", game.Show("coinText"));
			}
		}

		[Fact]
		public void BuildNeedsAFreeBuilderAndCoins()
		{
			using (Game game = Start(data => {
				// 600 coins and a single builder cover exactly one 500-coin build.
				Game.Edit(data, "1001.json", "\"coin\":5000,", "\"coin\":600,");
				Game.Edit(data, "1001.json", "\"builderNum\":2,", "\"builderNum\":1,");
			})) {
				EndsIn(game, 2301, 40, "\"cabinNameId\":2002,\"costCoin\":500");
				game.Do("send Business1 Select");
				game.Sees("coinText", "[label: 100]", 70f);
				game.Do("send Military1 Select");
				// The only builder is still busy, so no build list opens.
				Assert.Contains("All builders are busy.", game.Tip());
				Assert.Null(game.Find("CabinBuildListPanel(Clone)"));
				game.Until(() => CabinManager.GetInstance().GetCabin(101) is BusinessCabinBehavior, 60f);
				game.Do("send Military1 Select", "send CabinBuildListItem(Clone) OnButtonDown");
				// The builder is free now, but 100 coins is below 500, so cabin 201 stays closed.
				Assert.Contains("Not enough coins.", game.Tip());
				Assert.IsType<ClosedCabinBehavior>(CabinManager.GetInstance().GetCabin(201));
			}
		}

		[Fact]
		public void UpgradesAWorkCabinUpToThePlayerLevel()
		{
			using (Game game = Start(data => {
				Game.Edit(data, "1001.json", "\"exp\":0,", LEVEL_2);
				// A level 2 player plus a finished level 2 Gun deck allows one upgrade from level
				// 1.
				Finished(data, 200, 3001, 2);
			})) {
				game.Do("send Military0 Select");
				game.Sees("MilitaryCabinPanel(Clone)", "upgradeRequirementTrans [label: 1000Coins, 2min]", 70f);
				EndsIn(game, 2305, 60, "\"costCoin\":1000");
				game.Do("send MilitaryCabinPanel(Clone) OnUpgrade");
				game.Sees("MilitaryCabinPanel(Clone)", "timeTxt_ [label: 00:00:5", 70f);
				// 5000 less the 1000-coin upgrade leaves 4000.
				Assert.Contains("[label: 4000]", game.Show("coinText"));
				game.Sees("Military0", "Tip(Clone) [label: 00:00:5", 70f);
				game.Sees("MilitaryCabinPanel(Clone)", "titleTrans [label: Gun deck LV2]", 70f);
				Assert.Contains("upgradeRequirementTrans [label: 1500Coins, 3min]", game.Show("MilitaryCabinPanel(Clone)"));
				Assert.Contains("levelLabel [label: 2]", game.Show("Military0"));
				game.Do("send MilitaryCabinPanel(Clone) OnUpgrade");
				// The cabin has reached the player's level 2, so a further upgrade is refused.
				Assert.Contains("The cabin is at its highest level.", game.Tip());
			}
		}

		[Fact]
		public void ExpandsTheLivingCabin()
		{
			// Marks living cabin 0 as finished at level 2.
			using (Game game = Start(data => Finished(data, 0, 1001, 2))) {
				game.Do("send Living0 Select");
				game.Sees("SailorTabPanel(Clone)", "expandRateTxt [label: 1/4]", 70f);
				game.Do("send SailorTabPanel(Clone) OnUpgrade");
				game.Sees("LivingExpandPanel(Clone)", "contentValueTrans [label: Expanding needs 1000Coins.]", 70f);
				EndsIn(game, 2308, 40, "\"costCoin\":1000");
				game.Do("send LivingExpandPanel(Clone) OnConfirm");
				game.Sees("SailorTabPanel(Clone)", "timeTxt_ [label: 00:00:3", 70f);
				// Expanding cost 1000 coins, and the rate then rises from 1/4 to 2/4.
				Assert.Contains("[label: 4000]", game.Show("coinText"));
				game.Sees("SailorTabPanel(Clone)", "expandRateTxt [label: 2/4]", 70f);
				Assert.Contains("capacityTxt [label: Crew capacity2/2]", game.Show("SailorTabPanel(Clone)"));
			}
		}

		[Fact]
		public void SpeedsUpConstructionForDiamonds()
		{
			using (Game game = Start(data => {
				Game.Edit(data, "1001.json", "\"exp\":0,", LEVEL_2);
				Finished(data, 200, 3001, 2);
			})) {
				EndsIn(game, 2305, 60, "\"costCoin\":1000");
				game.Do("send Military0 Select", "send MilitaryCabinPanel(Clone) OnUpgrade");
				game.Sees("MilitaryCabinPanel(Clone)", "timeTxt_ [label: 00:00:5", 70f);
				game.Do("send MilitaryCabinPanel(Clone) OnShowSpeedUpDialog");
				game.Sees("UIMoneyConfirmPanel(Clone)", "contentTrans [label: Finish now for 1 diamonds?]", 70f);
				game.Do("send UIMoneyConfirmPanel(Clone) OnConfirm");
				game.Sees("MilitaryCabinPanel(Clone)", "titleTrans [label: Gun deck LV2]", 70f);
				// Finishing now cost 1 diamond: 100 - 1 = 99.
				Assert.Contains("[label: 99]", game.Show("moneyText"));
				Assert.IsType<MilitaryCabinBehavior>(CabinManager.GetInstance().GetCabin(200));
			}
		}

		[Fact]
		public void SpeedUpNeedsDiamonds()
		{
			using (Game game = Start(data => {
				Game.Edit(data, "1001.json", "\"exp\":0,", LEVEL_2);
				// With 0 diamonds, even the 1-diamond speed-up is refused.
				Game.Edit(data, "1001.json", "\"money\":100,", "\"money\":0,");
			})) {
				EndsIn(game, 2305, 60, "\"costCoin\":1000");
				game.Do("send Military0 Select", "send MilitaryCabinPanel(Clone) OnUpgrade");
				game.Sees("MilitaryCabinPanel(Clone)", "timeTxt_ [label: 00:00:5", 70f);
				game.Do("send MilitaryCabinPanel(Clone) OnShowSpeedUpDialog", "send UIMoneyConfirmPanel(Clone) OnConfirm");
				Assert.Contains("Not enough diamonds.", game.Tip());
				// The upgrade is still running, so cabin 200 keeps its empty behaviour.
				Assert.IsType<EmptyCabinBehavior>(CabinManager.GetInstance().GetCabin(200));
			}
		}

		[Fact]
		public void CollectsBusinessCoinsWhenReady()
		{
			using (Game game = Start()) {
				game.Do("send Business0 Select");
				// The cabin earns 600 coins per hour.
				game.Sees("BusinessCabinPanel(Clone)", "speedTrans [label: 600]", 70f);
				Assert.Contains("unitTrans [label: /hour]", game.Show("BusinessCabinPanel(Clone)"));
				game.Do("send BusinessCabinPanel(Clone) OnClose BusinessCabinPanel(Clone)");
				// Waits up to 610 for the coin tip to appear over the cabin.
				game.Until(() => game.Find("Business0/preTipCoinObject(Clone)") != null, 610f);
				game.Do("send Business0 Select");
				game.Sees("Business0", "CoinTip(Clone) [label: 300]", 70f);
				// Collecting adds 300: 5000 + 300 = 5300, and the coin tip goes away.
				Assert.Contains("[label: 5300]", game.Show("coinText"));
				Assert.Null(game.Find("Business0/preTipCoinObject(Clone)"));
			}
		}

		[Fact]
		public void FullCoinStoreCollectsNothing()
		{
			using (Game game = Start(data => {
				// Sets the profit start time to -1000 and coins to 20000, so the tap finds the
				// store full.
				Game.Edit(data, "901.json", "\"profitsStatTime\":0", "\"profitsStatTime\":-1000");
				Game.Edit(data, "1001.json", "\"coin\":5000,", "\"coin\":20000,");
			})) {
				game.Do("send Business0 Select");
				Assert.Contains("Your coin store is full.", game.Tip());
				Assert.NotNull(game.Find("BusinessCabinPanel(Clone)"));
				Assert.Contains("[label: 20000]", game.Show("coinText"));
			}
		}

		[Fact]
		public void RebuildsAMilitaryCabin()
		{
			using (Game game = Start()) {
				game.Do("send Military0 Select", "send MilitaryCabinPanel(Clone) OnResetCabin");
				game.Sees("CabinBuildListPanel(Clone)", "titleTrans [label: Rebuild the cabin]", 70f);
				Assert.Contains("nameTrans [label: Armoury]", game.Show("CabinBuildListPanel(Clone)"));
				// The cabin's current type is left out of the rebuild choices.
				Assert.DoesNotContain("Gun deck", game.Show("CabinBuildListPanel(Clone)"));
				game.Do("send CabinBuildListItem(Clone) OnButtonDown");
				Assert.Contains("Cabin rebuilt.", game.Tip());
				game.Sees("MilitaryCabinPanel(Clone)", "titleTrans [label: Armoury LV1]", 70f);
				Assert.Contains("nameLabel [label: Armoury]", game.Show("Military0"));
				// The rebuild cost 10 diamonds: 100 - 10 = 90.
				Assert.Contains("[label: 90]", game.Show("moneyText"));
			}
		}

		/// <summary>At its dream job a sailor's business counts 1.5 times (perfectDreamValue 1500): +18 where it gives +12 elsewhere.</summary>
		[Fact]
		public void ASailorAtItsDreamJobEarnsMore()
		{
			using (Game game = Start(data => Game.Edit(data, "902.json", "\"dreamWork\":1,\"backRepute\":20", "\"dreamWork\":2001,\"backRepute\":20"))) {
				game.Do("send Business0 Select");
				game.Sees("BusinessCabinPanel(Clone)", "sailorSpeedTrans [label: +18]", 70f);
			}
		}

		[Fact]
		public void StaffsAWorkCabin()
		{
			using (Game game = Start()) {
				game.Do("send Business0 Select");
				game.Sees("BusinessCabinPanel(Clone)", "sailorSpeedTrans [label: +12]", 70f);
				game.Do("send BusinessCabinPanel(Clone)/CabinSailorItem(Clone) OnSelectSailor");
				// Tapping the staffed sailor removes him, and his +12 drops to +0.
				game.Sees("BusinessCabinPanel(Clone)", "sailorSpeedTrans [label: +0]", 70f);
				Assert.DoesNotContain("Finn", game.Show("BusinessCabinPanel(Clone)"));
				game.Do("send BusinessCabinPanel(Clone) OnHireSailor");
				game.Sees("CabinSailorListPanel(Clone)", "nameTrans [label: Nora]", 70f);
				Assert.DoesNotContain("Dismiss", game.Show("CabinSailorListPanel(Clone)"));
				game.Do("send CabinSailorListPanel(Clone) OnEmployFirst");
				// Employing the first listed sailor brings Finn back, along with his +12 and +200.
				game.Sees("BusinessCabinPanel(Clone)", "sailorSpeedTrans [label: +12]", 70f);
				Assert.Contains("nameTrans [label: Finn]", game.Show("BusinessCabinPanel(Clone)/CabinSailorItem(Clone)"));
				Assert.Contains("hpTrans [label: +200]", game.Show("BusinessCabinPanel(Clone)"));
				// The sailor list closes by itself after the hire.
				game.Until(() => game.Find("CabinSailorListPanel(Clone)") == null);
			}
		}
	}
}
