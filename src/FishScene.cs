/*
 * Hosts the fishing game as the "Fish" scene for one fish scene id and its start data. After
 * loading, OnPostLoad gives FishManager the id, the user id, a finish callback and rank data, then
 * continues or starts a game from the stored JSON. When a game ends, FinishCallback commits the
 * result through FishCommitHelper, and its reply reaches ToMainScene, which shows the result panel
 * and credits the award. The weak-tip fish flag is set on load and cleared on unload.
 */
using System;
using UnityEngine;

[Serializable]
public class FishScene : HTScene
{
	private bool isContinue_;
	
	private JsonValue json_;
	
	private int fishSceneId_;
	
	public static FishScene Create(int fishSceneId, JsonValue json)
	{
		FishScene fishScene = new FishScene();
		fishScene.Init(fishSceneId, json);
		return fishScene;
	}
	
	public static FishScene CreateContinue(int fishSceneId, JsonValue json)
	{
		FishScene fishScene = new FishScene();
		fishScene.InitContinue(fishSceneId, json);
		return fishScene;
	}
	
	public virtual void Init(int fishSceneId, JsonValue json)
	{
		base.Init("Fish");
		fishSceneId_ = fishSceneId;
		json_ = json;
		isContinue_ = false;
	}
	
	public virtual void InitContinue(int fishSceneId, JsonValue json)
	{
		base.Init("Fish");
		fishSceneId_ = fishSceneId;
		isContinue_ = true;
		json_ = json;
	}
	
	public override void OnPreLoad () 
	{
		
	}
	
	public override void OnPostLoad(HTScene lastScene)
	{
		// FishManager gets its id, callback and rank data before StartGame or ContinueGame runs,
		// so a game that finishes later reports back to FinishCallback.
		FishManager.GetInstance().Init(fishSceneId_, PlayerInfo.GetInstance().GetUserId());
		FishManager.GetInstance().SetCallback(CallableAdapter.Create<FishInfo>(FinishCallback));
		FishManager.GetInstance().SetRankData(FishRankManager.GetInstance().GetRankInfo(fishSceneId_));
		
		UIManager.GetInstance().DelayEnable2DCamera();
		GamePlatform.GetInstance().EnableLockScreen(false);
		AudioManager.GetInstance().PlayFishMusic();
		
		if (isContinue_)
		{
			FishManager.GetInstance().ContinueGame(json_);
		}
		else
		{
			FishManager.GetInstance().StartGame(json_);			
		}
		
		WeakTipManager.GetInstance().SetIsFishState(true);
	}
	
	public override void OnPreUnLoad (HTScene nextScene) 
	{
		GamePlatform.GetInstance().EnableLockScreen(true);
		AudioManager.GetInstance().PauseMusic();
		RuntimeAtlasManager.GetInstance().ClearAll();
		SailFactory.GetInstance().ClearCacheTextures();
		// HOTween.Kill with no arguments stops every running tween, so none outlive the scene.
		Holoville.HOTween.HOTween.Kill();
		
		WeakTipManager.GetInstance().SetIsFishState(false);
	}
	
	public override void OnPostUnLoad () 
	{

	}
	
	public virtual void FinishCallback(FishInfo fishInfo)
	{
		FishCommitHelper helper = new FishCommitHelper(fishInfo, PlayerInfo.GetInstance().GetUserId());
		helper.SetFinishCallback(CallableAdapter.Create<JsonValue>(ToMainScene));
		helper.Send();
	}
	
	public virtual void ToMainScene(JsonValue json)
	{
		FishManager.GetInstance().SaveNull();
		int costCoin = FishManager.GetInstance().GetFishSceneConfig().costCoin_;
		// The reply's "score" is the award. For example, a score of 50 shows costCoin and 50 on
		// the result panel and then adds 50 coins.
		int award = json.Get("score").GetInt();
		FishManager.GetInstance().SetIsSuccesFish();
		
		FishResultPanel.Create(costCoin, award);
		PlayerInfo.GetInstance().AddCoin(award);
	}
}
