using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Arena manager.
/// 竞技场数据管理器
/// </summary>
[System.Serializable]
public class ArenaManager : RootManager
{
    [NonSerialized]
    private static string ARENA_MSG_PATH_PREFIX = "BattleMsg";

    [NonSerialized]
    private static string ARENA_REWARD_CONFIG_PATH = "ClientConfigArenaReward";

    [NonSerialized]
    private const string CONFIG_JSON_ROOT = "root";

    [NonSerialized]
    private static ArenaManager instance_ = null;
    /// <summary>
    /// Creates the single shared manager on first use; every later call returns that same object.
    /// </summary>
    public static ArenaManager GetInstance()
    {
        if(null == instance_)
            instance_ = new ArenaManager();
        return instance_;
    }
    
    /// <summary>
    /// Clear this instance.
    /// </summary>
    public virtual void Clear()
    {
        arenaSortedInfoMaps_.Clear();
        rewardJson_ = null;
    }
    
    /// <summary>
    /// Init this instance.
    /// </summary>
    public override void Init()
    {
        // Reloads the reward table, drops any cached reward and stored logs, and resets the enemy
        // list to four empty slots.
        InitConfig();

        rewardJson_ = null;
        arenaSortedInfoMaps_.Clear();
        
        enemiesList_ = new ArenaRankData[4];
    }
    
    /// <summary>
    /// Load this instance.
    /// </summary>
    public virtual void Load()
    {
        // 初始化数据
        InitConfig();
        
        // Cleared before reading so one user's logs never mix with another's. If the file can't be
        // read, the map stays empty and lastFetchEnemyTime_ keeps its old value.
        arenaSortedInfoMaps_.Clear();
        string arenaInfoPath = GetBattleLogPath();
        JsonValue loadJson = (JsonValue)HTUtility.ReadJsonFromFile(arenaInfoPath);
        if (null == loadJson)
            return;
        JsonValue arenaInfosJson = loadJson.Get("arenaMsg");
        if (null != arenaInfosJson)
        {
            for(int i = 0; i < arenaInfosJson.GetLength(); ++i)
            {
                ArenaInfo arenaInfo = new ArenaInfo();
                arenaInfo.Load(arenaInfosJson.Get(i));
                // When two logs compare equal, the first one read is kept.
                if (!arenaSortedInfoMaps_.ContainsKey(arenaInfo))
                    arenaSortedInfoMaps_[arenaInfo] = arenaInfo;
            }
        }
        // Read even when arenaMsg is absent, because Save always writes this key.
        lastFetchEnemyTime_ = loadJson.Get("lastFetchEnemyTime").GetInt();
    }

    /// <summary>
    /// 初始化通用数据
    /// </summary>
    public override void InitConfig()
    {
        JsonValue configJson = HTUtility.LoadJsonConfig(ARENA_REWARD_CONFIG_PATH);
        JsonValue rootJson = configJson.Get(CONFIG_JSON_ROOT);

        // The array is sized by entry count, and each entry goes to slot rank - 1, so ranks must
        // run 1..count with no gaps or repeats. Example: 3 entries ranked 1, 2, 3 fill slots 0, 1,
        // 2; a rank of 4 among 3 entries throws out of range, and a skipped rank leaves a null
        // slot.
        arenaRewardArray_ = new ArenaRewardConfig[rootJson.GetLength()];
        for (int i = 0; i < rootJson.GetLength(); ++i)
        {
            ArenaRewardConfig rewardConfig = new ArenaRewardConfig();
            rewardConfig.Init(rootJson.Get(i));

            arenaRewardArray_[rewardConfig.rank_ - 1] = rewardConfig;
        }
    }

    /// <summary>
    /// Save this instance.
    /// </summary>
    public virtual void Save()
    {
        JsonValue json = new JsonValue();
        
        // 战斗记录
        if (0 != arenaSortedInfoMaps_.Count)
        {
            JsonValue arenaInfosJson = JsonValue.Array();
            foreach(ArenaInfo arenaInfo in arenaSortedInfoMaps_.Values)
            {
                arenaInfosJson.Add(arenaInfo.Save());
            }
            json.Add("arenaMsg", arenaInfosJson);
        }
        
        // 最近获取时间
        json.Add("lastFetchEnemyTime", lastFetchEnemyTime_);

        // The file name is BattleMsg_ plus the user id, so each account keeps its own logs.
        string arenaInfoPath = GetBattleLogPath();
        HTUtility.WriteJsonToFile(json, arenaInfoPath);
    }

    /// <summary>
    /// 返回最近的获取时间
    /// </summary>
    /// <returns></returns>
    public virtual int GetLastFetchEnemyTime()
    {
        return lastFetchEnemyTime_;
    }
    /// <summary>
    /// 最近.
    /// </summary>
    /// <returns>The last reward time.</returns>
    public virtual int GetLastRewardTime()
    {
        return lastRewardTime_;
    }

