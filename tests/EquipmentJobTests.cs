/*
 * Tests the smithy's armament pages, the military cabin's crystal pages and the tailor's ship,
 * sail mesh and logo pages. Each test passes its data edits to the Game constructor, which applies
 * them to a copy of the server data before the server starts. Cabin picks the first business
 * cabin, Profile rewrites text in the player's 1001.json, and Game.Reply fixes a server answer.
 * The test then logs in with Ship, opens a page and waits on exact label texts with Until. Here
 * Tip reads the weak tip's label without waiting, so it belongs inside Until, and TapItem counts
 * only the list items that are shown.
 */
using System;
using UnityEngine;
using Xunit;

namespace GameTests
{
	/// <summary>
	/// Armament level and step, crystal inlay and synthesis, ship suits, sail mesh and logo.
	/// </summary>
	public class EquipmentJobTests
	{
		/// <summary>
		/// Edits the player's profile in the test's own copy of the server data.
		/// </summary>
		static Action<string> Profile(string from, string to)
		{
			// The action runs on the copied folder before the server starts. Because it is a plain
			// text replace, a from text that is not in the file leaves the profile unchanged, as
			// in the third theory case, whose two texts are equal.
			return data => Game.Edit(data, "1001.json", from, to);
		}

		static string Tip(Game game)
		{
			// Returns null while no tip is up, so Until keeps running frames. The tip is not
			// removed, so a later check can still match the same one.
			return game.Find("WeakTipPanel(Clone)") == null ? null : game.Label("WeakTipPanel(Clone)/labelSprite");
		}

		/// <summary>
		/// Opens the first business cabin's page, as its feature button does.
		/// </summary>
		static void Open(Game game, string panel)
		{
			game.OpenCabin();
			// Frames run until the page's given object exists, up to Until's 20 game seconds, then
			// ten more before the caller reads labels.
			game.Until(() => game.Find(panel) != null);
			game.Runner.Frames(10);
		}

		/// <summary>
		/// A tap on the index-th shown item of a list.
		/// </summary>
		static void TapItem(Game game, string list, int index)
		{
			foreach (Transform item in game.Find(list).transform)
				if (item.gameObject.activeSelf && index-- == 0) {
					item.gameObject.SendMessage("OnButtonDown", item.gameObject);
					break;
				}
			game.Runner.Frames(1);
		}

		[Fact]
		public void ArmamentLevelUpShowsTheNextLevel()
		{
			using (Game game = new Game(Game.Cabin(Game.SMITHY))) {
				game.Ship();
				Open(game, "ArmamentLevelPanel(Clone)/nameTrans");
				// The name label carries a trailing space, which the exact comparison requires.
				Assert.Equal("Bronze Cannon ", game.Label("ArmamentLevelPanel(Clone)/nameTrans"));
				Assert.Equal("100", game.Label("ArmamentLevelPanel(Clone)/costCoinTrans"));
				// Reinforcing costs the shown 100 coins. Coins go from the sample's 5000 to 4900,
				// the level to +1, and the next level's price to 200.
				game.Do("send ArmamentLevelPanel(Clone) OnReinforce");
				game.Until(() => game.Label("ArmamentLevelPanel(Clone)/levelTrans") == "+1");
				Assert.Equal("20", game.Label("ArmamentLevelPanel(Clone)/bonusValues0/Value"));
				Assert.Equal("200", game.Label("ArmamentLevelPanel(Clone)/costCoinTrans"));
				Assert.Equal("4900", game.Label("PlayerInfoController/coinText"));
			}
		}

		[Fact]
		public void ArmamentLevelUpFailurePlaysTheFailTip()
		{
			// The reply file makes the server answer code 1900 with this status. The panel must
			// show the fail tip and keep the level at +0.
			using (Game game = new Game(Game.Cabin(Game.SMITHY, data => Game.Reply(data, 1900, "{\"sc\":2300,\"costCoin\":100}")))) {
				game.Ship();
				Open(game, "ArmamentLevelPanel(Clone)/nameTrans");
				game.Do("send ArmamentLevelPanel(Clone) OnReinforce");
				game.Until(() => Tip(game) == "Reinforcing failed.");
				Assert.Equal("+0", game.Label("ArmamentLevelPanel(Clone)/levelTrans"));
			}
		}

