/*
 * Drives the replay of a recorded battle and what follows it. DoReplay stores the BattleParams and
 * starts DoReplayImpl, which waits for models, builds a new scene and two routes, replays each log
 * through a BattlePlayer, and ends in OnFinishPlay, which leads to the treasure box or the prize
 * panel. The replay loop writes flags into the shared battleParams_, and the query methods read
 * those flags. curScene_ is set only by CreateScene, so the treasure, effect and banner methods
 * need a replay to have started.
 */
using System.Collections;
using UnityEngine;

public class BattleManager : MonoBehaviour
{
	[System.NonSerialized]
	private static BattleManager instance_;

	public GameObject sceneObj;
	public string routeFolderPath = "WareFare/scene/Route";
	public GameObject attackPlayerShip;
	public GameObject defendPlayerShip;
	public float replaySpeedRatio;
	public float fastReplaySpeedRatio;
	public Transform seaFollow;
	public GameObject cameraNode;
	public FlickerAnimation flickerAnim;
	public BoxCollider treasureArea;
	public int turnsPerTreasure = 2;
	public int delayTreasureTurns2 = 4;
	public BattleNo1BannerTex bannerTex;
	public GameObject preShipSurfReplace;
	public AnimationClip attackDieAnim; // play animation when die
	public AnimationClip defendDieAnim;
	public AnimationClip critCameraAnim;
	public float maxFetchNo1Time = 1.5f;
	public GameObject preTreasureBoxObj;

	private BattleParams battleParams_;
	
	private BattleSceneManager curScene_;
	private float startFetchTime_;
	private bool isPass_;

	/// <summary>
	/// Wraps a C# delegate as a Boo ICallable so that lambdas can be passed to the socket and panel
	/// APIs; Call forwards the args and always returns null.
	/// </summary>
	private class CallbackAdapter : Boo.Lang.ICallable
	{
		private System.Action<object[]> handler_;

		public CallbackAdapter(System.Action<object[]> handler)
		{
			handler_ = handler;
		}

		public object Call(object[] args)
		{
			handler_(args);
			return null;
		}
	}

	public void Awake()
	{
		if (instance_ != null)
		{
			Debug.Log("Constructor twice!!!" + gameObject.name);
		}
		instance_ = this;
	}
	
	public static BattleManager GetInstance()
	{
		return instance_;
	}

	public float GetReplaySpeedRatio(bool isFast)
	{
		return isFast ? fastReplaySpeedRatio : replaySpeedRatio;
	}

	public void PlayCritShock()
	{
		cameraNode.transform.animation.Play(critCameraAnim.name);
		flickerAnim.Play();
	}

	private Vector3 GetTreasurePosition()
	{
		// Picks a random local point inside the box: each axis of center is shifted by up to half
		// the size, so a size.x of 10 gives an x offset between -5 and 5.
		Vector3 pos = treasureArea.center;
		pos.x += Random.Range(-treasureArea.size.x /2, treasureArea.size.x / 2);
		pos.y += Random.Range(-treasureArea.size.y /2, treasureArea.size.y / 2);
		pos.z += Random.Range(-treasureArea.size.z /2, treasureArea.size.z / 2);
		// turn local position to world position
		pos = treasureArea.transform.TransformPoint(pos);
		pos.y = -0.165f;
		return pos;
	}

	public BattleTreasureBehavior GeneratorTreasure(BattleTreasureInfo treasureInfo)
	{
		// get a random treasure gameobject
		GameObject pre_treasure = curScene_.preTreasureObjs[Random.Range(0, curScene_.preTreasureObjs.Length)];
		// Integer Random.Range excludes its max, so the index runs from 0 to Length-1, and
		// preTreasureObjs needs at least one entry.
		GameObject go = (GameObject)Instantiate(pre_treasure);
		BattleTreasureBehavior behavior = go.GetComponent<BattleTreasureBehavior>();
		behavior.Init(treasureInfo, GetTreasurePosition());
		return behavior;
	}