    /// <summary>
    /// Gets the reward json.
    /// </summary>
    /// <returns>The reward json.</returns>
    public virtual JsonValue GetRewardJson()
    {
        return rewardJson_;
    }

    /// <summary>
    /// 设置最近获取时间
    /// </summary>
    public virtual void SetLastRewardTime()
    {
        lastRewardTime_ = (int)GameManager.GetInstance().GetCurrentTime();
    }

    /// <summary>
    /// Determines whether this instance is reward.
    /// </summary>
    /// <returns><c>true</c> if this instance is reward; otherwise, <c>false</c>.</returns>
    public virtual bool IsReward()
    {
        return null != rewardJson_;
    }

    /// <summary>
    /// Sets the reward json.
    /// </summary>
    public virtual void SetRewardJson(JsonValue rewardJson)
    {
        rewardJson_ = rewardJson;
        
        lastRewardTime_ = (int)GameManager.GetInstance().GetCurrentTime();
        Debug.Log("last reward time is " + lastRewardTime_);
    }

    /// <summary>
    /// Determines whether this instance is request refresh.
    /// </summary>
    /// <returns><c>true</c> if this instance is request refresh; otherwise, <c>false</c>.</returns>
    public virtual bool IsRequestRefresh()
    {
        // Refresh when nothing has been fetched yet (rank -1) or the player's rank number is now
        // lower than at the last fetch.
        if ((lastFetchEnemyRank_ < 0) || (lastFetchEnemyRank_ > PlayerInfo.GetInstance().GetRank()))
        {
            Debug.Log(PlayerInfo.GetInstance().GetRank() + " rank is not equal " + lastFetchEnemyRank_);
            return true;
        }

        // Otherwise refresh once more than LimitArenaFetchTime has passed since the last fetch, in
        // the units GetCurrentTime returns.
        return (GameManager.GetInstance().GetCurrentTime() - lastFetchEnemyTime_) > GlobalConfigManager.LimitArenaFetchTime;
    }

    /// <summary>
    /// Gets the arena enemies.
    /// </summary>
    /// <returns>The arena enemies.</returns>
    public virtual ArenaRankData[] GetArenaEnemies()
    {
        return enemiesList_;
    }

    public virtual ArenaRankData[] LoadArenaEnemies(JsonValue enemiesJson, int rank)
	{
        // There are always four slots. Fewer entries leave the trailing slots null, and more than
        // four entries throw.
        enemiesList_ = new ArenaRankData[4];
        for (int i = 0; i < 4; ++i)
            enemiesList_[i] = null;

        for (int i = 0; i < enemiesJson.GetLength(); ++i)
        {
            JsonValue rankJson = enemiesJson.Get(i);
            enemiesList_[i] = new ArenaRankData();
            enemiesList_[i].Init(rankJson);
        }

        // Time and rank are stamped before Save, so IsRequestRefresh sees this fetch and it is
        // stored to disk.
        lastFetchEnemyTime_ = (int)GameManager.GetInstance().GetCurrentTime();
        lastFetchEnemyRank_ = rank;

        Save();

        return enemiesList_;
    }

    /// <summary>
    /// Adds the arena infos.
    /// </summary>
    /// <param name="infosJson">Infos json.</param>
    public virtual void AddArenaInfos(JsonValue infosJson)
    {
        bool dataChanged = false;

        for (int i = infosJson.GetLength() - 1; i >= 0; --i)
        {
            // Each entry's log field arrives as a JSON string. It is parsed and written back as an
            // object before ArenaInfo.Init reads it.
            JsonValue logJson = JsonUtility.ToObjectFromJS(infosJson.Get(i).Get("log").GetString());
            infosJson.Get(i).Add("log", logJson);

            ArenaInfo arenaInfo = new ArenaInfo();
            arenaInfo.Init(infosJson.Get(i));

            // Set for every entry, duplicates included, so any non-empty input triggers a save.
            dataChanged = true;
            
            if (!arenaSortedInfoMaps_.ContainsKey(arenaInfo))
                arenaSortedInfoMaps_[arenaInfo] = arenaInfo; 
        }

        // 如果queue太多弹出最小的log
        if (arenaSortedInfoMaps_.Count > GlobalConfigManager.LimitArenaRankInfoCount)
        {
            // Values come out in comparer order, so the surplus is taken from the front of that
            // order. Example: a limit of 20 with 23 logs removes the first 3.
            ICollection<ArenaInfo> arenaInfos = arenaSortedInfoMaps_.Values;
            ArenaInfo[] deleteArenaInfos = new ArenaInfo[arenaSortedInfoMaps_.Count - GlobalConfigManager.LimitArenaRankInfoCount];
            int deleteArenaCount = 0;
            foreach(ArenaInfo arenaInfo in arenaInfos)
            {
                if (deleteArenaCount >= arenaSortedInfoMaps_.Count - GlobalConfigManager.LimitArenaRankInfoCount)
                    break;
                deleteArenaInfos[deleteArenaCount ++] = arenaInfo;
            }

            // Removal happens after the loop because the sorted dictionary can't be changed while
            // it is being enumerated.
            for (int i = 0; i < deleteArenaInfos.Length; ++i)
            {
                arenaSortedInfoMaps_.Remove(deleteArenaInfos[i]);
                DestroyArenaInfo(deleteArenaInfos[i]);
            }
        }

        // 刷新
        if (dataChanged)
            Save();
    }

