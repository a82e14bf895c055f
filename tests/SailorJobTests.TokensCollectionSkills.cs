using System;
using UnityEngine;
using Xunit;

namespace GameTests
{
	/// <summary>
	/// Sailor tokens, sailor collection, captain skills.
	/// </summary>
	public partial class SailorJobTests
	{
		/// <summary>
		/// Bag entries for ShipWithBag, which puts them between the brackets of "bag":[]. There are
		/// 12 of 501, 3 of 504 and 4 of 502, all of type 200.
		/// </summary>
		const string TOKENS = "{\"type\":200,\"num\":12,\"data\":\"501\"},{\"type\":200,\"num\":3,\"data\":\"504\"},{\"type\":200,\"num\":4,\"data\":\"502\"}";

		/// <summary>
		/// FindObjectsOfType returns plain engine objects, so each one is cast to T. Callers can
		/// then search the array with typed lambdas.
		/// </summary>
		static T[] All<T>() where T : UnityEngine.Object
		{
			return Array.ConvertAll(UnityEngine.Object.FindObjectsOfType(typeof(T)), o => (T)o);
		}

		/// <summary>
		/// Requires the club page to be open already. It waits for Grace's token to appear and
		/// calls OnSwitch on that item. It returns only after Bess shows in the switch list, so the
		/// panel's list is filled by then.
		/// </summary>
		static SailorTokenSwitchController OpenSwitch(Game game)
		{
			game.Sees("SailorTokenPanel(Clone)/uiGrid", "Grace");
			Array.Find(All<SailorTokenItemController>(), i => i.GetItem().GetName() == "Grace").OnSwitch();
			game.Sees("SailorTokenSwitchPanel(Clone)/uiGrid", "Bess");
			return All<SailorTokenSwitchController>()[0];
		}

		[Fact]
		public void TokensRecruitASailorAndSwitch()
		{
			using (Game.Requests requests = new Game.Requests())
			using (Game game = Game.ShipWithBag(TOKENS, more: Game.Cabin(Game.CLUB))) {
				game.OpenCabin();
				game.Sees("SailorTokenPanel(Clone)/uiGrid", "[label:  x12]");
				Assert.Contains("[label: Invite]", game.Show("SailorTokenItem(Clone)"));
				game.Do("send SailorTokenPanel(Clone) OnExchangeTopItem");
				// A successful exchange recruits a sailor, and the sailor list of the current ship
				// grows to 3.
				game.Until(() => PlayerInfo.GetInstance().GetCurShip().GetSailorList().Count == 3);
				// Grace's count falls from x12 to x2.
				game.Sees("SailorTokenItem(Clone)", "[label:  x2]");
				Assert.Contains("[label: Tokens give reputation.]", game.Show("SailorTokenItem(Clone)"));

				OpenSwitch(game);
				Assert.Contains("[label: Switches left today: 1]", game.Show("SailorTokenSwitchPanel(Clone)/tipConsumeDiamondLabelTrans"));
				// Picks the first list item as the target, and the next line confirms that this
				// target is Bess.
				game.Do("send SailorTokenSwitchListItem(Clone) OnButtonDown");
				game.Sees("SailorTokenSwitchPanel(Clone)/destNameTrans", "Bess");
				game.Do("send SailorTokenSwitchPanel(Clone) OnSwitch");
				game.Sees("WeakTipPanel(Clone)", "Tokens switched.");
				// Source 501 is switched to target 504. Afterwards the source shows x1 (down from
				// 2) and the target x4 (up from 3).
				Assert.Contains("1034 {\"sId\":501,\"tId\":504", requests.ToString());
				Assert.Contains("[label: x1]", game.Show("SailorTokenSwitchPanel(Clone)/numTrans"));
				Assert.Contains("[label: x4]", game.Show("SailorTokenSwitchPanel(Clone)/destNumTrans"));
				Assert.Contains("[label: Costs 10 diamonds]", game.Show("SailorTokenSwitchPanel(Clone)/tipConsumeDiamondLabelTrans"));
				Assert.Contains("[label: 0]", game.Show("coinText"));
			}
		}

		[Fact]
		public void TokensNeedRoomATargetAndCoins()
		{
			using (Game.Requests requests = new Game.Requests())
			using (Game game = Game.ShipWithBag(TOKENS, false, Game.Cabin(Game.CLUB, data => Game.Edit(data, "1001.json", "\"coin\":5000", "\"coin\":4000")))) {
				game.OpenCabin();
				game.Sees("SailorTokenPanel(Clone)/uiGrid", "Grace");
				game.Do("send SailorTokenPanel(Clone) OnExchangeTopItem");
				Assert.Contains("No room in the living cabin.", game.Tip());
				OpenSwitch(game);
				game.Do("send SailorTokenSwitchPanel(Clone) OnSwitch");
				game.Sees("WeakTipPanel(Clone)", "Choose the target token.");
				game.Do("send SailorTokenSwitchListItem(Clone) OnButtonDown", "send SailorTokenSwitchPanel(Clone) OnSwitch");
				game.Sees("WeakTipPanel(Clone)", "Not enough coins.");
				// Every refusal is caught before any request goes out, so no 1031 or 1034 line
				// appears.
				Assert.DoesNotContain("1031 ", requests.ToString());
				Assert.DoesNotContain("1034 ", requests.ToString());
			}
		}

		[Fact]
		public void ExchangeTopWithNoTokensDoesNothing()
		{
			using (Game.Requests requests = new Game.Requests())
			using (Game game = Game.ShipWithBag(more: Game.Cabin(Game.CLUB))) {
				game.OpenCabin();
				// With an empty bag the top exchange is sent anyway. The test checks that no
				// exception text is printed and no 1031 goes out.
				game.Do("send SailorTokenPanel(Clone) OnExchangeTopItem", "wait 1");
				Assert.DoesNotContain("Exception: ", requests.ToString());
				Assert.DoesNotContain("1031 ", requests.ToString());
			}
		}

