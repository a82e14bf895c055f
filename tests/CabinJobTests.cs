using System;
using System.IO;
using Xunit;

namespace GameTests
{
	/// <summary>
	/// JOBS.md 8-14: build, upgrade, expand, speed up, collect, rebuild and staff cabins on the ship screen.
	/// </summary>
	public class CabinJobTests
	{
		/// <summary>Exp 200: the player is at level 2, so a level 1 cabin may be upgraded once.</summary>
		const string LEVEL_2 = "\"exp\":200,";

		static void Edit(string data, string file, string from, string to)
		{
			string path = Path.Combine(data, file);
			File.WriteAllText(path, File.ReadAllText(path).Replace(from, to));
		}

		/// <summary>The finish reply (2303) of the cabin at this index, built up to this level.</summary>
		static void Finished(string data, int index, int nameId, int level)
		{
			File.WriteAllText(Path.Combine(data, "2303.json"), "{\"sc\":0,\"index\":" + index + ",\"state\":3,\"buildEndTime\":0,\"cabinNameId\":"
				+ nameId + ",\"level\":" + level + ",\"crystals\":\"\",\"profitsStatTime\":0}");
		}

		/// <summary>The reply of a build or upgrade request, ending the given seconds from now.</summary>
		static void EndsIn(Game game, string code, int seconds, string fields)
		{
			File.WriteAllText(Path.Combine(game.Data, code + ".json"), "{\"sc\":0,\"buildEndTime\":"
				+ (GameManager.GetInstance().GetCurrentTime() + seconds) + "," + fields + "}");
		}

		static Game Start(Action<string> edit = null)
		{
			return new Game(edit).Ship();
		}

		static void Sees(Game game, string path, string text)
		{
			game.Until(() => game.Find(path) != null && game.Show(path).Contains(text), 70f);
		}

		static string Tip(Game game)
		{
			game.Until(() => game.Find("WeakTipPanel(Clone)") != null);
			return game.Show("WeakTipPanel(Clone)");
		}

		[Fact]
		public void BuildsTheNextClosedCabin()
		{
			using (Game game = Start()) {
				Assert.IsType<ClosedCabinBehavior>(CabinManager.GetInstance().GetCabin(101));
				EndsIn(game, "2301", 40, "\"cabinNameId\":2002,\"costCoin\":500");
				game.Do("send Business1 Select");
				Sees(game, "Business1", "Tip(Clone) [label: 00:00:3");
				Assert.Contains("[label: 4500]", game.Show("coinText"));
				Assert.Contains("[label: 1/2]", game.Show("workerText"));
				game.Until(() => CabinManager.GetInstance().GetCabin(101) is BusinessCabinBehavior, 60f);
				game.Do("frames 2");
				Assert.DoesNotContain("Tip(Clone)", game.Show("Business1"));
				Assert.Contains("nameLabel [label: Bar]", game.Show("Business1"));
				Assert.Contains("[label: 2/2]", game.Show("workerText"));

				EndsIn(game, "2301", 40, "\"cabinNameId\":3001,\"costCoin\":500");
				game.Do("send Military1 Select");
				Sees(game, "CabinBuildListPanel(Clone)/uiGrid", "nameTrans [label: Gun deck]");
				game.Do("send CabinBuildListItem(Clone) OnButtonDown");
				Sees(game, "Military1", "nameLabel [label: Gun deck]");
				Assert.IsType<EmptyCabinBehavior>(CabinManager.GetInstance().GetCabin(201));
				Assert.Contains("[label: 4000]", game.Show("coinText"));
			}
		}

		[Fact]
		public void BuildNeedsAFreeBuilderAndCoins()
		{
			using (Game game = Start(data => {
				Edit(data, "1001.json", "\"coin\":5000,", "\"coin\":600,");
				Edit(data, "1001.json", "\"builderNum\":2,", "\"builderNum\":1,");
			})) {
				EndsIn(game, "2301", 40, "\"cabinNameId\":2002,\"costCoin\":500");
				game.Do("send Business1 Select");
				Sees(game, "coinText", "[label: 100]");
				game.Do("send Military1 Select");
				Assert.Contains("All builders are busy.", Tip(game));
				Assert.Null(game.Find("CabinBuildListPanel(Clone)"));
				game.Until(() => CabinManager.GetInstance().GetCabin(101) is BusinessCabinBehavior, 60f);
				game.Do("send Military1 Select", "send CabinBuildListItem(Clone) OnButtonDown");
				Assert.Contains("Not enough coins.", Tip(game));
				Assert.IsType<ClosedCabinBehavior>(CabinManager.GetInstance().GetCabin(201));
			}
		}