		/// <summary>
		/// Each case edits the profile, optionally sends one extra message, and expects a refusal
		/// tip. In the first case 50 coins are below the 100 price; in the second, armament 11 at
		/// level 1 is refused as above the player's level. The third case keeps the profile and
		/// selects the knapsack item, which the bag lacks.
		/// </summary>
		[Theory]
		[InlineData("\"coin\":5000", "\"coin\":50", "", "Not enough coins.")]
		[InlineData("{\"id\":11,\"step\":0,\"level\":0}", "{\"id\":11,\"step\":0,\"level\":1}", "", "Armament level cannot exceed your level.")]
		[InlineData("\"coin\":5000", "\"coin\":5000", "send ArmamentLevelPanel(Clone) OnSelectKnapsack", "Not enough Armament Reinforce Stone 1.")]
		public void ArmamentLevelUpIsCheckedBeforeTheRequest(string from, string to, string tick, string tip)
		{
			using (Game game = new Game(Game.Cabin(Game.SMITHY, Profile(from, to)))) {
				game.Ship();
				Open(game, "ArmamentLevelPanel(Clone)/nameTrans");
				string level = game.Label("ArmamentLevelPanel(Clone)/levelTrans");
				game.Do(tick, "send ArmamentLevelPanel(Clone) OnReinforce");
				game.Until(() => Tip(game) == tip);
				// Thirty more frames after the tip show that no late answer raised the level.
				game.Runner.Frames(30);
				Assert.Equal(level, game.Label("ArmamentLevelPanel(Clone)/levelTrans"));
			}
		}

		[Fact]
		public void ArmamentStepUpTakesTheNextStep()
		{
			// The bag gets one item of type 1611, so the step page counts 1/1 of what it needs.
			using (Game game = new Game(Game.Cabin(Game.SMITHY, Profile("\"bag\":[]", "\"bag\":[{\"type\":1611,\"num\":1}]")))) {
				game.Ship();
				Open(game, "ArmamentLevelPanel(Clone)/nameTrans");
				game.Do("send ArmamentTabPanel(Clone) OnTab stepObj");
				game.Until(() => game.Find("ArmamentStepPanel(Clone)/nextStepInfoObj") != null);
				Assert.Equal("1/1", game.Label("ArmamentStepPanel(Clone)/knapsackItemObjs0/numTrans"));
				game.Do("send ArmamentStepPanel(Clone) OnMoveStep");
				game.Until(() => game.Find("ArmamentStepPanel(Clone)/stepTrans") != null);
				// After one step the step sprite reads 1, the max-step tip shows and the next-step
				// block is gone.
				Assert.Equal("1", game.Find("ArmamentStepPanel(Clone)/stepTrans").GetComponent<UISprite>().spriteName);
				Assert.Equal("Armament is at max step.", game.Label("ArmamentStepPanel(Clone)/stepTipLabelTrans"));
				Assert.Null(game.Find("ArmamentStepPanel(Clone)/nextStepInfoObj"));
			}
		}

		[Fact]
		public void ArmamentStepUpNeedsTheRecipeItems()
		{
			using (Game game = new Game(Game.Cabin(Game.SMITHY))) {
				game.Ship();
				Open(game, "ArmamentLevelPanel(Clone)/nameTrans");
				game.Do("send ArmamentTabPanel(Clone) OnTab stepObj");
				game.Until(() => game.Find("ArmamentStepPanel(Clone)/nextStepInfoObj") != null);
				game.Do("send ArmamentStepPanel(Clone) OnMoveStep");
				// With the unedited empty bag the step book is missing, so the step is refused and
				// no step sprite appears.
				game.Until(() => Tip(game) == "Not enough Armament Step Book 1-1.");
				Assert.Null(game.Find("ArmamentStepPanel(Clone)/stepTrans"));
			}
		}

		/// <summary>
		/// Four crystals of type 651 and one of 661. Synthesis takes three, so only the first kind
		/// can be merged.
		/// </summary>
		const string CRYSTALS = "\"bag\":[{\"type\":651,\"num\":4},{\"type\":661,\"num\":1}]";