    /// <summary>
    /// Adds the arena infos.
    /// </summary>
    /// <param name="arenaInfo">Arena info.</param>
    public virtual void AddArenaInfos(ArenaInfo arenaInfo)
    {
        // 如果queue太多弹出最小的log
        if (arenaSortedInfoMaps_.Count >= GlobalConfigManager.LimitArenaRankInfoCount)
        {
            // At the limit, the first entry in sorted order is evicted before adding, so the count
            // never goes above the limit.
            ArenaInfo deleteArenaInfo = arenaSortedInfoMaps_.Values.First();
            arenaSortedInfoMaps_.Remove(deleteArenaInfo);
            DestroyArenaInfo(deleteArenaInfo);
        }

        // Unlike the JSON overload, an existing equal key is replaced here.
        arenaSortedInfoMaps_[arenaInfo] = arenaInfo;

        // 刷新
        Save();
    }

    private void DestroyArenaInfo(ArenaInfo arenaInfo)
    {
        arenaInfo.OnDestroy();
    }

    /// <summary>
    /// Gets the arena info list.
    /// </summary>
    /// <returns>The arena info list.</returns>
    public virtual ArenaInfo[] GetArenaInfoList()
    {
        ArenaInfo[] arenaInfos = new ArenaInfo[arenaSortedInfoMaps_.Count];
        // Returns a copy in comparer order, so changing the array doesn't change the map.
        arenaSortedInfoMaps_.Values.CopyTo(arenaInfos, 0);

        return arenaInfos;
    }
    /// <summary>
    /// Gets the arena info count.
    /// </summary>
    /// <returns>The arena info count.</returns>
    public virtual int GetArenaInfoCount()
    {
        return arenaSortedInfoMaps_.Count;
    }

    /// <summary>
    /// 是否允许继续竞技场战斗
    /// </summary>
    /// <returns></returns>
    public virtual bool IsPermitArena()
    {
        return battleTimes_ > 0;
    }
    
    /// <summary>
    /// Sets the battle times.
    /// </summary>
    /// <param name="battleTimes">Battle times.</param>
    public virtual void SetBattleTimes(int battleTimes)
    {
        battleTimes_ = battleTimes;
    }

    /// <summary>
    /// Gets the battle times.
    /// </summary>
    /// <returns>The battle times.</returns>
    public virtual int GetBattleTimes()
    {
        return battleTimes_;
    }

    public virtual int GetMaxBattleCount()
    {
        return maxBattleCount_;
    }

    /// <summary>
    /// Gets the arena reward.
    /// </summary>
    /// <returns>The arena reward.</returns>
    /// <param name="rank">Rank.</param>
    public virtual ArenaRewardConfig GetArenaReward(int rank)
    {
        // A rank outside 1..table length gives null, which callers use to hide the reward.
        return (rank > 0 && rank <= arenaRewardArray_.Length) ? arenaRewardArray_[rank - 1] : null;
    }

    /// <summary>
    /// Gets the name of the battle log path.
    /// </summary>
    /// <returns>The battle log path.</returns>
    private string GetBattleLogPath()
    {
        return ARENA_MSG_PATH_PREFIX + "_" + PlayerInfo.GetInstance().GetUserId();
    }

    private bool IsNpc(string id)
    {
        // Ids shorter than three characters never count as npc, and the prefix match is case
        // sensitive.
        if (id.Length < 3)
            return false;
        string flag = id.Substring(0, 3);
        return flag.Equals("npc");
    }

    // 竞技场战报信息
    private SortedDictionary<LogInfo, ArenaInfo> arenaSortedInfoMaps_ = new SortedDictionary<LogInfo, ArenaInfo>(new LogInfoComparer());
    // 上次获取敌人时间
    private int lastFetchEnemyTime_ = 0;
    // 上次获取的信息段
    private int lastFetchEnemyRank_ = -1;
    // 挑战次数
    private int battleTimes_ = 0;
    // 最大挑战次数
    private int maxBattleCount_ = 15;
    // 敌人
    private ArenaRankData[] enemiesList_ = new ArenaRankData[4];

    // 奖励
    private ArenaRewardConfig[] arenaRewardArray_ = null;
    private JsonValue rewardJson_ = null;					// 读取的奖励信息
    private int lastRewardTime_ = 0;                        // 最近的刷新时间
}
