/*
 * Runs one fishing session as a scene singleton. BaseInit loads the fish, scene and cannon
 * settings for the chosen scene. StartGame or ContinueGame then creates the FishInfo record and
 * starts the background and spawn coroutines, and Update counts down the time. Shots, catches and
 * treasure drops update FishInfo through this class, which saves it to a log file per user and
 * scene. The session ends through CommitImpl, which hands FishInfo to the finish callback or
 * clears the log; Init must run before a game starts, since sceneId_ and the configs feed
 * everything else.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FishManager : MonoBehaviour 
{
	public FishGroupManager groupManager_;
	public FishPathManager pathManager_;
	public FishPanelController fishController_;
	public Camera uiCamera_;
	public Transform toolHolder_;
	public Transform fishHolder_;
	public GameObject[] fishBacks_;
	public Vector2 depthRange_ = new Vector2();

	public float backZDepth_;
	public GameObject preFishTipEffect_;

	[System.NonSerialized]
	static FishManager instance_;
	[System.NonSerialized]
	const string FISH_CONFIG_PATH = "GameConfigFish";
	[System.NonSerialized]
	const string FISH_SCENE_CONFIG_PATH = "GameConfigFishScene";

	float curDepth_;

	/// <summary>
	/// Keyed by fish id, holding only the fish whose config sceneId matches sceneId_.
	/// </summary>
	System.Collections.Generic.Dictionary<int, FishConfig> fishConfigMap_ = new System.Collections.Generic.Dictionary<int, FishConfig>();
	FishConfig fishDefaultConfig_;
	FishSceneConfig fishSceneConfig_ = new FishSceneConfig();
	FishCannonConfig fishCannonConfig_ = new FishCannonConfig();
	/// <summary>
	/// Cumulative spawn weights in config order; fishProCount_ holds the last total and is the
	/// upper bound of the spawn roll.
	/// </summary>
	System.Collections.Generic.List<RatePair> fishRates_ = new System.Collections.Generic.List<RatePair>();
	float fishProCount_;

	FishInfo fishInfo_;
	GameObject back_;
	
	int sceneId_;
	string userId_;
	Boo.Lang.ICallable finishCallback_;
	FishRankData fishRankData_;

	System.Collections.Generic.Queue<long> treasureIds_ = new System.Collections.Generic.Queue<long>();
	bool isSuccessFish_;

	/// <summary>
	/// Starts true, so Update and AutoGenFish do nothing until a game starts.
	/// </summary>
	bool isPause_ = true;

	/// <summary>
	/// Adapts a JsonValue action to the callable the socket command takes; the first argument is
	/// passed if it is a JsonValue, otherwise null.
	/// </summary>
	class JsonCallback : Boo.Lang.ICallable
	{
		System.Action<JsonValue> action_;

		public JsonCallback(System.Action<JsonValue> action)
		{
			action_ = action;
		}

		public object Call(object[] args)
		{
			action_(args != null && args.Length > 0 ? args[0] as JsonValue : null);
			return null;
		}
	}

	public virtual void Awake ()
	{
		// A second Awake replaces the stored instance and only logs.
		if(instance_ != null)
			Debug.Log("Constructor twice!!!" + gameObject.name);
		instance_ = this;
		curDepth_ = depthRange_.x;
	}

	public static FishManager GetInstance()
	{
		return instance_;
	}

	public virtual void StartGame (JsonValue json)
	{
		// FishInfo must exist before the panel's StartGame, which reads its score and bullets.
		fishInfo_ = new FishInfo();
		fishInfo_.Init(fishSceneConfig_, json.Get("id").GetString(),fishCannonConfig_.caughtRate_);
		fishController_.StartGame();
		StartCoroutine(DelayCompute());	
		StartCoroutine(AutoGenFish());
		isPause_ = false;	

		// Treasure ids come from the same start reply, and the new state is written to the log
		// right away.
		OnGetTreasures(json);
		Save();
	}

	public virtual void ContinueGame (JsonValue fishJson)
	{
		fishInfo_ = new FishInfo();
		fishInfo_.Load(fishJson);
		// A saved record from another scene is rejected with an error log, and the game stays
		// paused.
		if(fishInfo_.GetSceneId() != sceneId_)
			Debug.LogError("the player make a fake fish info ");
		else{
			fishController_.StartGame();
			StartCoroutine(DelayCompute());
			StartCoroutine(AutoGenFish());
			isPause_ = false;
		}
	}

	public virtual void Init (int sceneId, string userId)
	{
		sceneId_ = sceneId;
		userId_ = userId;
		BaseInit();
	}

	public virtual void BaseInit ()
	{
		JsonValue json = HTUtility.LoadJsonConfig(FISH_CONFIG_PATH).Get("root");
		fishConfigMap_.Clear();
		fishRates_.Clear();
		float pro = 0;
		for(int i = 0; i < json.GetLength(); i++)
		{
			JsonValue fishConfig = json.Get(i);
			int sceneId = fishConfig.Get("sceneId").GetInt();
			if(sceneId != sceneId_)
			{
				continue;
			}
			FishConfig config = new FishConfig();
			config.Init(fishConfig);
			fishConfigMap_[config.id_] = config;
			pro += config.genRate_;
			// Example: genRate values 2, 3 and 5 give cumulative pairs 2, 5 and 10, with 10 stored
			// as the total.
			fishRates_.Add(new RatePair(config.id_,pro));
		}
		fishProCount_ = pro;
		// The scene's configs must include fish id 2, or this indexer throws; that config is the
		// fallback for unknown ids.
		fishDefaultConfig_ = fishConfigMap_[2];

		JsonValue sceneJson = HTUtility.LoadJsonConfig(FISH_SCENE_CONFIG_PATH).Get("root");
		for(int i = 0; i < sceneJson.GetLength(); i++)
		{
			JsonValue config = sceneJson.Get(i);
			int sceneId = config.Get("sceneId").GetInt();
			if(sceneId != sceneId_)
			{
				continue;
			}
			fishSceneConfig_ = new FishSceneConfig();
			fishSceneConfig_.Init(config);
			fishCannonConfig_ = new FishCannonConfig();
			fishCannonConfig_.Init(config);
			// Only the first scene entry matching sceneId_ is used; if none matches, the earlier
			// scene and cannon configs stay.
			break;
		}
	}

	public virtual void Save ()
	{
		// Nothing is written once the time has run out.
		if(fishInfo_.IsNoTime())
			return;

		JsonValue json = new JsonValue();
		json.Add("root",fishInfo_.Save());
		HTUtility.WriteJsonToFile(json,GlobalConfig.GetFishLogPath(userId_,sceneId_));
	}

	public virtual void SaveNull ()
	{
		// Writes an empty JSON object to the log, clearing any saved session.
		JsonValue json = new JsonValue();
		HTUtility.WriteJsonToFile(json,GlobalConfig.GetFishLogPath(userId_,sceneId_));
	}

	public virtual void SetCallback (Boo.Lang.ICallable callback)
	{
		finishCallback_ = callback;
	}

	public virtual void SetRankData (FishRankData fishRankData)
	{
		fishRankData_ = fishRankData;
	}

	public virtual FishRankData GetRankData ()
	{
		return fishRankData_;
	}

	public virtual void Update ()
	{
		if(!isPause_ && fishInfo_ != null && !fishInfo_.IsFinish())
		{
			fishInfo_.CutDownTime(Time.deltaTime);
			fishController_.AssignTime();
			// The game pauses before committing, so this branch and spawning stop first.
			if(fishInfo_.IsNoTime())
			{
				Pause (true);
				CommitImpl ();
			}
		}
	}

	public virtual void Pause (bool isPause)
	{
		isPause_ = isPause;
		if(isPause)
		{
			iTween.Pause();
		}
		else{
			iTween.Resume();
		}
	}

	IEnumerator DelayCompute()
	{
		// Yielding an integer waits one frame.
		yield return 5;
		// The prefab is indexed by sceneId_ minus one, so scene ids start at 1.
		back_ = HTUtility.BuildPrefab(fishBacks_[sceneId_-1],toolHolder_);
		UIAnchor anchor = back_.GetComponent<UIAnchor>();
		// Converts the world height backZDepth_ into the tool holder's local space and pins the
		// anchor's Z to it.
		Vector3 zPos = toolHolder_.InverseTransformPoint(new Vector3(0,backZDepth_,0));
		anchor.fixedZ = zPos.z;
	}

	void OnGetTreasures (JsonValue json)
	{
		JsonValue array = json.Get("ids");
		// A reply without ids leaves the earlier queue untouched.
		if(array.IsNull())
			return;

		treasureIds_.Clear();
		for(int i = 0; i < array.GetLength(); i++)
			treasureIds_.Enqueue(array.Get(i).GetLong());
	}
	
	IEnumerator AutoGenFish()
	{
		while(true){
			// While paused it checks again every frame; otherwise it spawns a group and then waits
			// the scene's generation interval.
			if(!isPause_)
			{
				GetInstance().GenFishGroup();
				yield return new WaitForSeconds(fishSceneConfig_.generateTime_);
			}
			else{
				yield return 1;
			}
		}
	}

	public virtual FishGroup GenFishGroup ()
	{
		// Picks the first pair whose cumulative rate exceeds the roll: with totals 2, 5 and 10, a
		// roll of 4.2 gives the second fish; the first id is the fallback.
		float rP = Random.Range(0f,fishProCount_);
		int id = fishRates_[0].id_;
		foreach(RatePair pair in fishRates_)
		{
			if(rP < pair.rate_)
			{
				id = pair.id_;
				break;
			}
		}

		GameObject goFishGroup = groupManager_.GetGroup(id);
		FishGroup fishGroup = goFishGroup.GetComponent<FishGroup>();
		goFishGroup.transform.parent = fishHolder_;
		fishGroup.StartSwim(pathManager_.GetPath(),curDepth_);

		// Each group swims at the current depth, then the next depth moves down by its Z size and
		// wraps to depthRange_.x once below depthRange_.y: with x 0, y -10 and size 4 this gives
		// 0, -4, -8, then -12 resets to 0.
		curDepth_-=fishGroup.GetZSize();
		curDepth_ = curDepth_ >= depthRange_.y ? curDepth_ : depthRange_.x;
		return fishGroup;
	}

	public virtual FishSceneConfig GetFishSceneConfig ()
	{
		return fishSceneConfig_;
	}

	public virtual FishCannonConfig GetFishCannonConfig ()
	{
		return fishCannonConfig_;
	}
	public virtual float GetCannonRate ()
	{
		return fishInfo_.GetCannonRate();
	}

	public virtual int GetSceneId ()
	{
		return sceneId_;
	}

	public virtual float GetSceneRate ()
	{
		// Damping factor divided by score, capped at the cannon rate: damping 100 and score 400
		// give 0.25 under a rate of 0.5. A score of 0 with a positive factor gives infinity, so
		// the cannon rate is returned.
		return Mathf.Min(fishSceneConfig_.sceneDampFactor_/(1.0f * fishInfo_.GetScore()), fishInfo_.GetCannonRate());
	}

	public virtual FishPanelController GetFishController ()
	{
		return fishController_;
	}

	public virtual Camera GetCamera ()
	{
		return uiCamera_;
	}

	public virtual Transform GetFishHolder ()
	{
		return fishHolder_;
	}

	public virtual Transform GetToolHolder ()
	{
		return toolHolder_;
	}

	public virtual FishInfo GetFishInfo ()
	{
		return fishInfo_;
	}

	public virtual GameObject GetPreFishTipEffect ()
	{
		return preFishTipEffect_;
	}

	public virtual FishConfig GetFishConfig (int id)
	{
		// Unknown ids log and fall back to the id 2 config.
		if(fishConfigMap_.ContainsKey(id))
			return fishConfigMap_[id];

		Debug.Log("no fish configf found error "+id);
		return fishDefaultConfig_;
	}

	public virtual float GetSceneSpeedRate ()
	{
		return fishSceneConfig_.sceneSpeedRate_;
	}

	public virtual void CaughtFish (Fish fish)
	{
		FishConfig fishConfig = GetFishConfig(fish.id_);
		fishInfo_.IncFishCount(fish.id_);

		// The score before the addition is kept so the coin animation starts from the old value.
		int player = fishInfo_.GetScore();
		fishInfo_.AddScore(fishConfig.score_);
		fishController_.AddCoin(player,fishConfig.score_);

		// A treasure can drop only while the record still allows treasures and server ids remain.
		// Each drop uses the fish's treasureRate_ as a chance against a value from 0 to 1 and
		// consumes one id.
		if(fishInfo_.GetTreasureCount() > 0 && treasureIds_.Count > 0)
		{
			if(fishConfig.treasureRate_ > Random.value){
				long treasureId = treasureIds_.Dequeue();

				FetchTreasure(treasureId);
				fishInfo_.DecTreasureCount();
			}
		}
	}

	void FetchTreasure(long treasureId)
	{
		// Non-blocking request without global handling; a success reply updates currency and a
		// failure reply is ignored.
		SocketNetCommand command = new SocketNetCommand(NetProtocol.ON_FISH_OPEN_TREASURES,new JsonCallback(OnResponseTreasure),new JsonCallback(OnResponseTreasureFail));
		command.AddField("id",treasureId);
		command.SetIsBlock(false);
		command.SetDoGlobalHandle(false);
		SocketManager.GetInstance().Send(command);
	}
	public virtual void OnResponseTreasure (JsonValue json)
	{
		NetUtility.ProcessCurrency(json,true);
	}

	public virtual void OnResponseTreasureFail (JsonValue json)
	{
	}

	public virtual void Shoot ()
	{
		fishInfo_.DecBullets();
		// When this shot finishes the game, DelayFinish commits after two seconds.
		if(fishInfo_.IsFinish())
			StartCoroutine(DelayFinish());
	}

	public virtual IEnumerator DelayFinish ()
	{
		yield return new WaitForSeconds(2);
		CommitImpl();
		// Commits again every five seconds until SetIsSuccesFish marks the result as accepted.
		while(true)
		{
			yield return new WaitForSeconds(5);
			if(!isSuccessFish_)
				CommitImpl();
			else
				break;
		}
	}

	public virtual void SetIsSuccesFish ()
	{
		isSuccessFish_ = true;
	}

	public virtual void CommitImpl ()
	{
		// With a callback, the FishInfo is handed over; without one, the log is emptied and
		// fishInfo_ becomes null.
		if(finishCallback_ != null)
			finishCallback_.Call(new object[]{fishInfo_});
		else{
			SaveNull();
			fishInfo_ = null;
		}
	}
	public virtual int GetRemainTime ()
	{
		return fishInfo_.GetRemainTime();
	}
}
