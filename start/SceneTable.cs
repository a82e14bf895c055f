// The start's scene table: the scenes themselves are not written; each level lists only the game's scripts
// that its scene carries, one placeholder object each.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameStart
{
	public static class SceneTable
	{
		public static readonly Dictionary<string, Type[]> Levels = new Dictionary<string, Type[]> {
			{ HTSceneManager.SCENE_STARTUP, new Type[] {
				typeof(SystemStartup), typeof(HTSceneManager), typeof(AudioManager), typeof(MobileSDKPlatformMsgHandler),
				typeof(TestStart), typeof(PreLoadResource), typeof(RuntimeAtlasManager), typeof(SailFactory) } },
			{ HTSceneManager.SCENE_LOADING, new Type[] {
				typeof(LoadingSync), typeof(LoadingCharacterFactory) } },
			{ HTSceneManager.SCENE_LOAD_SCENE, new Type[] {
				typeof(UIManager), typeof(LoginManager), typeof(EnterGamePanelUI) } },
			{ HTSceneManager.SCENE_SHIP_INSIDE, new Type[] {
				typeof(UIManager), typeof(PlayerInfoController), typeof(BaseUIPanelController), typeof(CabinCamera),
				typeof(ShipInsideController), typeof(CabinFactory), typeof(ColorsFactory), typeof(EquipTypeFactory),
				typeof(SailColorFactory), typeof(SailorModelFactory) } },
			{ HTSceneManager.SCENE_ON_BATTLE, new Type[] {
				typeof(StartUpManager), typeof(BattleManager), typeof(UIManager), typeof(BattleSceneFactory), typeof(SkillEffectFactory),
				typeof(ColorsFactory), typeof(EquipTypeFactory), typeof(SailColorFactory) } },
			{ HTSceneManager.SCNEE_FISH, new Type[] {
				typeof(FishManager), typeof(UIManager) } },
		};

		/// <summary>
		/// The prefabs that carry a script which their name doesn't tell: the business cabins' models (CabinFactory's
		/// table) are what those cabins show while working, so they carry what the business cabin's working prefab carries.
		/// </summary>
		public static readonly Dictionary<string, Type[]> Prefabs = new CabinFactory().cabinModels
			.ToDictionary(model => model.modelPath, model => new Type[] { typeof(BusinessCabinBehavior) });

		/// <summary>
		/// A level played as the open one (the start's --level) carries these too on that first load: its test
		/// script, and the managers that the prefabs the test script makes (_Main, AudioObject) would carry.
		/// </summary>
		public static readonly Dictionary<string, Type[]> TestScenes = new Dictionary<string, Type[]> {
			{ HTSceneManager.SCENE_ON_BATTLE, new Type[] {
				typeof(EasierLoader), typeof(HTSceneManager), typeof(AudioManager), typeof(TestStart),
				typeof(RuntimeAtlasManager), typeof(SailFactory) } },
			{ HTSceneManager.SCNEE_FISH, new Type[] {
				typeof(TestFish), typeof(HTSceneManager), typeof(AudioManager), typeof(TestStart) } },
		};
	}
}