		/// <summary>
		/// Opens the military cabin's panel and its crystal page.
		/// </summary>
		static void OpenCrystals(Game game)
		{
			game.Do("send Military0 Select");
			game.Until(() => game.Find("MilitaryCabinPanel(Clone)") != null);
			game.Do("send MilitaryCabinPanel(Clone) OnExtraInfo");
			game.Until(() => game.Find("CrystalInlayPanel(Clone)/uiTable") != null);
			game.Runner.Frames(10);
		}

		/// <summary>
		/// A drag from one crystal cell onto another, as the panel gets it from NGUI: the press finds the cell under the
		/// touch, the drag makes the copy, the release drops it on the cell under the touch.
		/// </summary>
		static void Drag(Game game, GameObject from, GameObject to)
		{
			CrystalInlayController inlay = game.Find("CrystalInlayPanel(Clone)").GetComponent<CrystalInlayController>();
			inlay.SelectObject(from);
			inlay.OnDrag(Vector2.zero);
			inlay.HandleSelectObject(to);
			inlay.OnPress(false);
			// One frame lets the drop take effect before the test waits on its labels.
			game.Runner.Frames(1);
		}

		[Fact]
		public void CrystalInlayFillsTheCabinSlot()
		{
			using (Game game = new Game(Profile("\"bag\":[]", CRYSTALS))) {
				game.Ship();
				OpenCrystals(game);
				// Child 0 of the list is the 651 crystal and slot 0 is open. The stack goes from 4
				// to 3, and the slot shows the crystal with its Critical +10 bonus.
				Drag(game, game.Find("CrystalInlayPanel(Clone)/uiTable").transform.GetChild(0).gameObject, game.Find("CrystalInlayPanel(Clone)/selectedItems0"));
				game.Until(() => game.Label("CrystalInlayPanel(Clone)/uiTable/CrystalInlayListItem(Clone)/numTrans") == "3");
				Assert.Equal("651", game.Find("CrystalInlayPanel(Clone)/selectedItems0/iconTrans").GetComponent<UISprite>().spriteName);
				Assert.Equal("Critical", game.Label("CrystalInlayPanel(Clone)/attrItems0/Label"));
				Assert.Equal("+10", game.Label("CrystalInlayPanel(Clone)/attrItems0/Value"));
				// Closing the tab returns to the cabin panel, whose first crystal row repeats the
				// bonus with colour markup.
				game.Do("send CrystalTabPanel(Clone) OnClose CrystalTabPanel(Clone)");
				game.Until(() => game.Find("CrystalTabPanel(Clone)") == null);
				Assert.Equal("Critical [6DDD28]+10[-]", game.Label("MilitaryCabinPanel(Clone)/crystalObjs0/Label"));
			}
		}

		[Fact]
		public void CrystalInlayKeepsLockedSlotsEmpty()
		{
			using (Game game = new Game(Profile("\"bag\":[]", CRYSTALS))) {
				game.Ship();
				OpenCrystals(game);
				// Slot 1 unlocks at level 10, so the drop is refused, the slot stays without an
				// icon and the stack stays at 4.
				Drag(game, game.Find("CrystalInlayPanel(Clone)/uiTable").transform.GetChild(0).gameObject, game.Find("CrystalInlayPanel(Clone)/selectedItems1"));
				game.Until(() => Tip(game) == "Unlocks at level 10.");
				Assert.Null(game.Find("CrystalInlayPanel(Clone)/selectedItems1/iconTrans"));
				Assert.Equal("4", game.Label("CrystalInlayPanel(Clone)/uiTable/CrystalInlayListItem(Clone)/numTrans"));
			}
		}

