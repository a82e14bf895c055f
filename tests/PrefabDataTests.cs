using UnityEngine;
using Xunit;

namespace GameTests
{
	/// <summary>
	/// The sailor collection, the profile and the help pages from the ship screen, with only the engine stand-in's placeholders for the prefab data.
	/// </summary>
	public class PrefabDataTests
	{
		static void Sees(Game game, string path, string text)
		{
			game.Until(() => game.Find(path) != null && game.Show(path).Contains(text));
		}

		[Fact]
		public void HelpListsTheDailyFishing()
		{
			using (Game game = new Game()) {
				game.Ship();
				game.Until(() => GameManager.GetInstance().CanTouch());
				game.Do("send BaseUIPanelController OnHelp BaseUIPanelController");
				Sees(game, "HelpTabPanel(Clone)", "Fishing today");
				Assert.Contains("[label: Stamina purchases today]", game.Show("HelpTabPanel(Clone)"));
			}
		}

		[Fact]
		public void ProfileShowsTheSuitShip()
		{
			using (Game game = new Game()) {
				game.Ship();
				game.Do("send BaseUIPanelController OnUserInfo BaseUIPanelController");
				Sees(game, "UserInfoPanel(Clone)/shipContainer_", "ship1(Clone)");
				ShipController ship = game.Find("UserInfoPanel(Clone)/shipContainer_/ship1(Clone)").GetComponent<ShipController>();
				Assert.Equal(EquipType.sail, ship.GetEquipType(EquipType.sail).kind_);
			}
		}

		[Fact]
		public void CollectionShowsTheSelectedSailorsPartners()
		{
			using (Game game = new Game(Game.Cabin(Game.LIBRARY))) {
				game.Ship();
				game.OpenCabin();
				Sees(game, "SailorIllustratedPanel(Clone)/partnerNameTxt", "Old Fleet");
				// Old Fleet has two members: two of the partner icons show, the others are hidden.
				SailorIllustratedIconItem[] icons = game.Find("SailorIllustratedPanel(Clone)").GetComponent<SailorIllustratedController>().middle.icons;
				Assert.True(icons[0].gameObject.activeSelf && icons[1].gameObject.activeSelf);
				Assert.False(icons[2].gameObject.activeSelf || icons[3].gameObject.activeSelf);
			}
		}
	}
}
