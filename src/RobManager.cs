/*
 * Keeps the player's plunder state: their own basic info, the escort (convoy) info and counters,
 * recent opponent ids, and attack, defend and convoy log entries in three sorted maps. The shared
 * instance is made lazily by GetInstance, and Init or Clear resets every field. Server data comes
 * in through FetchNow, FetchConvoyPlayer and the AddRobLogInfo methods. The logs are saved to a
 * per-user JSON file through Load and Save, and each map is trimmed to
 * GlobalConfigManager.LimitRobRankInfoCount entries. IsRequireFetch uses the last fetch time to
 * decide when the basic info must be fetched again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class RobManager :  RootManager
{
	[NonSerialized] 	
	private static RobManager instance_;
	 
	private RobPlayerInfo myRobPlayerInfo_;
	
	//最后一次抓取基本信息 时间
	private long lastFetchBasicTime_ = 0;
	
	//抢夺日志信息
	private SortedDictionary<LogInfo, RobLogInfo> robAttackInfoMap_;
	private SortedDictionary<LogInfo, RobLogInfo> robDefendInfoMap_;
	private SortedDictionary<LogInfo, RobLogInfo> robConvoyInfoMap_;
	
	private ConvoyInfo convoyInfo_;

	/// <summary>
	/// Holds at most 20 ids each, oldest first; the Add methods drop the oldest id before adding
	/// the 21st.
	/// </summary>
	private Queue<string> queryEnemyIDs_;
	private Queue<string> queryConvoyIDs_;
	
	[NonSerialized] 	
	static string ROB_MSG_PATH_PREFIX = "RobMsg";
	
	[NonSerialized] 	
	static string ROB_MSG_KEY = "robMsg";	
	
	[NonSerialized] 	
	static string NEXT_TIME_KEY = "nextTime";
	
	//凭证个数
	protected int convoyAvailableCount_ = 0;
	//购买凭证个数
	protected int convoyBuyCount_ = 0;
	
	
	/// <summary>
	/// Lazy singleton with no locking; the constructor stays public, so other instances can still
	/// be created.
	/// </summary>
	public static RobManager GetInstance()
	{
		if(instance_ == null)
			instance_ = new RobManager();
		return instance_;
	}
	
	public RobManager()
	{	
		convoyInfo_ = new ConvoyInfo();
		
		queryEnemyIDs_ = new Queue<string>();
		queryConvoyIDs_ = new Queue<string>();
		
		// All three maps use the same comparer, so GetRobLogInfoMap can move a log into any of
		// them and trimming removes entries in the same order.
		robAttackInfoMap_ = new SortedDictionary<LogInfo, RobLogInfo>(new LogInfoComparer());
		robDefendInfoMap_ = new SortedDictionary<LogInfo, RobLogInfo>(new LogInfoComparer());
		robConvoyInfoMap_ = new SortedDictionary<LogInfo, RobLogInfo>(new LogInfoComparer());
	}
	
	public virtual void Clear()
	{
		myRobPlayerInfo_ = null;
		lastFetchBasicTime_ = 0;
		queryEnemyIDs_.Clear();
		queryConvoyIDs_.Clear();
		
		robAttackInfoMap_.Clear();
		robDefendInfoMap_.Clear();	
		robConvoyInfoMap_.Clear();
		
		// A fresh object replaces the convoy info instead of clearing it, so references taken
		// earlier keep the old data.
		convoyInfo_ = new ConvoyInfo();
		convoyAvailableCount_ = 0;
		convoyBuyCount_ = 0;
	}
	
	public override void Init()
	{
		Clear();
	}
	
	#region IO
	//读取战斗日志
	public virtual void Load()
	{
		string path = GetBattleLogPath();
		
		JsonValue json = HTUtility.ReadJsonFromFile(path);	
		
		// A missing or unreadable file leaves the state as it is; Init has already cleared it.
		if (json == null)
			return;
		
		JsonValue robInfos = json.Get(ROB_MSG_KEY);
		
		if (robInfos != null)
		{
            for (int i=0; i<robInfos.GetLength (); i++)
			{
				RobLogInfo robLogInfo = new RobLogInfo();
				robLogInfo.Load(robInfos.Get(i));
				
				// Each entry is sent to its map by its own flags, because Save writes all three
				// maps into one array; the indexer overwrites an entry that compares equal.
				SortedDictionary<LogInfo, RobLogInfo> map = GetRobLogInfoMap(robLogInfo);
				map[robLogInfo] = robLogInfo;
			}
		}
		
		// This key is read with no null check, while the log array is optional.
		lastFetchBasicTime_ = json.Get("lastFetchBasicTime").GetLong();
	}
	
	//保存战斗日志
	public virtual void Save()
	{
		string path = GetBattleLogPath();
		
		JsonValue json = new JsonValue();
		JsonValue robInfos = JsonValue.Array();
		
		//AttackInfo
		if (robAttackInfoMap_.Count > 0)
		{
			foreach (RobLogInfo robLogInfo in robAttackInfoMap_.Values)
			{
				robInfos.Add(robLogInfo.Save());
			}
		}
		
		//DefendInfo
		if (robDefendInfoMap_.Count > 0)
		{
			foreach (RobLogInfo robLogInfo in robDefendInfoMap_.Values)
			{
				robInfos.Add(robLogInfo.Save());
			}
		}
		
		//convoyInfo
		if (robConvoyInfoMap_.Count > 0)
		{
			foreach (RobLogInfo robLogInfo in robConvoyInfoMap_.Values)
			{
				robInfos.Add(robLogInfo.Save());
			}
		}
		
		// The log key is written only when there is at least one entry, which Load allows for with
		// its null check.
		if (robInfos.GetLength() > 0)
			json.Add(ROB_MSG_KEY, robInfos);
		json.Add("lastFetchBasicTime", lastFetchBasicTime_);		
		
		HTUtility.WriteJsonToFile(json, path);
	}
	
	/// <summary>
	/// Removes the first Count minus limit entries in comparer order. For example, with a limit of
	/// 50 and 53 entries, the first 3 are collected and then removed. They are collected into an
	/// array first because a SortedDictionary cannot be changed while it is being enumerated.
	/// </summary>
	private void CheckAndRemoveMap(SortedDictionary<LogInfo, RobLogInfo> robInfoMap)
	{
		if (robInfoMap.Count > GlobalConfigManager.LimitRobRankInfoCount)
		{
			SortedDictionary<LogInfo, RobLogInfo>.ValueCollection values = robInfoMap.Values;
			RobLogInfo[] removeInfos = new RobLogInfo[robInfoMap.Count - GlobalConfigManager.LimitRobRankInfoCount];
			int index = 0;
			foreach (RobLogInfo robLogInfo in values)
			{
				if (index >= (robInfoMap.Count - GlobalConfigManager.LimitRobRankInfoCount))
					break;
				removeInfos[index++] = robLogInfo;
			}
			foreach (RobLogInfo robLogInfo in removeInfos)
			{
				robInfoMap.Remove(robLogInfo);
				DestroyArenaInfo(robLogInfo);
			}
		}
	}
	
	private void DestroyArenaInfo(RobLogInfo robLogInfo)
	{
		robLogInfo.OnDestroy();	
	}
	#endregion
	
	#region CONVOY
	public virtual void FetchConvoyPlayer(JsonValue json)
	{
		// The counters are read from the same payload that the convoy info parses.
		convoyInfo_.FetchPlayer(json);
		convoyAvailableCount_ = json.Get("convoyAvailableCount").GetInt();
		convoyBuyCount_ = json.Get("convoyBuyCount").GetInt();
	}
	
    //是否可进行押运
	public virtual bool IsPermitConvoy()
	{
		return convoyAvailableCount_>0;
	}
	
	//设置剩余押运次数
	public virtual void SetConvoyCount(int availCount)
	{
		convoyAvailableCount_ = availCount;
	}
	
	//获取剩余押运次数
	public virtual int GetConvoyCount()
	{
		return convoyAvailableCount_;
	}
	
	//获得凭证的已购买次数
	public virtual int GetConvoyBuyCount()
	{
		return convoyBuyCount_;
	}
	
	//设置凭证购买次数
	public virtual void SetConvoyBuyCount(int value)
	{
		convoyBuyCount_ = value;
	}
	#endregion
	
	#region FETCH
	public virtual void FetchNow(JsonValue json)
	{
		//抓取自己的最新信息
		myRobPlayerInfo_ = new RobPlayerInfo();
		
		myRobPlayerInfo_.InitMyself(json);
		
		//设置抓取时间
		lastFetchBasicTime_ = GameManager.GetInstance().GetCurrentTime();
		
		convoyInfo_.FetchInfo(json);
		
		// The logs run through AddRobLogInfos, so they are stored, trimmed and saved in that call.
		AddRobLogInfos(json.Get("pillageLogs"));
	}
	
	public virtual void AddEnemyInfo(RobPlayerInfo robPlayerInfo)
	{
		// Keeps the queue at 20: at 20 ids the oldest is dropped, so the new one becomes the 20th.
		if (queryEnemyIDs_.Count >= 20)
			queryEnemyIDs_.Dequeue();
		
		queryEnemyIDs_.Enqueue(robPlayerInfo.GetUserId());
	}
	
	public virtual void AddConvoyPlayerInfo(AbilityInfo convoyPlayerInfo)
	{
		if (queryConvoyIDs_.Count >= 20)
			queryConvoyIDs_.Dequeue();
		
		queryConvoyIDs_.Enqueue(convoyPlayerInfo.GetUserId());
	}
	
	//增加战斗日志
	public virtual void AddRobLogInfos(JsonValue infosJson)
	{
		// The flag is set for every element, including duplicates that are skipped, so a non-empty
		// array always triggers Save.
		bool isChanged = false;
		
		//由于服务器按照时间正序排序，客户端接收则为倒序
		//因此操作时倒序往列表添加日志
        for (int i=infosJson.GetLength()-1; i>=0; --i)
		{
			RobLogInfo robLogInfo = new RobLogInfo();
			robLogInfo.Init(infosJson.Get(i));
			
			SortedDictionary<LogInfo, RobLogInfo> map = GetRobLogInfoMap(robLogInfo);
			isChanged = true;
			
			// An existing entry wins over the incoming one; this is the opposite of Load, which
			// overwrites.
			if (!map.ContainsKey(robLogInfo))
				map[robLogInfo] = robLogInfo;
		}
		
		// All three maps are trimmed after the whole batch is inserted, so a batch can briefly
		// exceed the limit.
		CheckAndRemoveMap(robAttackInfoMap_);
		CheckAndRemoveMap(robDefendInfoMap_);	
		CheckAndRemoveMap(robConvoyInfoMap_);
		
		if (isChanged)
			Save();
	}
	
	public virtual void AddRobLogInfo(RobLogInfo robLogInfo)
	{
		SortedDictionary<LogInfo, RobLogInfo> map = GetRobLogInfoMap(robLogInfo);
		
		// At the limit, the first entry in comparer order is evicted before the duplicate check,
		// so a map may lose one entry even when the new log is already present.
		if (map.Count >= GlobalConfigManager.LimitRobRankInfoCount)
		{
			RobLogInfo item = map.Values.First();
			map.Remove(item);
			DestroyArenaInfo(item);
		}
		
		if (!map.ContainsKey(robLogInfo))
			map[robLogInfo] = robLogInfo;
		
		Save();
	}
	
	private SortedDictionary<LogInfo, RobLogInfo> GetRobLogInfoMap(RobLogInfo robLogInfo)
	{
		// Defend is the fallback. The convoy flag is checked before the attack flag, so a log that
		// is both convoy and attack goes to the convoy map.
		SortedDictionary<LogInfo, RobLogInfo> map = robDefendInfoMap_;
		
		if (robLogInfo.IsConvoyLog())
			map = robConvoyInfoMap_;
		else if (robLogInfo.IsAttack())
			map = robAttackInfoMap_;
		
		return map;
	}
	
	public virtual long GetLastFetchTime()
	{
		return this.lastFetchBasicTime_;
	}
	
	//得到自己的基本信息
	public virtual RobPlayerInfo GetMyRobPlayerInfo()
	{
		return myRobPlayerInfo_;
	}
	
	public virtual RobLogInfo[] GetAttackRobLogInfoList()
	{
		// Copies the values in comparer order; later changes to the map do not affect the returned
		// array.
		RobLogInfo[] robLogInfos = new RobLogInfo[robAttackInfoMap_.Count];
		robAttackInfoMap_.Values.CopyTo(robLogInfos, 0);
		return robLogInfos;
	}
	
	public virtual RobLogInfo[] GetDefendRobLogInfoList()
	{
		RobLogInfo[] robLogInfos = new RobLogInfo[robDefendInfoMap_.Count];
		robDefendInfoMap_.Values.CopyTo(robLogInfos, 0);
		return robLogInfos;
	}
	
	public virtual RobLogInfo[] GetConvoyRobLogInfoList()
	{
		RobLogInfo[] robLogInfos = new RobLogInfo[robConvoyInfoMap_.Count];
		robConvoyInfoMap_.Values.CopyTo(robLogInfos, 0);
		return robLogInfos;
	}
	
	//获取显示信息列表长度
	public virtual int GetRobLogInfoCount()
	{
		return robAttackInfoMap_.Count + robDefendInfoMap_.Count + robConvoyInfoMap_.Count;
	}
	
	//获取显示信息列表长度
	public virtual int GetAttackLogInfoCount()
	{
		return robAttackInfoMap_.Count;
	}
	
	//获取显示信息列表长度
	public virtual int GetDefendLogInfoCount()
	{
		return robDefendInfoMap_.Count;
	}
	
	#endregion
	
	#region REQUIRE
	public virtual bool IsPermitRob()
	{
		return PlayerInfo.GetInstance().GetRobAvailableCount() > 0;	
	}
	
	public virtual bool IsRequireFetch()
	{
		//必须输出自己的基本信息
		bool ret = myRobPlayerInfo_ == null;
		
		if (!ret)
		{
			//基本信息有效时间已经过了
			ret = (GameManager.GetInstance().GetCurrentTime() - lastFetchBasicTime_ > GlobalConfigManager.LimitRobFetchTime);
		}
		
		return ret;					
	}
	#endregion
	
	
	#region get set
	public virtual ConvoyInfo GetConvoyInfo()
	{
		return this.convoyInfo_;
	}
	
	public virtual void ResetConvoyInfo()
	{
		convoyInfo_ = new ConvoyInfo();
	}
	 
	public virtual int GetAvailableCount()
	{
		return PlayerInfo.GetInstance().GetRobAvailableCount();
	}
	
	public virtual void SetAvailableCount(int count)
	{
		PlayerInfo.GetInstance().SetRobAvailableCount(count);
	}
	
	public virtual long GetRecoverTime()
	{
		// Adds the period times 60 to the stored recover time; a period of 30 adds 1800.
		return PlayerInfo.GetInstance().GetRobRecoverTime() + GlobalConfigManager.PeriodOfPillageTime*60;
	}
	
	public virtual void SetRecoverTime(long recoverTime)
	{
		PlayerInfo.GetInstance().SetRobRecoverTime(recoverTime);
	}
	
	public virtual void ClearPreEnemies()
	{
		queryEnemyIDs_.Clear();	
	}
	
	public virtual void ClearPreConvoyPlayers()
	{
		queryConvoyIDs_.Clear();
	}
	
	public virtual JsonValue GetPreEnemiesJson()
	{
		// The ids are copied in queue order, so the JSON array lists the oldest id first.
		string[] ids = new string[queryEnemyIDs_.Count];
		queryEnemyIDs_.CopyTo(ids, 0);
		JsonValue json = JsonValue.Array();
		for (int i =0; i<ids.Length; ++i) json.Add(ids[i]);
		return json;
	}
	
	public virtual JsonValue GetPreConvoyPlayersJson()
	{
		string[] ids = new string[queryConvoyIDs_.Count];
		queryConvoyIDs_.CopyTo(ids, 0);
		JsonValue json = JsonValue.Array();
		for (int i =0; i<ids.Length; ++i) json.Add(ids[i]);
		return json;
	}
	
	string GetBattleLogPath()
	{
		// The file name depends on the current user id, so each account on the device keeps its
		// own logs.
		return ROB_MSG_PATH_PREFIX + "_" + PlayerInfo.GetInstance().GetUserId();
	}
	#endregion
}
