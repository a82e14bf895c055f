/*
 * Runs a battle replay as a scene named "OnBattle". Create stores the battle parameters. When the
 * scene manager reports the level loaded, OnPostLoad enables the 2D camera, turns off screen lock,
 * starts battle music and asks BattleManager to replay those parameters. Unloading turns screen
 * lock back on, pauses music and drops cached atlases and sail textures.
 */
using System;

[Serializable]
public class BattlePlayerScene : HTScene
{
	protected JsonValue resultJson_;
	
	protected BattleParams battleParams_;
	
	public static BattlePlayerScene Create (BattleParams battleParams)
	{
		BattlePlayerScene scene = new BattlePlayerScene ();
		scene.Init (battleParams);
		return scene;
	}
	
	public virtual void Init (BattleParams battleParams)
	{
		base.Init ("OnBattle");
		battleParams_ = battleParams;
	}
	
	public virtual BattleParams GetBattleParam()
	{
		return battleParams_;
	}
	
	public override void OnPreLoad ()
	{
		
	}
	
	public override void OnPostLoad (HTScene lastScene)
	{
		UIManager.GetInstance().DelayEnable2DCamera();
		GamePlatform.GetInstance().EnableLockScreen(false);
		AudioManager.GetInstance().PlayBattleMusic();
		
		ReplayImpl();
	}
	
	public override void OnPreUnLoad (HTScene nextScene)
	{
		GamePlatform.GetInstance().EnableLockScreen(true);
		AudioManager.GetInstance().PauseMusic();
		RuntimeAtlasManager.GetInstance().ClearAll();
		
		SailFactory.GetInstance().ClearCacheTextures();
	}
	
	public override void OnPostUnLoad ()
	{	
		
	}
	
	protected virtual void ReplayImpl( )
	{
		// When DoReplay returns false, a confirm box is shown; confirming it sends the player to
		// the ship-outside scene through OnConfirmFailPlay.
		if ( !BattleManager.GetInstance().DoReplay(battleParams_) )
		{
			UIConfirmController.CreateRootText(CallableAdapter.Create(OnConfirmFailPlay), null, LanguageManager.GetInstance().GetText("arena_info_replay_fail"));
		}
	}
	
	private void OnConfirmFailPlay()
	{
		GameManager.GetInstance().SceneToShipOutSide();
	}
	
}
