/*
 * Replays a recorded battle log on screen, one event at a time. Create loads the prefab and calls
 * Init, which builds one info-panel performer for each side, keyed by ATTACK_ID and DEFEND_ID.
 * StartGame must run next: it reads the log JSON into ship performers, an event array, a treasure
 * schedule, the turn label and the fast-mode buttons. The Replay coroutine then plays the events
 * in order and waits for each performer to finish. It also honours pause and pass, plays the
 * loser's death, and destroys the ship performers and treasure objects, while End later destroys
 * the info performers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

[System.Serializable]
public class BattlePlayer : UIComponent {
	///<summary>
	///显示战斗时长的文本框
	///</summary>
	public Transform timeTrans_;
	
	/// <summary>
	/// 开启快速战斗的按钮
	/// </summary>
	public GameObject fastBtnObj_;
	/// <summary>
	/// 关闭快速战斗的按钮
	/// </summary>
	public GameObject normalBtnObj_;
	/// <summary>
	/// 跳过战斗的按钮
	/// </summary>
	public GameObject passBtnObj_;
	/// <summary>
	/// 战斗结束动画
	/// </summary>
	public GameObject timeUpObj_;
	///<summary>
	///当前回合数
	///</summary>
	public Transform curTurnTxtTrans_;
	///<summary>
	///最大回合数
	///</summary>
	public Transform limitTurnTrans_;
	
	#region Global Members
	
	/// <summary>
	/// 显示格式，比如说"1 - 20"表示当前回合1，最大回合20
	/// </summary>
	static string LABEL_FORMAT = "{0} - {1}";
	
	/// <summary>
	/// Key read from both the "attack" and "defend" JSON objects; each holds an array of treasure
	/// strings.
	/// </summary>
	static string TREASURES_KEY = "treasures";

	/// <summary>
	/// 攻击方Id
	/// </summary>
	[System.NonSerialized]
	protected const int ATTACK_ID = 1;
	/// <summary>
	/// 防守方Id
	/// </summary>
	[System.NonSerialized]
	protected const int DEFEND_ID = 101;
	
	/// <summary>
	/// Resources path of the prefab that Create instantiates; the prefab must carry a BattlePlayer
	/// component.
	/// </summary>
	[System.NonSerialized]
	protected const string PLAYER_PATH = "WarFare/BattlePlayer";
	
	/// <summary>
	/// 动画开始、结束的等待间隔时长
	/// </summary>
	static float WAIT_TIME = 0.1f;
	
	#endregion 
	
	#region Members
	//动画表演者列表
	protected Dictionary<int, BattlePerformer> shipPerformerMap_ = new Dictionary<int, BattlePerformer>();
	
	//左右战舰动态面板的表演者
	protected Dictionary<int, BattleInfoPerformer> infoPerformerMap_ = new Dictionary<int, BattleInfoPerformer>();
	
	/// <summary>
	/// 宝箱的总数
	/// </summary>
	protected BattleTreasureInfo[] treasureInfos_;
	
	//记录最后一次回合数
	protected int logTurnCount_;
	
	//回合数，然后以此为对称回合（双方奇数回合触发）计算宝箱的开启回合
	protected int treasureTurnCount_;
	
	//战斗事件列表
	protected BattleEvent[] battleLogEvents_;
	
	//该局是赢还是输
	protected bool isWin_;
	
	//战斗参数 
	protected BattleManager battleParams_;
		
	//战斗开始的时间
	int startTime_;
	
	//是否允许快出对方结果
	bool isFast_;
	
	//战斗主动画是否停止
	bool isPause_;
	
	//战斗是否结束（胜利或失败）
	bool isFinish_;
	
	//攻击方战斗路线
	RouteInScene attackRoute_;
	
	//防守方战斗路点
	RouteInScene defendRoute_;
	
	JsonValue iconsJson_;
	
	//当前回合
	int turnCount_;
	
	//总回合
	int limitTurnCount_;
	#endregion
	
	#region Global Methods

	/// <summary>
	/// Re-creates the same containers that the field initializers already build.
	/// </summary>
	public BattlePlayer()
	{
		shipPerformerMap_ = new Dictionary<int, BattlePerformer>();
		
		//左右战舰动态面板的表演者
		infoPerformerMap_ = new Dictionary<int, BattleInfoPerformer>();
		
		treasureObjs = new List<GameObject>();
	}
	
	public static BattlePlayer Create(RouteInScene attackRoute,RouteInScene defendRoute, JsonValue iconsJson)
	{
		// Init runs here, so the routes and the info performers exist before any caller can reach
		// StartGame.
		GameObject obj = (GameObject)GameObject.Instantiate(Resources.Load(PLAYER_PATH));
		
		BattlePlayer lineup = obj.GetComponent<BattlePlayer>() as BattlePlayer;
		lineup.Init(attackRoute,defendRoute, iconsJson);
		return lineup;
	}

	#endregion

	public override void Start ()
	{
		base.Start();
		
		//设置，允许点击屏幕，以快速出战斗结果
		SetIsMaskInput(false);
	}
	
	/// <summary>
	/// 初始化路线
	/// </summary>
	/// <param name="attackRoute">Attack route.</param>
	/// <param name="defendRoute">Defend route.</param>
	public virtual void Init (RouteInScene attackRoute,RouteInScene defendRoute, JsonValue iconsJson)
	{
		attackRoute_ = attackRoute;
		defendRoute_ = defendRoute;
		
		// The first performer gets isRevert and the second gets !isRevert, so under reversal the
		// two sides swap their display flag.
		bool isRevert = false;
		isRevert = BattleManager.GetInstance().GetBattleParams().isRevert_;
		
		BattleInfoPerformer performer = BattleInfoPerformer.Create(this,isRevert,iconsJson.Get("attack"));
		infoPerformerMap_.Add(ATTACK_ID,performer);
		
		performer = BattleInfoPerformer.Create(this, !isRevert, iconsJson.Get("defend"));
		infoPerformerMap_.Add(DEFEND_ID,performer);
	}
	
	/// <summary>
	/// 开始战斗
	/// </summary>
	/// <param name="logJson">Log json.</param>
	public virtual void StartGame (JsonValue logJson)
	{	
		battleParams_ = BattleManager.GetInstance();
		battleParams_.SetIsPass(false);
	
		//是否纵向显示
		bool isRevert = false;
		isRevert = BattleManager.GetInstance().GetBattleParams().isRevert_;
		//是否回放
		bool isVideo = BattleManager.GetInstance().GetBattleParams().isVideo_;
		
		passBtnObj_.SetActive(false);
		if(isVideo)
		{
			passBtnObj_.SetActive(true);
		}
		
        //在引导下，可以手动结束战斗
        if (PlayerInfo.GetInstance().GetQuickEndBattle())
        {
            passBtnObj_.SetActive(true);
        }
		
		// A missing "isWin" defaults to 1, which counts as a win.
		isWin_ = JsonUtility.GetInt(logJson,"isWin",1)>0;
		//反转后，战斗结果对调
		if(isRevert)
		{
			isWin_ = !isWin_;
		}
		
		var attackJson = logJson.Get("attack");
		var defendJson = logJson.Get("defend");

		//攻击方
		InitShip(attackJson,isRevert,ATTACK_ID);
		//防守方
		InitShip(defendJson,!isRevert,DEFEND_ID);
		
		//回合
		var turns = logJson.Get("turns");
		//最后一个回合数
		var turnCount = logJson.Get("count").GetInt();
		// treasureTurnCount_ ends up even after the next line, e.g. count 20 with
		// BattleTreasureTurns[0] 5: 15 is odd, so it becomes 14; count 21 gives 16, which is even,
		// so it also becomes 14.
		treasureTurnCount_ = turnCount - GlobalConfigManager.BattleTreasureTurns[0];
		treasureTurnCount_ = treasureTurnCount_%2!=0?treasureTurnCount_-1:treasureTurnCount_-2;
		// Each entry of "turns" becomes one BattleEvent, and Replay plays them in array order.
		battleLogEvents_ = new BattleEvent[turns.GetLength()];
		for(int i=0;i<turns.GetLength();i++)
		{
			battleLogEvents_[i] = new BattleEvent(turns.Get(i));
		}

		//获得左右两方共掉落的总宝箱数
		var attackTreasureJson = attackJson.Get(TREASURES_KEY);
		// Attacker treasures come first, then defender treasures; the loop below takes them from
		// the front of this list.
		List<string> treasureInfos = new List<string>();
		for(int i=0;i<attackTreasureJson.GetLength();i++)
		{
			treasureInfos.Add(attackTreasureJson.Get(i).GetString());
		}
		var defendTreasureJson = defendJson.Get(TREASURES_KEY);
		for(int i=0;i<defendTreasureJson.GetLength();i++)
		{
			treasureInfos.Add(defendTreasureJson.Get(i).GetString());
		}
		
		//有掉落的宝箱，则进入【掉落策略】
		int totalTreasureCount = Mathf.Min(treasureInfos.Count(),treasureTurnCount_/BattleManager.GetInstance().turnsPerTreasure);
		//为了获得对称的战斗序列，就算是不产生战利品，也要根据GlobalConfigManager.BattleTreasureTurns和回合数计算出战利品的个数
		//所以，重新计算宝箱的数量
		totalTreasureCount = GetTreasureCount(totalTreasureCount);
		Debug.Log(treasureTurnCount_+" treasures Count is "+totalTreasureCount);
		//战斗没有达到宝箱的触发回合，或者是在回放下的话，就不生成宝箱
		if(treasureTurnCount_<1 || isVideo)
		{
			// Both values are zeroed, so no treasure infos are made and GetTreasureTurn is never
			// called with a turn count below 1.
			totalTreasureCount = 0;
			treasureTurnCount_ = 0;
		}
		//初始化战利品信息
		treasureInfos_ = new BattleTreasureInfo[totalTreasureCount];
		// Alternates forward and backward turns, so successive treasures fall in the first half
		// and then in the mirrored second half of the treasure turns.
		bool isForward = true;
		for(int i=0;i<totalTreasureCount;i++)
		{
			// Indexing is in range because totalTreasureCount was capped by treasureInfos.Count().
			string info = treasureInfos[i];

			BattleTreasureInfo treasureInfo = new BattleTreasureInfo();
			//回合数是经过位置调整计算出来的，而不是实际的回合数
			treasureInfo.Init(info,GetTreasureTurn(isForward));
			isForward = !isForward;
			
			treasureInfos_[i] = treasureInfo;
		}
		Debug.Log(isVideo + " turn count is " +treasureTurnCount_);
		
		// Truncated to whole seconds; Update shows the elapsed time from this value.
		startTime_ = (int)(Time.time);
		
		
		//快速战斗可以开关
		isFast_ = SessionManager.GetInstance().IsFastBattle();
		
		turnCount_ = 0;
		// Upper bound shown by AssignTurnCount; Replay never checks it.
		limitTurnCount_ = logJson.Get("ltcount").GetInt();
		//显示回合数
		AssignTurnCount();
		

		if (isFast_)
		{
			fastBtnObj_.SetActive(false);
			normalBtnObj_.SetActive(true);
		}
		else
		{
			fastBtnObj_.SetActive(true);
			normalBtnObj_.SetActive(false);
		}
	
	}
	
	/// <summary>
	/// Gets the treasure count.
	/// </summary>
	/// <returns>The treasure count.</returns>
	/// <param name="count">根据回合计算出宝箱的个数</param>
	private int GetTreasureCount(int count)
	{
		//宝箱的开启回合增量
		int offsetTurn1 = GlobalConfigManager.BattleTreasureTurns[1] - GlobalConfigManager.BattleTreasureTurns[0];
		int offsetTurn2 = GlobalConfigManager.BattleTreasureTurns[2] - GlobalConfigManager.BattleTreasureTurns[0];

		// The cap is 1, 2 or 3 depending on how far treasureTurnCount_ passes each offset. For
		// example, with offsets 4 and 8, a value of 14 allows up to 3 and a value of 6 allows up
		// to 2. A count of 0 stays 0.
		return treasureTurnCount_ > offsetTurn1 ? (treasureTurnCount_ > offsetTurn2 ? Mathf.Min(count,3) : Mathf.Min(count,2)) : Mathf.Min(count,1);
	}
	
	/// <summary>
	/// Gets the treasure.
	/// </summary>
	/// <returns>The treasure.</returns>
	/// <param name="isForward">正向回合数，还一个则是反向回合数.</param>
	public virtual int GetTreasureTurn(bool isForward)
	{
		float vValue = UnityEngine.Random.value;
		// UnityEngine.Random.value lies in [0,1], so turn lies in [0, treasureTurnCount_/2]. For
		// example, 14 × 0.5 / 2 = 3.5 truncates to 3.
		int turn = (int)(treasureTurnCount_ * vValue/2);
		// The backward turn mirrors from the end: with 14 and turn 3 it gives 14 − 1 − 3 = 10.
		return isForward ? turn : treasureTurnCount_ - 1 - turn; 
	}
	
	/// <summary>
	/// Determines whether the battle is fast play.
	/// </summary>
	/// <returns><c>true</c> if this instance is fast; otherwise, <c>false</c>.</returns>
	public virtual bool IsFast()
	{
		return isFast_;
	}
	
	/// <summary>
	/// Battle accelerate or slow down.
	/// </summary>
	public virtual void OnSpeedup()
	{
		if (isFast_)
		{
			fastBtnObj_.SetActive(true);
			normalBtnObj_.SetActive(false);
			isFast_ = false;
		}
		else
		{
			fastBtnObj_.SetActive(false);
			normalBtnObj_.SetActive(true);
			isFast_ = true;
		}
		// The choice is saved to the session, so the next StartGame reads the same mode.
		SessionManager.GetInstance().SetFastBattle(isFast_);
		SessionManager.GetInstance().Save();
	}

	/// <summary>
	/// Needs battleParams_ (set by StartGame) and an infoPerformerMap_ entry for id (added by
	/// Init); without the entry the indexer throws.
	/// </summary>
	void InitShip(JsonValue shipJson,bool isDefend,int id)
	{
		//初始化战船
		BattleShipPerformer shipPerformer;
		
		// Despite its name, isDefend receives isRevert for the attacker, so under reversal the
		// attacker id uses the defender ship and route.
		if(isDefend)
		{
			shipPerformer = BattleShipPerformer.Create(battleParams_.defendPlayerShip.gameObject,id,this,defendRoute_,isDefend,shipJson);
			
		}
		else
		{
			shipPerformer = BattleShipPerformer.Create(battleParams_.attackPlayerShip.gameObject,id,this,attackRoute_,isDefend,shipJson);
		}

		// Add throws if the id is already present, for example when StartGame runs again before
		// Replay has cleared this map.
		shipPerformerMap_.Add(id,shipPerformer);	

		//初始化战船的动态面板
		infoPerformerMap_[id].StartGame(shipJson);
	}
	
	
	/// <summary>
	/// Replay the battle.
	/// </summary>
	public virtual IEnumerator Replay ()
	{	
		// Reset so IsFinish reports false for the whole playback.
		isFinish_ = false;
		foreach(BattlePerformer performer in shipPerformerMap_.Values)
		{
			performer.StartBattle();
		}
		
		foreach(BattleInfoPerformer performer in infoPerformerMap_.Values)
		{
			performer.StartBattle();
		}
		
		//生成准备面板（初始界面）
		var readyPanel = BattleReadyPanelController.Create();
		// In a Unity coroutine, yielding a plain value resumes on the next frame.
		yield return 2;
		//卸载未使用的资源（降低内存）
		Resources.UnloadUnusedAssets();
		yield return new WaitForSeconds(1);
		GC.Collect();
		
		//清楚准备面板的最终条，播放 准备结束   渐隐
		yield return StartCoroutine(readyPanel.PlayEnd());
		
		//清楚所有箱子
		treasureObjs.Clear();
		
		//开始战斗
		for(int i=0;i<battleLogEvents_.Length;i++)
		{
			BattleEvent battleEvent = battleLogEvents_[i];
			
			//如果是回合
			if(battleEvent.GetTurnCount()!=-1)
			{
				//当前回合
				turnCount_ = battleEvent.GetTurnCount();
				//刷新显示回合数
				AssignTurnCount();
				//当前回合是否超出了指定回合数，可以跳过战斗
				if(turnCount_> GlobalConfigManager.TurnsOfBattleSkip)
				{
					// After this turn the pass button stays visible, even in non-video battles.
					passBtnObj_.SetActive(true);
				}
				//得到战利品
				BattleTreasureInfo treasureInfo = GetTreasure(turnCount_);
				// Checking for video again here also covers treasure infos that would otherwise
				// spawn during a replay.
				if(treasureInfo!=null && BattleManager.GetInstance().GetBattleParams().isVideo_ == false)
				{
					//生成宝箱
					treasureObjs.Add(BattleManager.GetInstance().GeneratorTreasure(treasureInfo).gameObject);
				}
			}
			
			//施放者，有可能是攻击方(玩家A），有可能是防守方（玩家B）
			int castId = battleEvent.GetCast();
			BattlePerformer shipPerformer = GetShipPerformer(castId);
			ReplayShipImpl(shipPerformer,battleEvent);
			
			//左右战舰的动态面板的表演者
			BattlePerformer infoPerformer = GetInfoPerformer(castId);
			ReplayShipImpl(infoPerformer,battleEvent);
			
			// Waiting on both performers before OnEventFinish means the next event never starts
			// while the current animation runs.
			while(!shipPerformer.IsPerformFinish())
			{
				yield return new WaitForSeconds(WAIT_TIME);			
			}
			
			if(infoPerformer!=null)
			{
				while(!infoPerformer.IsPerformFinish())
				{
					yield return new WaitForSeconds(WAIT_TIME);			
				}
			}
			
			// Every performer gets the finish notice, not only the caster.
			foreach(BattlePerformer performer in shipPerformerMap_.Values)
			{
				performer.OnEventFinish();
			}
			
			foreach(BattlePerformer performer in infoPerformerMap_.Values)
			{
				performer.OnEventFinish();
			}
			
			//如果处于暂停状态，
			while(isPause_)
			{
				// The pause check comes after an event completes, so pausing never cuts an event
				// off partway.
				yield return new WaitForSeconds(WAIT_TIME);
			}
			
			//如果是跳过战斗（点击了跳过按钮）
			if(BattleManager.GetInstance().IsPass())
			{
				// Pass takes effect only at an event boundary; the ending sequence below still
				// runs.
				break;
			}
		}//一个战斗流程播放完毕
		
		BattlePerformer winShipPerformer;
		BattlePerformer failShipPerformer;
		isFinish_ = true;
		
		//放对情况下，特殊处理
		bool  isRevert = false;
		isRevert = BattleManager.GetInstance().GetBattleParams().isRevert_;
		
		// isWin_ was already inverted under reversal, so after the swap below the winner id
		// matches the log's raw "isWin" value.
		int winId = isWin_?ATTACK_ID:DEFEND_ID;
		int failId = isWin_?DEFEND_ID:ATTACK_ID;
		
		//放对，左右战船互换位置
		if(isRevert)
		{
			int tempId = winId ;
			winId = failId;
			failId = tempId;
		}
		
		winShipPerformer = GetShipPerformer(winId);
		failShipPerformer = GetShipPerformer(failId);

		//敌方战舰的动态面板表演者，用来播放 演戏结束的动画 和 演出结束的动画
		BattleInfoPerformer failInfoPerformer = GetInfoPerformer(failId);
		// Remaining HP above 0 on the loser, without a pass, means the battle ran out of turns, so
		// the time-up animation is shown.
		Debug.Log("hp is "+failInfoPerformer.GetHp());
		
		//如果战败方的HP不是0的话,则超时
		if(failInfoPerformer.GetHp()>0 && !BattleManager.GetInstance().IsPass())
		{
			//超时演出
			timeUpObj_.gameObject.SetActive(true);
		}
		
		// Cleanup waits until the death animation finishes.
		failShipPerformer.Die();		
		

		while(!failShipPerformer.IsPerformFinish())
		{
			yield return new WaitForSeconds(WAIT_TIME);
		}

		//卸载shipPerformers;
		foreach(BattlePerformer performer in shipPerformerMap_.Values)
		{
			performer.Destroy();
		}
		// Clearing the map lets GetShipPerformer return null afterwards and lets StartGame add the
		// ids again.
		shipPerformerMap_.Clear();
		
		//卸载treasures

		foreach(GameObject treasureObj in treasureObjs)
		{
			UnityEngine.Object.Destroy(treasureObj);
		}
		treasureObjs.Clear();

	}
	/// <summary>
	/// Treasure objects spawned during Replay; they are destroyed at the end of Replay.
	/// </summary>
	List<GameObject> treasureObjs = new List<GameObject>();
	/// <summary>
	/// 获得对应回合的宝箱信息
	/// </summary>
	/// <returns>The treasure.</returns>
	/// <param name="turn">Turn.</param>
	BattleTreasureInfo GetTreasure(int turn)
	{
		// Returns null when treasureInfos_ is empty, for example in video mode or when too few
		// turns were played.
		foreach(BattleTreasureInfo treasureInfo in treasureInfos_)
		{
			
			// The stored turn index is offset by BattleTreasureTurns[0] to give the displayed
			// turn; the first match wins, so a second info with the same index is never returned.
			if(turn == treasureInfo.GetTurnIndex() + GlobalConfigManager.BattleTreasureTurns[0])
			{
				return treasureInfo;
			}
		}
		return null;
	}
	
	public virtual void OnPass(GameObject passObj)
	{	
		BattleManager.GetInstance().SetIsPass(true);
	}
	
	public virtual void OnPause(bool isPause)
	{
		// Repeat calls with the same value are ignored, so performers never get a duplicate Pause
		// call.
		if(isPause_ == isPause)
		{
			return;
		}
		isPause_ = isPause;
		
		BattlePerformer performer;
		foreach(BattlePerformer shipPerformer in shipPerformerMap_.Values)
		{
			performer = shipPerformer;
			performer.Pause(isPause);
		}
		
		foreach(BattlePerformer infoPerformer in infoPerformerMap_.Values)
		{
			performer = infoPerformer;
			performer.Pause(isPause);
		}
	}
	
	/// <summary>
	/// Determines whether this instance is pause.
	/// </summary>
	/// <returns><c>true</c> if this instance is pause; otherwise, <c>false</c>.</returns>
	public virtual bool IsPause()
	{
		return isPause_;
	}
	
	public virtual bool IsFinish()
	{
		return isFinish_;
	}
		
	/// <summary>
	/// 对某一艘战船进行战斗回放
	/// </summary>
	/// <param name="performer">攻击者</param>
	/// <param name="battleEvent">目标人物所拥有的动画</param>
	public virtual void ReplayShipImpl(BattlePerformer performer,BattleEvent battleEvent)
	{
		// Ignores a null performer, which GetShipPerformer or GetInfoPerformer return for an
		// unknown cast id.
		if(performer == null)
		{
			return;
		}
		
		BattleLogType logType = battleEvent.GetLogType();
		if(logType == BattleLogType.skillCast)
		{
			performer.Cast(battleEvent);
		}
		else if(logType == BattleLogType.mount)
		{
			performer.MountBuff(battleEvent);
		}
		else if(logType == BattleLogType.unmount)
		{
			performer.UnmountBuff(battleEvent);
		}	
		else if(logType == BattleLogType.play)
		{
			performer.PlayBuff(battleEvent);
		}
		else if(logType == BattleLogType.instance)
		{
			performer.Instance(battleEvent);
		}	
		else
		{
			// Unknown log types are only logged, and the performer does nothing for that event.
			Debug.LogError("could not find the type "+battleEvent.GetLogType());
		}
	}
		
	public virtual void Update ()
	{
		// Shows whole seconds since startTime_; before StartGame, startTime_ is 0, so it shows
		// Time.time.
		if(timeTrans_ != null)
			NGUIUtility.SetLabelText(( (int)(Time.time - startTime_)).ToString() ,timeTrans_);
	}
	
	public virtual BattlePerformer GetShipPerformer( int id )
	{
		BattlePerformer performer = null;
		
		if(!shipPerformerMap_.TryGetValue(id ,out performer)){
			return null;
		}
		
		return performer;
	}
	
	public virtual BattleInfoPerformer[] GetEnemyInfoPerformers()
	{
		// Returns the entries for both sides in dictionary order, as a new array, so changing it
		// leaves the map untouched.
		BattleInfoPerformer[] performers = new BattleInfoPerformer[infoPerformerMap_.Count];
		infoPerformerMap_.Values.CopyTo(performers,0);
		
		return performers;
	}
	
	/// <summary>
	/// 获取战斗信息表演者
	/// </summary>
	/// <returns>The info performer.</returns>
	/// <param name="id">Identifier.</param>
	public virtual BattleInfoPerformer GetInfoPerformer(int id)
	{
		BattleInfoPerformer performer = null;
		if(!infoPerformerMap_.TryGetValue(id ,out performer))
		{
			return null;
		}
		
		return performer;
	}
	
	public virtual BattleInfoPerformer GetInfoPerformer(bool isDefend)
	{
		// false maps to ATTACK_ID and true maps to DEFEND_ID.
		return !isDefend?GetInfoPerformer(ATTACK_ID) :GetInfoPerformer(DEFEND_ID);
	}
	
	/// <summary>
	/// Determines whether this instance is win.
	/// </summary>
	/// <returns><c>true</c> if this instance is win; otherwise, <c>false</c>.</returns>
	public virtual bool IsWin()
	{
		return isWin_;
	}
	
	/// <summary>
	/// 显示回合数
	/// </summary>
	void AssignTurnCount()
	{
		// Produces, for example, "3 - 20" for turn 3 of 20.
		string text = string.Format(LABEL_FORMAT, turnCount_, limitTurnCount_);
		NGUIUtility.SetLabelText(text.ToString(),curTurnTxtTrans_);
    }
	
	public override void End()
	{
		base.End();
		
		//卸载信息预设
		foreach(BattleInfoPerformer performer in infoPerformerMap_.Values)
		{
			// Destroy is the performer's own cleanup; GameObject.Destroy then removes the
			// component itself.
			performer.Destroy();
			GameObject.Destroy(performer);
		}
		// Cleared so that later GetInfoPerformer calls return null instead of destroyed objects.
		infoPerformerMap_.Clear();
	}
	
}