	public GameObject GetShipDieEffect()
	{
		return curScene_.shipFailEffect;
	}

	public GameObject GetTrailEffect()
	{
		return curScene_.trailEffect;
	}

	public IEnumerator PlayDieCameraAnim(bool isDefend)
	{
		cameraNode.transform.animation.Play(isDefend ? defendDieAnim.name : attackDieAnim.name);
		// Waits for the chosen clip's length, so a caller yielding on this coroutine resumes when
		// the camera move ends.
		yield return new WaitForSeconds(isDefend ? defendDieAnim.length : attackDieAnim.length);
	}

	public void AssignLeaderInfo()
	{
		// Can run twice per replay. DoReplayImpl calls it right after starting a fetch, while
		// leaderJson_ is still empty, which hides the banner; OnFetchRanks calls it again once a
		// timely reply fills leaderJson_.
		JsonValue leaderJson = battleParams_.leaderJson_;
		// no leader info
		if (leaderJson == null || leaderJson.IsNull())
		{
			curScene_.banner.gameObject.SetActive(false);
			StartCoroutine(GetInstance().bannerTex.DelayCloseCamera(0.4f));
		}
		else
		{
			curScene_.banner.gameObject.SetActive(true);
			curScene_.banner.Create(leaderJson);
		}
	}

	private void FetchArenaLeader()
	{
		// Only the arena and rob sources get a value; any other source leaves cmdType at -1, and
		// the banner is just hidden.
		int cmdType = -1;
		if (battleParams_.battleSourceType_ == BattleSourceType.arena)
		{
			cmdType = 1044;
		}
		else if(battleParams_.battleSourceType_ == BattleSourceType.rob)
		{
			cmdType = 1403;
		}

		if (cmdType == -1)
		{
			curScene_.banner.gameObject.SetActive(false);
		}
		else
		{
			// Asks for one entry starting at index 0, without blocking and without the global
			// handler; the reply is routed to OnFetchRanks.
			SocketNetCommand networkCmd = new SocketNetCommand((short)cmdType, new CallbackAdapter(args => OnFetchRanks((JsonValue)args[0])));
			networkCmd.AddField("start", 0);
			networkCmd.AddField("num", 1);
			networkCmd.SetIsBlock(false);
			networkCmd.SetDoGlobalHandle(false);
			SocketManager.GetInstance().Send(networkCmd);
			startFetchTime_ = Time.time;
		}
	}

	private void OnFetchRanks(JsonValue json)
	{
		float delayTime = Time.time - startFetchTime_;
		// Late replies are dropped. A request sent at 10.0 and answered at 11.7 took 1.7, which is
		// above the default 1.5, so the banner keeps what the earlier AssignLeaderInfo set.
		if (delayTime > maxFetchNo1Time)
		{
			Debug.Log("time is up ");
			return;
		}
		JsonValue infosJson = json.Get("infos");
		battleParams_.leaderJson_ = infosJson.Get(0);
		AssignLeaderInfo();
	}

	public BattleParams GetBattleParams()
	{
		return battleParams_;
	}

	// To be overrided
	protected virtual void OnFinishPlay()
	{
		// close battle UI first
		UIManager.GetInstance().CloseAllUI();
		if (battleParams_.IsTreasure())
		{
			OnShowTreasureBox();
		}
		else{
			OpenWarPrize();
		}
	}

	public void OnShowTreasureBox()
	{
		// The box appears only for a win outside video mode, and its finish callback opens the
		// prize panel. ReplayAgain sets isVideo_, so replays skip the box.
		if (battleParams_.isWin_ && !battleParams_.isVideo_)
		{
			RewardInfo reward = new RewardInfo();
			reward.Init(battleParams_.battleData_);
			WarTreasureBoxPanel panel = WarTreasureBoxPanel.Create(preTreasureBoxObj, reward);
			panel.SetFinishCallback(new CallbackAdapter(args => OpenWarPrize()));
		}
		else
		{
			OpenWarPrize();
		}
	}