		[Fact]
		public void CrystalSynthesisMakesTheNextLevel()
		{
			using (Game game = new Game(Profile("\"bag\":[]", CRYSTALS))) {
				game.Ship();
				OpenCrystals(game);
				game.Do("send CrystalTabPanel(Clone) OnTab secObj");
				game.Until(() => game.Find("CrystalSyntheticPanel(Clone)/uiGrid/CrystalSyntheticListItem(Clone)") != null);
				// Three crystals and 1000 coins make one Critical +25 crystal. That leaves 4 - 3 =
				// 1 in the stack and 5000 - 1000 = 4000 coins.
				TapItem(game, "CrystalSyntheticPanel(Clone)/uiGrid", 0);
				Assert.Equal("Costs 1000 coins and 3 crystals", game.Label("CrystalSyntheticPanel(Clone)/tipConsumeCoinLabelTrans"));
				Assert.Equal("Critical +25", game.Label("CrystalSyntheticPanel(Clone)/destCrystalTrans"));
				game.Do("send CrystalSyntheticPanel(Clone) OnSynthetic");
				game.Until(() => game.Label("CrystalSyntheticPanel(Clone)/destNumTrans") == "x1");
				Assert.Equal("x1", game.Label("CrystalSyntheticPanel(Clone)/numTrans"));
				Assert.Equal("4000", game.Label("PlayerInfoController/coinText"));
			}
		}

		[Fact]
		public void CrystalSynthesisNeedsEnoughCrystals()
		{
			using (Game game = new Game(Profile("\"bag\":[]", CRYSTALS))) {
				game.Ship();
				OpenCrystals(game);
				game.Do("send CrystalTabPanel(Clone) OnTab secObj");
				game.Until(() => game.Find("CrystalSyntheticPanel(Clone)/uiGrid/CrystalSyntheticListItem(Clone)") != null);
				// The second shown row needs a crystal the bag holds only one of. Synthesis is
				// refused, and coins stay at 5000 after thirty more frames.
				TapItem(game, "CrystalSyntheticPanel(Clone)/uiGrid", 1);
				game.Do("send CrystalSyntheticPanel(Clone) OnSynthetic");
				game.Until(() => Tip(game) == "Not enough Tenacity Crystal 1.");
				game.Runner.Frames(30);
				Assert.Equal("5000", game.Label("PlayerInfoController/coinText"));
			}
		}

		[Fact]
		public void SuitIsBoughtAndWorn()
		{
			using (Game game = new Game(Game.Cabin(Game.TAILOR))) {
				game.Ship();
				// The page counts as open once the first ship model is drawn in the centre.
				Open(game, "SuitPanel(Clone)/shipArea_/centerShip_/ship1(Clone)");
				Assert.Equal("Sloop", game.Label("SuitPanel(Clone)/shipNameTxt_"));
				// Moving right to the Frigate and tapping its ship tab opens a 50-diamond buy
				// prompt. Buying takes diamonds from 100 to 50 and selects suit 2.
				game.Do("send SuitPanel(Clone) OnRight SuitPanel(Clone)");
				game.Until(() => game.Label("SuitPanel(Clone)/shipNameTxt_") == "Frigate");
				game.Do("send suitTabContainer_ OnClickShip suitTabContainer_");
				Assert.Equal("Spend 50 Diamonds on Ship?", game.Label("preBuyPanel_(Clone)/requireLabel_"));
				game.Do("send preBuyPanel_(Clone) OnBuy");
				game.Until(() => game.Label("PlayerInfoController/moneyText") == "50");
				Assert.Equal(2, PlayerInfo.GetInstance().GetSelectSuit());
				// Going back to the Sloop and equipping it selects suit 1 again and shows the
				// equipped flag.
				game.Do("send SuitPanel(Clone) OnLeft SuitPanel(Clone)");
				game.Until(() => game.Label("SuitPanel(Clone)/shipNameTxt_") == "Sloop");
				game.Do("send SuitPanel(Clone) OnEquip SuitPanel(Clone)");
				game.Until(() => Tip(game) == "Use this ship?");
				Assert.Equal(1, PlayerInfo.GetInstance().GetSelectSuit());
				Assert.NotNull(game.Find("SuitPanel(Clone)/equipedFlag_"));
			}
		}

