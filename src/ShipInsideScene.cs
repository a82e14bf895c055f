/*
 * Handles the ShipInside scene. After loading it spawns the sailor model prefab, has the cabin and
 * sailor managers build their models and enables the 2D camera after a delay. Before unloading it
 * releases those models, pauses the music and clears the runtime atlases and cached sail textures.
 */
using UnityEngine;

[System.Serializable]
public class ShipInsideScene : HTScene {
	
	public ShipInsideScene() {
		
	}
	
	public override void Init() {
		base.Init("ShipInside");
	}
	
	public override void OnPreLoad() {
		base.OnPreLoad();
	}
	
	public override void OnPostLoad(HTScene lastScene) {
		base.OnPostLoad(lastScene);
		Object.Instantiate(Resources.Load("_SailorModel"));
		CabinManager.GetInstance().CreateModel();
		SailorManager.GetInstance().CreateModel();
		UIManager.GetInstance().DelayEnable2DCamera();
		FishRankManager.GetInstance().CheckFinishCommit();
	}
	
	public override void OnPreUnLoad(HTScene nextScene) {
		base.OnPreUnLoad(nextScene);
		CabinManager.GetInstance().ReleaseModel();
		SailorManager.GetInstance().ReleaseModel();
		GameManager.GetInstance().ShipSceneOut();
		AudioManager.GetInstance().PauseMusic();
		RuntimeAtlasManager.GetInstance().ClearAll();
		SailFactory.GetInstance().ClearCacheTextures();
	}
	
	public override void OnPostUnLoad() {
		base.OnPostUnLoad();
	}
}