	private void OpenWarPrize()
	{
		RewardInfo reward = new RewardInfo();
		reward.Init(battleParams_.battleData_);
		WarPrizeController.Create(battleParams_.isWin_, reward);
	}

	public bool DoReplay(BattleParams battleParams)
	{
		battleParams_ = battleParams;
		JsonValue battleLogs = GetBattleLogs();
		// battleParams_ is already replaced even when this returns false without starting a
		// replay.
		if (battleLogs.GetLength() <= 0)
		{
			return false;
		}

		StartCoroutine(DoReplayImpl());
		return true;
	}

	public IEnumerator DoReplayImpl()
	{
		// wait for prepare basic model
		while (!GameManager.GetInstance().IsModelFinished())
		{
			// A value that is not a yield instruction resumes the coroutine on the next frame, so
			// this polls once per frame.
			yield return 2;
		}

		RouteNamePair routePair = CreateScene();
		GameObject defendRouteObj = (GameObject)Instantiate(Resources.Load(routeFolderPath + routePair.defendRoutePath_));
		RouteInScene defendRoute = defendRouteObj.GetComponent<RouteInScene>();
		GameObject attackRouteObj = (GameObject)Instantiate(Resources.Load(routeFolderPath + routePair.attackRoutePath_));
		RouteInScene attackRoute = attackRouteObj.GetComponent<RouteInScene>();
		// no top1 is returned in battle_data, try fetch
		if (battleParams_.leaderJson_ == null || battleParams_.leaderJson_.IsNull())
		{
			Debug.Log("fetch leader info ");
			FetchArenaLeader();
		}
		AssignLeaderInfo();
		battleParams_.isFirstField_ = true;
		JsonValue battleLogs = GetBattleLogs();
		JsonValue iconsJson = battleLogs.Get(0).Get("icons");
		BattlePlayer battlePlayer = BattlePlayer.Create(attackRoute, defendRoute, iconsJson);
		for (int i = 0; i < battleLogs.GetLength(); ++i)
		{
			JsonValue battleLog = battleLogs.Get(i);
			battlePlayer.StartGame(battleLog);
			// isLastGame_ is set before the last log is replayed, so code running during that
			// replay sees it.
			if (i == battleLogs.GetLength()-1)
			{
				battleParams_.isLastGame_ = true;
			}
			yield return StartCoroutine(battlePlayer.Replay());
			battleParams_.isFirstField_ = false;
			// These flags change after each replay. While log i plays, isFirstField_ is true only
			// for i = 0, and isLastAttackWin_ holds log i-1's result (isWin above 0).
			battleParams_.isLastAttackWin_ = battleLog.Get("isWin").GetInt() > 0;
		}
		battlePlayer.End();
		OnFinishPlay();
	}

	public void ReplayAgain()
	{
		// Restarts from the stored battleParams_ without DoReplay's check on the log count.
		battleParams_.isVideo_ = true;
		battleParams_.NewBattle();
		StartCoroutine(DoReplayImpl());
	}

	public JsonValue GetBattleLogs()
	{
		return battleParams_.battleData_.Get("log");
	}

	private RouteNamePair CreateScene()
	{
		GameObject go = sceneObj;
		DestroyObject(go);
		ScenePair scence = null;
		scence = BattleSceneFactory.GetInstance().GetArenaBattleScene();
		go = (GameObject)Instantiate(scence.sceneObj_);
		curScene_ = go.GetComponent<BattleSceneManager>();
		sceneObj = go;
		// Picks one route pair at random; it names the attack and defend route prefabs that are
		// loaded next.
		int index = Random.Range(0, scence.routeObjs_.Length);
		return scence.routeObjs_[index];
	}

	public void SetIsPass(bool isPass)
	{
		isPass_ = isPass;
	}

	public bool IsPass()
	{
		return isPass_;
	}

	public bool IsFirstField()
	{
		return battleParams_.isFirstField_;
	}

	public bool IsLastAttackWin()
	{
		return battleParams_.isLastAttackWin_;
	}

	public bool IsLastGame()
	{
		return battleParams_.isLastGame_;
	}
}