		[Fact]
		public void SuitBuyNeedsEnoughDiamonds()
		{
			// With 10 diamonds the 50-diamond Frigate is refused. After thirty frames suit 2 is
			// still not owned and diamonds still read 10.
			using (Game game = new Game(Game.Cabin(Game.TAILOR, Profile("\"money\":100", "\"money\":10")))) {
				game.Ship();
				Open(game, "SuitPanel(Clone)/shipArea_/centerShip_/ship1(Clone)");
				game.Do("send SuitPanel(Clone) OnRight SuitPanel(Clone)");
				game.Until(() => game.Label("SuitPanel(Clone)/shipNameTxt_") == "Frigate");
				game.Do("send suitTabContainer_ OnClickShip suitTabContainer_", "send preBuyPanel_(Clone) OnBuy");
				game.Until(() => Tip(game) == "Not enough diamonds.");
				game.Runner.Frames(30);
				Assert.False(PlayerInfo.GetInstance().IsInSuits(2));
				Assert.Equal("10", game.Label("PlayerInfoController/moneyText"));
			}
		}

		[Fact]
		public void SailMeshColourAndLogoAreUsed()
		{
			using (Game game = new Game(Game.Cabin(Game.TAILOR))) {
				game.Ship();
				Open(game, "SuitPanel(Clone)/shipArea_/centerShip_/ship1(Clone)");
				game.Do("send SuitPanel(Clone) OnTab tabItemBtns_1");
				// The list is waited on until it holds all three items, not just until it exists.
				game.Until(() => game.Find("sailMeshTabContainer_/container_") != null && game.Find("sailMeshTabContainer_/container_").transform.childCount == 3);
				// Tapping the third shown mesh and colour 1, then equipping, stores mesh 2 and
				// colour 1 in the selected suit.
				TapItem(game, "sailMeshTabContainer_/container_", 2);
				game.Do("send SuitPanel(Clone) OnSelectColor sailMeshTabContainer_/palette_/colorIds1", "send SuitPanel(Clone) OnEquip SuitPanel(Clone)");
				game.Until(() => Tip(game) == "Use this ship?");
				Assert.Equal(2, PlayerInfo.GetInstance().GetSelectSuitInfo().meshId_);
				Assert.Equal(1, PlayerInfo.GetInstance().GetSelectSuitInfo().meshColor_);

				game.Do("send SuitPanel(Clone) OnTab tabItemBtns_2");
				game.Until(() => game.Find("sailLogoTabContainer_/container_") != null && game.Find("sailLogoTabContainer_/container_").transform.childCount == 3);
				// The second shown logo has id 1, and equipping it sets the suit's logo id.
				TapItem(game, "sailLogoTabContainer_/container_", 1);
				game.Do("send SuitPanel(Clone) OnEquip SuitPanel(Clone)");
				game.Until(() => PlayerInfo.GetInstance().GetSelectSuitInfo().logoId_ == 1);
			}
		}

		[Fact]
		public void SailLogoIsBought()
		{
			using (Game game = new Game(Game.Cabin(Game.TAILOR))) {
				game.Ship();
				Open(game, "SuitPanel(Clone)/shipArea_/centerShip_/ship1(Clone)");
				game.Do("send SuitPanel(Clone) OnTab tabItemBtns_2");
				game.Until(() => game.Find("sailLogoTabContainer_/container_") != null && game.Find("sailLogoTabContainer_/container_").transform.childCount == 3);
				// The third logo's row is held from before the purchase. Diamonds go from 100 to
				// 70 for its 30-diamond price, and the last assertion needs that same row to have
				// its lock hidden.
				Transform logo = game.Find("sailLogoTabContainer_/container_").transform.GetChild(2);
				Assert.True(logo.Find("lockObj_").gameObject.activeSelf);
				TapItem(game, "sailLogoTabContainer_/container_", 2);
				Assert.Equal("Spend 30 Diamonds on Sail logo?", game.Label("preBuyPanel_(Clone)/requireLabel_"));
				game.Do("send preBuyPanel_(Clone) OnBuy");
				game.Until(() => game.Label("PlayerInfoController/moneyText") == "70");
				Assert.True(PlayerInfo.GetInstance().IsInSailLogos(2));
				Assert.False(logo.Find("lockObj_").gameObject.activeSelf);
			}
		}
	}
}
