/*
 * Keeps one scene manager alive across levels, tracks the current and the waiting scene, and
 * drives each change. LoadScene either jumps to the Loading level or runs LoadSceneAsync.
 * LoadSceneAsync calls the old scene's OnPreUnLoad and the new scene's OnPreLoad, loads the level,
 * then runs OnPostLoad to fire the remaining hooks, promote the waiting scene and free unused
 * assets. The manager also handles app pause and quit, and resyncs time and basic player data with
 * the server on return.
 */
using System.Collections;
using System;
using UnityEngine;

[Serializable]
public class HTSceneManager : MonoBehaviour
{
	public const string SCENE_STARTUP = "StartupScene";
	public const string SCENE_LOADING = "Loading";
	public const string SCENE_LOAD_SCENE = "LoadScene";
	public const string SCENE_SHIP_INSIDE = "ShipInside";
	public const string SCENE_ON_BATTLE = "OnBattle";
	public const string SCNEE_FISH = "Fish";
	
	//当前场景
	private HTScene curScene_;		
	// 等待载入的场景, 当该场景未载入成功前为空
	private HTScene sceneToWait_;
	
	private bool isLoadingScene_;
	
	[NonSerialized]
	private static HTSceneManager instance_;
	
	//获取全局唯一的场景管理器
	public static HTSceneManager GetInstance()
	{
        return instance_;                             
	}
	
	public virtual void Awake()
	{
		// GetInstance returns null until this object's Awake has run.
		instance_ = this;
		// A plain HTScene named StartupScene is the first curScene_, so the first change has a
		// scene to call OnPreUnLoad and OnPostUnLoad on.
		HTScene startupScene = new HTScene();
		startupScene.Init(SCENE_STARTUP);

		curScene_ = startupScene;
		
		DontDestroyOnLoad (gameObject);
		
		isLoadingScene_ = false;
	}

	public virtual void Start () 
	{

	}
	
	public virtual bool IsLoadingScene()
	{
		return isLoadingScene_;
	}
	
	public virtual void SetLoadingScene(bool val)
	{
		isLoadingScene_ = val;
	}
	
	public virtual HTScene GetCurrentScene()
	{
		// While a load is in progress, the scene being loaded is reported as current, not the one
		// still on screen.
		return isLoadingScene_ ? sceneToWait_ : curScene_;
	}
	
	
	public virtual HTScene GetLoadingScene()
	{
		// Returns curScene_, which during a load is still the scene being left.
		return curScene_;
	}
	
	
	public virtual void SetWaitScene(HTScene scene)
	{
		sceneToWait_ = scene;
	}
	
	// 获取等待加载成功的场景
    public virtual HTScene GetWaitScene()
    {
        return sceneToWait_;                                  
    }
	
	// 加载完成后调用此方法
	public virtual void LoadFinished()
	{
		curScene_ = sceneToWait_;
		SetLoadingScene(false);
	}
	
	// 切换场景
    public virtual void LoadScene(HTScene scene)
    {
		sceneToWait_ = scene;
		SetLoadingScene(true);
		// Scenes not flagged load-direct only switch to the Loading level here; sceneToWait_ and
		// the loading flag stay set until LoadFinished runs.
		if (!scene.IsLoadDirect()) {
			Application.LoadLevel( SCENE_LOADING );
		}
		else {
			StartCoroutine(LoadSceneAsync(scene));
		}
    }
	
	public virtual IEnumerator LoadSceneAsync( HTScene scene) 
	{
		// The old scene's pre-unload runs before the new scene's pre-load, and both run before the
		// level load starts.
		curScene_.OnPreUnLoad(scene);
		scene.OnPreLoad();
		
		sceneToWait_ = scene;
		AsyncOperation isDone = Application.LoadLevelAsync(scene.GetName());
		yield return isDone;
		StartCoroutine(OnPostLoad());
	}
	
	public virtual IEnumerator OnPostLoad()
	{
		// curScene_ is still the old scene here. That is why it gets OnPostUnLoad and is passed as
		// lastScene, before LoadFinished replaces it.
		curScene_.OnPostUnLoad();
		sceneToWait_.OnPostLoad(curScene_);
		//更改当前场景状态，并等待下一幕呈现
		LoadFinished();
		Debug.Log("[HTSceneManager] UnloadUnusedAssets Begin");
		// Yielding a plain value waits one frame, so asset unloading and the collection each start
		// a frame after the step before.
		yield return 2;
		Debug.Log("[HTSceneManager] UnloadUnusedAssets .....");
		Resources.UnloadUnusedAssets();
		yield return 2;
		GC.Collect();
		Debug.Log("[HTSceneManager] UnloadUnusedAssets End");
	}
	

	public virtual void OnBackgroundImpl( bool isBackground )
	{
		// The platform is paused on every background event, even before the game model is ready.
		if (isBackground) {
			GamePlatform.GetInstance().Pause();
		}
		
		if (GameManager.GetInstance() == null || !GameManager.GetInstance().IsModelFinished()) {
			return;
		}		
		
		if (isBackground) {
			Debug.Log("[HTSceneManager] Enter Background");
			SocketManager.GetInstance().OnEnterBackground();
		}
		else {
			Debug.Log("[HTSceneManager] Recovery from Background");
			SocketManager.GetInstance().OnRecoveryFromBackground();
			// Test players and a game already in pause skip resync. Otherwise the lock taken here
			// is released only in SyncBasicOver, at the end of the time-sync then login-sync
			// chain.
			if (!PlayerInfo.GetInstance().IsTest() && !GameManager.GetInstance().IsInPause()) {
				GameManager.GetInstance().LockRecoveryFromBackground();
				if (!GamePlatform.GetInstance().IsLogined()) {
					GamePlatform.GetInstance().Login();
				}
				SocketNetCommand command = new SocketNetCommand(NetProtocol.ON_SYNC_TIME, CallableAdapter.Create<JsonValue>(OnPauseLoginOver));
				SocketManager.GetInstance().Send(command);
			}
		}
	}
	
	public virtual void OnPauseLoginOver(JsonValue jsonData)
	{
		// "tc" is optional; the current time is set only when the reply carries it.
		if (!jsonData.Get("tc").IsNull()) {
			long time = jsonData.Get("tc").GetLong();
			GameManager.GetInstance().SetCurrentTime(time);			
		}

		SyncBasicData();
	}
	
	public virtual void SyncBasicData()
	{
		SocketNetCommand command = new SocketNetCommand(NetProtocol.ON_LOGIN, CallableAdapter.Create<JsonValue>(SyncBasicOver));
		SocketManager.GetInstance().Send(command);
	}
	
	public virtual void SyncBasicOver(JsonValue json)
	{
		PlayerInfo.GetInstance().LoadBasic(json);
		PlayerInfo.GetInstance().LoadedPostInit();
		GiftManager.GetInstance().Pull();
		GameManager.GetInstance().UnLockRecoveryFromBackground();
		TaskManager.GetInstance().ProcessAllTask();
	}
	
	public virtual void OnApplicationPause (bool pause)
	{
		OnBackgroundImpl(pause);
	}
	
	public virtual void OnApplicationQuit ()
	{
		// Quitting is handled the same as entering the background.
		OnBackgroundImpl(true);
	}
}