		[Fact]
		public void UpgradesAWorkCabinUpToThePlayerLevel()
		{
			using (Game game = Start(data => {
				Edit(data, "1001.json", "\"exp\":0,", LEVEL_2);
				Finished(data, 200, 3001, 2);
			})) {
				game.Do("send Military0 Select");
				Sees(game, "MilitaryCabinPanel(Clone)", "upgradeRequirementTrans [label: 1000Coins, 2min]");
				EndsIn(game, "2305", 60, "\"costCoin\":1000");
				game.Do("send MilitaryCabinPanel(Clone) OnUpgrade");
				Sees(game, "MilitaryCabinPanel(Clone)", "timeTxt_ [label: 00:00:5");
				Assert.Contains("[label: 4000]", game.Show("coinText"));
				Sees(game, "Military0", "Tip(Clone) [label: 00:00:5");
				Sees(game, "MilitaryCabinPanel(Clone)", "titleTrans [label: Gun deck LV2]");
				Assert.Contains("upgradeRequirementTrans [label: 1500Coins, 3min]", game.Show("MilitaryCabinPanel(Clone)"));
				Assert.Contains("levelLabel [label: 2]", game.Show("Military0"));
				game.Do("send MilitaryCabinPanel(Clone) OnUpgrade");
				Assert.Contains("The cabin is at its highest level.", Tip(game));
			}
		}

		[Fact]
		public void ExpandsTheLivingCabin()
		{
			using (Game game = Start(data => Finished(data, 0, 1001, 2))) {
				game.Do("send Living0 Select");
				Sees(game, "SailorTabPanel(Clone)", "expandRateTxt [label: 1/4]");
				game.Do("send SailorTabPanel(Clone) OnUpgrade");
				Sees(game, "LivingExpandPanel(Clone)", "contentValueTrans [label: Expanding needs 1000Coins.]");
				EndsIn(game, "2308", 40, "\"costCoin\":1000");
				game.Do("send LivingExpandPanel(Clone) OnConfirm");
				Sees(game, "SailorTabPanel(Clone)", "timeTxt_ [label: 00:00:3");
				Assert.Contains("[label: 4000]", game.Show("coinText"));
				Sees(game, "SailorTabPanel(Clone)", "expandRateTxt [label: 2/4]");
				Assert.Contains("capacityTxt [label: Crew capacity2/2]", game.Show("SailorTabPanel(Clone)"));
			}
		}

		[Fact]
		public void SpeedsUpConstructionForDiamonds()
		{
			using (Game game = Start(data => {
				Edit(data, "1001.json", "\"exp\":0,", LEVEL_2);
				Finished(data, 200, 3001, 2);
			})) {
				EndsIn(game, "2305", 60, "\"costCoin\":1000");
				game.Do("send Military0 Select", "send MilitaryCabinPanel(Clone) OnUpgrade");
				Sees(game, "MilitaryCabinPanel(Clone)", "timeTxt_ [label: 00:00:5");
				game.Do("send MilitaryCabinPanel(Clone) OnShowSpeedUpDialog");
				Sees(game, "UIMoneyConfirmPanel(Clone)", "contentTrans [label: Finish now for 1 diamonds?]");
				game.Do("send UIMoneyConfirmPanel(Clone) OnConfirm");
				Sees(game, "MilitaryCabinPanel(Clone)", "titleTrans [label: Gun deck LV2]");
				Assert.Contains("[label: 99]", game.Show("moneyText"));
				Assert.IsType<MilitaryCabinBehavior>(CabinManager.GetInstance().GetCabin(200));
			}
		}