		[Fact]
		public void CostOfATokenNotHeldLeavesNone()
		{
			using (Game game = Game.ShipWithBag("{\"type\":200,\"num\":12,\"data\":\"501\"}", more: Game.Cabin(Game.CLUB, data =>
				Game.Edit(data, "1031.json", "\"costInfo\":[", "\"costInfo\":[{\"type\":200,\"num\":2,\"data\":\"504\"},")))) {
				game.OpenCabin();
				game.Do("send SailorTokenPanel(Clone) OnExchangeTopItem");
				game.Until(() => PlayerInfo.GetInstance().GetCurShip().GetSailorList().Count == 3);
				Assert.Equal(0, SailorTokenManager.GetInstance().GetToken(504).GetNum());
			}
		}

		[Fact]
		public void CollectionShowsProgressDetailsAndPartners()
		{
			using (Game game = Game.ShipWithBag(more: Game.Cabin(Game.LIBRARY))) {
				game.OpenCabin();
				game.Sees("SailorIllustratedPanel(Clone)/nameLabelTrans", "Finn");
				string panel = game.Show("SailorIllustratedPanel(Clone)");
				Assert.Contains("progressLabelTrans [label: 0.2%]", panel);
				Assert.Contains("descTrans [label: The first mate.]", panel);
				Assert.Contains("chapterNameLabelTrans [label: Smugglers' Cove]", panel);
				Assert.Contains("partnerNameTxt [label: Old Fleet]", panel);
				Assert.Contains("sequenceLabels_1 [label: 0.5%]", game.Show("SailorIllustratedPanel(Clone)/partnerAddRateLabels"));
				Assert.Contains("[sprite: have_fetch_light]", game.Show("SailorIllustratedPanel(Clone)/sailorHaveFetchTrans"));
				Assert.Contains("[sprite: have_fetch]", game.Show("SailorIllustratedPanel(Clone)/partnerHaveFetchTrans"));
				// Selecting Hook switches the partner group to Lost Captains. It also changes the
				// sailor's fetch sprite from have_fetch_light to have_fetch.
				Array.Find(All<SailorIllustratedItemController>(), i => i.GetData().GetLocalName() == "Hook").SendMessage("OnButtonDown", null);
				game.Sees("SailorIllustratedPanel(Clone)/partnerNameTxt", "Lost Captains");
				Assert.Contains("[sprite: have_fetch]", game.Show("SailorIllustratedPanel(Clone)/sailorHaveFetchTrans"));
			}
		}

		[Fact]
		public void SkillsResetThenDragIntoASlotSaves()
		{
			using (Game.Requests requests = new Game.Requests())
			using (Game game = Game.ShipWithBag()) {
				game.Until(() => GameManager.GetInstance().CanTouch());
				game.Do("send BaseUIPanelController OnEnterSkills", "send SkillPanel(Clone) OnReset");
				// Resetting costs 50 diamonds, asked for through the confirm panel. After
				// confirming, moneyText shows 50 and the skill level is back to 1.
				game.Sees("UIConfirmPanel(Clone)", "Reset all skills for 50 diamonds?");
				game.Do("send UIConfirmPanel(Clone) OnConfirm");
				game.Sees("SkillPanel(Clone)", "Level [label: 1]");
				Assert.Contains("[label: 50]", game.Show("moneyText"));
				Drag(game, 2, 2);
				game.Until(() => requests.ToString().Contains("1100 {\"skillIds\":[1,2,0,0,0,0]"));
				Assert.Equal(2, PlayerInfo.GetInstance().GetSelectedSkills()[2]);
			}
		}

		[Fact]
		public void SkillSaveRefusedRollsTheSlotBack()
		{
			using (Game.Requests requests = new Game.Requests())
			using (Game game = Game.ShipWithBag(more: data => {
				Game.Edit(data, "1001.json", "\"skills\":[]", "\"skills\":[1,2]");
				Game.Reply(data, 1100, "{\"sc\":1}");
			})) {
				game.Until(() => GameManager.GetInstance().CanTouch());
				game.Do("send BaseUIPanelController OnEnterSkills", "wait 1");
				Drag(game, 1, 3);
				game.Until(() => requests.ToString().Contains("1100 {\"skillIds\":[0,0,1,0,0,0]"));
				game.Do("wait 1");
				// The wait lets the refused reply arrive, after which slot 3 is rolled back to 0.
				Assert.Equal(0, PlayerInfo.GetInstance().GetSelectedSkills()[3]);
			}
		}

		/// <summary>
		/// A drag from the skill list onto a slot, as the touch hands it over: the engine stand-in's
		/// ray finds no collider, so the press and release hand the panel the items under the finger.
		/// </summary>
		static void Drag(Game game, int skill, int slot)
		{
			SkillController panel = All<SkillController>()[0];
			SkillItem[] items = All<SkillItem>();
			// List items are told from slot items by IsSelected. The skill is picked from an
			// unselected item and dropped on a selected one at the slot index.
			panel.SelectSkill(Array.Find(items, i => !i.IsSelected() && i.GetID() == skill).gameObject);
			panel.OnDrag(Vector2.zero);
			panel.HandleSelectSkill(Array.Find(items, i => i.IsSelected() && i.GetIndex() == slot).gameObject);
			// The release comes after HandleSelectSkill has named the target. The frame after it
			// lets the panel act on the drop.
			panel.OnPress(false);
			game.Do("frames 1");
		}
	}
}
