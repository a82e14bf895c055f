/*
 * Runs the startup sequence as an object that survives the first scene change. Start initializes
 * the managers in order, raises the stored game version, and sends a non-blocking request for the
 * server list. Success and failure both move the state to InitSDK. Update then steps through
 * states: it waits for the platform SDK, starts loading LoadScene asynchronously, runs the scene
 * hooks when loading is done, and destroys itself a second later.
 */
using System;
using UnityEngine;

[Serializable]
public class SystemStartup : MonoBehaviour
{
	private State state_;
	private float stayTime_;
	private AsyncOperation loadValue_;
	private HTScene curScene_;
	private HTScene nextScene_;
	public virtual void Start()
	{
		Holoville.HOTween.HOTween.Init(true);
		ApplicationManager.GetInstance().Init();
		GamePlatform.GetInstance().Init();
		LanguageManager.GetInstance().FetchLanguage();
		LanguageManager.GetInstance().Init();
		SessionManager.GetInstance().Init();
		SocketManager.GetInstance().Init();
		// Runs after SessionManager.Init so the stored version is known; a version below 27,
		// including the default 0, is raised to 27 and saved before the configs are removed.
		if (SessionManager.GetInstance().GetGameVersion() < 27)
		{
			SessionManager.GetInstance().SetGameVersion(27);
			SessionManager.GetInstance().Save();
			HTUtility.RemoveConfigs();
		}
		state_ = State.Prepare;
		// Keeps this object alive through the level load so Update can finish the handoff.
		DontDestroyOnLoad(gameObject);
		GetServerList();
		SetSystemQuality();
	}



	private void SetSystemQuality()
	{
	}



	public virtual void Update()
	{
		switch (state_)
		{
			case State.Prepare:
				break;
			case State.InitSDK:
				if (GamePlatform.GetInstance().IsInitSDK())
				{
					EnterLoadScene();
				}
				break;
			case State.Loading:
				// The post hooks run only after the async load reports done, and the outgoing
				// scene is passed to the new one.
				if (loadValue_ != null && loadValue_.isDone)
				{
					curScene_.OnPostUnLoad();
					nextScene_.OnPostLoad(curScene_);
					HTSceneManager.GetInstance().LoadFinished();
					Instantiate(Resources.Load("_GlobalPreLoadScene"));
					state_ = State.Loaded;
				}
				break;
			case State.Loaded:
				stayTime_ += Time.deltaTime;
				// stayTime_ adds up frame times, so the object is destroyed once at least one
				// second has passed in Loaded.
				if (stayTime_ >= 1)
				{
					Destroy(gameObject);
					UIManager.GetInstance().UnloadUnusedAssets();
				}
				break;
			default:
				break;
		}
	}



	private void EnterInitSDK()
	{
		state_ = State.InitSDK;
	}



	private void EnterLoadScene()
	{
		nextScene_ = new LoadScene();
		nextScene_.Init();
		// The wait scene is registered and the current scene captured before the pre-unload and
		// pre-load hooks run; Update later reads these same fields.
		HTSceneManager.GetInstance().SetWaitScene(nextScene_);
		loadValue_ = Application.LoadLevelAsync(nextScene_.GetName());
		curScene_ = HTSceneManager.GetInstance().GetCurrentScene();
		curScene_.OnPreUnLoad(nextScene_);
		nextScene_.OnPreLoad();
		state_ = State.Loading;
	}



	private void GetServerList()
	{
		SocketNetCommand socketNetCommand = new SocketNetCommand(NetProtocol.ON_GET_SERVERS, new ActionCallable(GetServerSuccess), new ActionCallable(GetServerFail));
		socketNetCommand.SetIsBlock(false);
		// Host and port are literals equal to SystemConstant.SLB_HOST and SLB_PORT.
		socketNetCommand.SetHost("203.0.113.10");
		socketNetCommand.SetPort(2234);
		socketNetCommand.UnAddGID();
		socketNetCommand.AddField("nSign", SessionManager.GetInstance().GetSign());
		socketNetCommand.AddField("lang", LanguageManager.GetInstance().GetLanguage());
		socketNetCommand.AddField("version", "1.5");
		SocketManager.GetInstance().Send(socketNetCommand);
	}



	private void GetServerSuccess(JsonValue jsonData)
	{
		if (!jsonData.Get("nSign").IsNull())
		{
			SessionManager.GetInstance().SetSign(jsonData.Get("nSign").GetString());
		}
		if (!jsonData.Get("notice").IsNull())
		{
			SessionManager.GetInstance().SetNotice(jsonData.Get("notice").GetString());
		}
		SessionManager.GetInstance().SetServers(jsonData.Get("areaList"));
		AreaServerInfo areaServerInfo = SessionManager.GetInstance().GetLastLoginServer();
		if (null == areaServerInfo)
		{
			areaServerInfo = SessionManager.GetInstance().GetFirstServer();
		}
		if (null != areaServerInfo)
		{
			SessionManager.GetInstance().SetCurrentServer(areaServerInfo);
			SessionManager.GetInstance().SetShouldLoadServer(false);
		}
		EnterInitSDK();
	}



	private void GetServerFail(JsonValue jsonData)
	{
		EnterInitSDK();
	}
}