		[Fact]
		public void SpeedUpNeedsDiamonds()
		{
			using (Game game = Start(data => {
				Edit(data, "1001.json", "\"exp\":0,", LEVEL_2);
				Edit(data, "1001.json", "\"money\":100,", "\"money\":0,");
			})) {
				EndsIn(game, "2305", 60, "\"costCoin\":1000");
				game.Do("send Military0 Select", "send MilitaryCabinPanel(Clone) OnUpgrade");
				Sees(game, "MilitaryCabinPanel(Clone)", "timeTxt_ [label: 00:00:5");
				game.Do("send MilitaryCabinPanel(Clone) OnShowSpeedUpDialog", "send UIMoneyConfirmPanel(Clone) OnConfirm");
				Assert.Contains("Not enough diamonds.", Tip(game));
				Assert.IsType<EmptyCabinBehavior>(CabinManager.GetInstance().GetCabin(200));
			}
		}

		[Fact]
		public void CollectsBusinessCoinsWhenReady()
		{
			using (Game game = Start()) {
				game.Do("send Business0 Select");
				Sees(game, "BusinessCabinPanel(Clone)", "speedTrans [label: 600]");
				Assert.Contains("unitTrans [label: /hour]", game.Show("BusinessCabinPanel(Clone)"));
				game.Do("send BusinessCabinPanel(Clone) OnClose BusinessCabinPanel(Clone)");
				game.Until(() => game.Find("Business0/preTipCoinObject(Clone)") != null, 610f);
				game.Do("send Business0 Select");
				Sees(game, "Business0", "CoinTip(Clone) [label: 300]");
				Assert.Contains("[label: 5300]", game.Show("coinText"));
				Assert.Null(game.Find("Business0/preTipCoinObject(Clone)"));
			}
		}

		[Fact]
		public void FullCoinStoreCollectsNothing()
		{
			using (Game game = Start(data => {
				Edit(data, "901.json", "\"profitsStatTime\":0", "\"profitsStatTime\":-1000");
				Edit(data, "1001.json", "\"coin\":5000,", "\"coin\":20000,");
			})) {
				game.Do("send Business0 Select");
				Assert.Contains("Your coin store is full.", Tip(game));
				Assert.NotNull(game.Find("BusinessCabinPanel(Clone)"));
				Assert.Contains("[label: 20000]", game.Show("coinText"));
			}
		}

		[Fact]
		public void RebuildsAMilitaryCabin()
		{
			using (Game game = Start()) {
				game.Do("send Military0 Select", "send MilitaryCabinPanel(Clone) OnResetCabin");
				Sees(game, "CabinBuildListPanel(Clone)", "titleTrans [label: Rebuild the cabin]");
				Assert.Contains("nameTrans [label: Armoury]", game.Show("CabinBuildListPanel(Clone)"));
				Assert.DoesNotContain("Gun deck", game.Show("CabinBuildListPanel(Clone)"));
				game.Do("send CabinBuildListItem(Clone) OnButtonDown");
				Assert.Contains("Cabin rebuilt.", Tip(game));
				Sees(game, "MilitaryCabinPanel(Clone)", "titleTrans [label: Armoury LV1]");
				Assert.Contains("nameLabel [label: Armoury]", game.Show("Military0"));
				Assert.Contains("[label: 90]", game.Show("moneyText"));
			}
		}

		[Fact]
		public void StaffsAWorkCabin()
		{
			using (Game game = Start()) {
				game.Do("send Business0 Select");
				Sees(game, "BusinessCabinPanel(Clone)", "sailorSpeedTrans [label: +12]");
				game.Do("send BusinessCabinPanel(Clone)/CabinSailorItem(Clone) OnSelectSailor");
				Sees(game, "BusinessCabinPanel(Clone)", "sailorSpeedTrans [label: +0]");
				Assert.DoesNotContain("Finn", game.Show("BusinessCabinPanel(Clone)"));
				game.Do("send BusinessCabinPanel(Clone) OnHireSailor");
				Sees(game, "CabinSailorListPanel(Clone)", "nameTrans [label: Nora]");
				Assert.DoesNotContain("Dismiss", game.Show("CabinSailorListPanel(Clone)"));
				game.Do("send CabinSailorListPanel(Clone) OnEmployFirst");
				Sees(game, "BusinessCabinPanel(Clone)", "sailorSpeedTrans [label: +12]");
				Assert.Contains("nameTrans [label: Finn]", game.Show("BusinessCabinPanel(Clone)/CabinSailorItem(Clone)"));
				Assert.Contains("hpTrans [label: +200]", game.Show("BusinessCabinPanel(Clone)"));
				game.Until(() => game.Find("CabinSailorListPanel(Clone)") == null);
			}
		}
	}
}
