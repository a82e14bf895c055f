/*
 * Holds the signed-in player's profile as one shared object that is created lazily and can be
 * dropped with Clear. LoadBasic fills most fields from the server's "gameProfile" JSON and passes
 * sub-objects of that JSON to other manager singletons. LoadedPostInit then lets those managers
 * derive level, VIP level and task state. After loading, the rest of the game changes the state
 * through small add, cost, set and increment methods. Several adds and costs clamp to a cap or to
 * zero. Ship, cabin and sailor calls are forwarded to the inherited shipInfo_.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable()]
public class PlayerInfo : UserEntity
{
    /// <summary>
    /// The shared instance: GetInstance creates it on first use, and Clear sets it back to null.
    /// </summary>
    [NonSerialized()]
    private static PlayerInfo instance_;
    protected int storyId_;
    protected int eliteChapterId_;
    protected JsonValue netJsonInfo_;
    protected bool initSuccess_;
    /// <summary>
    /// Nothing in LoadBasic reads the arena and reward time/count fields below; they change only
    /// through their setters and adders.
    /// </summary>
    protected int arenaTime_;
    protected int arenaCount_;
    protected int rewardCount_;
    protected int rewardTime_;
    /// <summary>
    /// prevExp_ and nextExp_ are not read from JSON here; they change only through SetPrevExp and
    /// SetNextExp.
    /// </summary>
    private int prevExp_;
    private int nextExp_;
    /// <summary>
    /// The area id is not part of the profile JSON; it changes only through SetAreaId.
    /// </summary>
    private string areaId_;
    protected List<int> skills_;
    protected int expandSkillSlot_;
    protected bool isTest_;
    protected int continuitySignInCount_;
    protected int totalSignInCount_;
    protected int continuityLoginCount_;
    protected int totalLoginCount_;
    protected List<int> finishedTasks_;
    protected HashSet<int> finishedDailyTaskTypes_;
    protected int buildingCount_;
    protected int jailCapacity_;
    protected int nobilityLevel_;
    protected int vipScore_;
    protected int vipStartExp_;
    protected int vipEndExp_;
    protected HashSet<int> vipReward_;
    protected int suitId_;
    protected Dictionary<int, SuitInfo> suitInfoMap_;
    protected List<int> icons_;
    protected List<int> sailLogos_;
    protected int arenaWinNum_;
    protected int arenaTodayNum_;
    protected int buyCoinTimes_;
    protected int buyPpTimes_;
    protected int buyCoinTotalTimes_;
    protected int buyPpTotalTimes_;
    protected int refreshBarTimes_;
    protected int refreshBarTotalTimes_;
    protected int refreshSkillTimes_;
    protected int refreshSkillTotalTimes_;
    protected bool isGetDailyMoneyTask_;
    protected bool isGetVipDailyMoneyTask_;
    protected bool isGetArenaTodayTask_;
    protected bool isGetDailyPpTask_;
    protected bool isGetDailyNobilityTask_;
    protected bool isGetDailyNobilityPpTask_;
    protected int advancedRefreshBarTimes_;
    protected int availableSwitchSailorTokenTimes_;
    protected int maxSwitchSailorTokenTimes_;
    protected int buyArenaCount_;
    protected int exchangeDiamondCount_;
    protected int speedUpOfPillageCount_;
    protected int sailorTokenSwitchCount_;
    protected int availableFishTimes_;
    protected int maxFishTimes_;
    protected int coinCapacity_;
    protected int maxFriendCount_;
    /// <summary>
    /// Kept as long, as read by GetLong in LoadBasic; ResetShieldTime sets it to zero.
    /// </summary>
    protected long shieldTime_;
    protected int robAvailableCount_;
    protected int robRecoverTime_;
    protected Dictionary<int, int> skillAvailable_;
    protected int dailyTaskTimes_;
    protected int maxDailyTaskTimes_;
    /// <summary>
    /// Game time stamped at the end of LoadBasic; IsRequireFetch compares it with the current time.
    /// </summary>
    protected long lastFetchTime_;
    protected bool quickEndBattle_;
    protected bool freeQuickBattle_;

    /// <summary>
    /// Every collection is allocated here, so the loaders below can call Clear and Add on them
    /// before any JSON has arrived.
    /// </summary>
    public PlayerInfo() : base()
    {
        this.netJsonInfo_ = new JsonValue();
        this.skills_ = new List<int>();
        this.finishedTasks_ = new List<int>();
        this.finishedDailyTaskTypes_ = new HashSet<int>();
        this.vipReward_ = new HashSet<int>();
        this.suitInfoMap_ = new Dictionary<int, SuitInfo>();
        this.icons_ = new List<int>();
        this.sailLogos_ = new List<int>();
        this.skillAvailable_ = new Dictionary<int, int>();
    }
    /// <summary>
    /// Lazy creation with no locking. RuntimeServices.EqualityOperator is the Boo runtime equality
    /// helper, and here it acts as a null check.
    /// </summary>
    public static PlayerInfo GetInstance()
    {
        if (RuntimeServices.EqualityOperator(PlayerInfo.instance_, null))
        {
            PlayerInfo.instance_ = new PlayerInfo();
        }
        return PlayerInfo.instance_;
    }
    /// <summary>
    /// The next GetInstance builds a fresh, empty object. Code that kept a reference to the old
    /// object still sees the old data.
    /// </summary>
    public static void Clear()
    {
        PlayerInfo.instance_ = null;
    }
    public virtual bool IsTest()
    {
        return this.isTest_;
    }
    public virtual void SetTest()
    {
        this.isTest_ = true;
    }
    public virtual void SetIsInitSuccess(bool ret)
    {
        this.initSuccess_ = ret;
    }
    public virtual bool GetIsInitSuccess()
    {
        return this.initSuccess_;
    }
    /// <summary>
    /// Copies the "gameProfile" object into fields. Values read through JsonUtility get a fallback
    /// when the key is absent: email "null", gender "f", builderNum 2, storyId 0, and the
    /// configured elite start id. All other keys are read directly. Sub-objects such as "bag",
    /// "eliteStory" and "armaments", and the whole profile for the rob, daily-task and transcript
    /// managers, are passed on to those singletons. The day value "d" is read from the outer json,
    /// not from the profile. Cabins and sailors are not loaded here; see LoadCabins and
    /// LoadSailors.
    /// </summary>
    public virtual void LoadBasic(JsonValue json)
    {
        JsonValue vJson = json.Get("gameProfile");
        this.userId_ = NetUtility.GetGameProfileId(vJson);
        this.userName_ = vJson.Get("name").GetString();
        this.email_ = JsonUtility.GetString(vJson, "email", "null");
        this.gender_ = JsonUtility.GetString(vJson, "gender", "f");
        this.rank_ = vJson.Get("arenaRank").GetInt();
        this.robRank_ = vJson.Get("pillageRank").GetInt();
        this.moneyTotal_ = vJson.Get("moneyTotal").GetInt();
        this.coin_ = vJson.Get("coin").GetInt();
        this.money_ = vJson.Get("money").GetInt();
        this.exp_ = vJson.Get("exp").GetInt();
        this.repute_ = vJson.Get("repute").GetInt();
        this.physicalPower_ = vJson.Get("pp").GetInt();
        this.icon_ = vJson.Get("icon").GetInt();
        this.builderNum_ = JsonUtility.GetInt(vJson, "builderNum", 2);
        this.storyId_ = JsonUtility.GetInt(vJson, "storyId", 0);
        this.eliteChapterId_ = JsonUtility.GetInt(vJson, "eliteChapterId", (int )GlobalConfigManager.EliteStoryStartId);
        // A stored id of zero or below falls back to the configured start id. For example, if the
        // server sends 0, eliteChapterId_ becomes EliteStoryStartId.
        if (this.eliteChapterId_ <= 0)
        {
            this.eliteChapterId_ = (int )GlobalConfigManager.EliteStoryStartId;
        }
        // The skills, selected skills, tasks, daily task types and VIP rewards loaders each keep
        // their current contents when the JSON value reports IsNull.
        this.SetSkills(vJson.Get("skills"));
        this.SetSelectedSkills(vJson.Get("selectedSkills"));
        this.expandSkillSlot_ = vJson.Get("expandSkillSlot").GetInt();
        this.continuitySignInCount_ = vJson.Get("continuitySignInCount").GetInt();
        this.totalSignInCount_ = vJson.Get("totalSignInCount").GetInt();
        this.continuityLoginCount_ = vJson.Get("continuityLoginCount").GetInt();
        this.totalLoginCount_ = vJson.Get("totalLoginCount").GetInt();
        this.SetFinishedTasks(vJson.Get("finishTaskIds"));
        this.SetFinishedDailyTaskTypes(vJson.Get("finishDailyTaskTypes"));
        this.vipLevel_ = vJson.Get("vipLevel").GetInt();
        this.vipScore_ = vJson.Get("vipScore").GetInt();
        this.SetVipReward(vJson.Get("vipReward"));
        this.jailCapacity_ = vJson.Get("jailCapacity").GetInt();
        this.nobilityLevel_ = vJson.Get("nobilityLevel").GetInt();
        this.suitId_ = vJson.Get("suit").GetInt();
        this.LoadSuits(vJson.Get("suits"));
        JsonUtility.CopyJsonToIntList(vJson.Get("icons"), this.icons_);
        JsonUtility.CopyJsonToIntList(vJson.Get("sailLogos"), this.sailLogos_);
        this.arenaWinNum_ = vJson.Get("arenaWinNum").GetInt();
        this.arenaTodayNum_ = vJson.Get("arenaTodayNum").GetInt();
        this.shieldTime_ = vJson.Get("shieldTime").GetLong();
        this.robAvailableCount_ = vJson.Get("availablePillageCount").GetInt();
        // The time is read as a long and narrowed to the int field.
        this.robRecoverTime_ = (int )vJson.Get("lastRecoveryPillageTime").GetLong();
        this.buyPpTimes_ = vJson.Get("buyPpTimes").GetInt();
        this.buyCoinTimes_ = vJson.Get("buyCoinTimes").GetInt();
        this.coinCapacity_ = vJson.Get("coinCapacity").GetInt();
        this.maxFriendCount_ = vJson.Get("maxFriendCount").GetInt();
        // This field is filled from the key "freeRefreshSailrSkillTimes", spelled as the server
        // sends it.
        this.refreshSkillTimes_ = vJson.Get("freeRefreshSailrSkillTimes").GetInt();
        this.advancedRefreshBarTimes_ = vJson.Get("advanceRefreshBarCount").GetInt();
        this.availableSwitchSailorTokenTimes_ = vJson.Get("availableSwitchSailorTokenTimes").GetInt();
        this.maxSwitchSailorTokenTimes_ = vJson.Get("maxSwitchSailorTokenTimes").GetInt();
        this.availableFishTimes_ = vJson.Get("availableFishTimes").GetInt();
        this.maxFishTimes_ = vJson.Get("maxFishTimes").GetInt();
        // These manager loads run in the middle of LoadBasic, so the fields already assigned above
        // are set by then, and the fields assigned below are not yet set.
        KnapsackManager.GetInstance().Load(vJson.Get("bag"));
        EliteStoryManager.GetInstance().RefreshInfo(vJson.Get("eliteStory"));
        ArmamentManager.GetInstance().Load(vJson.Get("armaments"));
        RobManager.GetInstance().FetchConvoyPlayer(vJson);
        DailyTaskManager.GetInstance().Load(vJson);
        // The available count comes from "availDailyTaskCount" and the maximum from
        // "dailyTaskCount".
        this.dailyTaskTimes_ = vJson.Get("availDailyTaskCount").GetInt();
        this.maxDailyTaskTimes_ = vJson.Get("dailyTaskCount").GetInt();
        TranscriptManager.GetInstance().FetchTreasureCount(vJson);
        ArenaManager.GetInstance().SetBattleTimes(vJson.Get("availableArenaTimes").GetInt());
        this.buyArenaCount_ = vJson.Get("arenaBuyCount").GetInt();
        // exchangeDiamondCount_ is loaded from the key "exchangeCoinCount".
        this.exchangeDiamondCount_ = vJson.Get("exchangeCoinCount").GetInt();
        this.speedUpOfPillageCount_ = vJson.Get("pillageSpeedUpCount").GetInt();
        this.sailorTokenSwitchCount_ = vJson.Get("buySailorTokenSwitchCount").GetInt();
        // This starts the fetch bucket that IsRequireFetch tests against.
        this.lastFetchTime_ = GameManager.GetInstance().GetCurrentTime();
        SocketManager.GetInstance().SetDay(json.Get("d").GetInt());
        // Both flags arrive as integers; any positive value counts as true.
        this.quickEndBattle_ = vJson.Get("quickEndBattle").GetInt() > 0;
        this.freeQuickBattle_ = vJson.Get("freeQuickBattle").GetInt() > 0;
    }
    /// <summary>
    /// The battle payload comes entirely from the current ship.
    /// </summary>
    public virtual JsonValue GenBattleData()
    {
        return this.shipInfo_.GenShipBattleInfo();
    }
    public virtual void LoadCabins(JsonValue cabinsJson)
    {
        this.shipInfo_.LoadCabins(cabinsJson);
    }
    public virtual void LoadSailors(JsonValue sailorJson)
    {
        this.shipInfo_.LoadSailors(sailorJson);
    }
    /// <summary>
    /// Passes GetInstance() rather than this, so the managers always work on the shared object.
    /// LoadBasic stores exp_ and vipScore_ but never level_ or the VIP exp bounds, which have their
    /// own setters below.
    /// </summary>
    public virtual void LoadedPostInit()
    {
        PlayerManager.GetInstance().InitLevel(PlayerInfo.GetInstance());
        PlayerManager.GetInstance().InitVipLevel(PlayerInfo.GetInstance());
        TranscriptManager.GetInstance().CheckStoryId();
        TaskManager.GetInstance().LoginPostInit();
    }
    public virtual void PostLoad()
    {
        this.shipInfo_.PostLoad();
    }
    public virtual ShipInfo GetCurShip()
    {
        return this.shipInfo_;
    }
    public virtual CabinInfo GetCabinData(int index)
    {
        return this.shipInfo_.GetCabin(index);
    }
    public virtual void SetRank(int rank)
    {
        this.rank_ = rank;
    }
    public virtual string GetAreaId()
    {
        return this.areaId_;
    }
    public virtual void SetAreaId(string areaId)
    {
        this.areaId_ = areaId;
    }
    public virtual void SetIcon(int icon)
    {
        this.icon_ = icon;
    }
    public virtual void SetPhysicalPower(int val)
    {
        this.physicalPower_ = val;
    }
    /// <summary>
    /// Clamps to GetMaxPhysicalPower after adding. For example, 95 + 10 with a max of 100 gives
    /// 100. If the value was already above the max, for instance 120 set by SetPhysicalPower,
    /// adding 5 brings it down to 100.
    /// </summary>
    public virtual void AddPhysicalPower(int val)
    {
        this.physicalPower_ += val;
        this.physicalPower_ = Mathf.Min(this.physicalPower_, this.GetMaxPhysicalPower());
    }
    /// <summary>
    /// Never refuses a cost; it floors at zero, so 3 − 5 gives 0. Callers that must not overspend
    /// check IsPhysicalPowerEnough first.
    /// </summary>
    public virtual void CostPhysicalPower(int val)
    {
        this.physicalPower_ -= val;
        this.physicalPower_ = Mathf.Max(this.physicalPower_, 0);
    }
    public virtual bool IsPhysicalPowerEnough(int val)
    {
        return val <= this.physicalPower_;
    }
    public virtual bool IsPhysicalPowerFull()
    {
        return this.physicalPower_ >= this.GetMaxPhysicalPower();
    }
    public virtual void SetCoin(int val)
    {
        this.coin_ = val;
    }
    public virtual int GetCoin()
    {
        return this.coin_;
    }
    /// <summary>
    /// Capped at coinCapacity_, and any surplus is dropped. For example, 900 + 200 with a capacity
    /// of 1000 gives 1000. Before LoadBasic the capacity is 0, so any add leaves at most 0.
    /// </summary>
    public virtual void AddCoin(int val)
    {
        this.coin_ += val;
        this.coin_ = Mathf.Min(this.coin_, this.coinCapacity_);
    }
    /// <summary>
    /// Floors at zero instead of refusing; IsCoinEnough is the check to use before spending.
    /// </summary>
    public virtual void CostCoin(int val)
    {
        this.coin_ -= val;
        this.coin_ = Mathf.Max(this.coin_, 0);
    }
    public virtual bool IsCoinEnough(int cost)
    {
        return cost <= this.coin_;
    }
    /// <summary>
    /// Unlike coin and physical power, repute has no upper cap.
    /// </summary>
    public virtual void AddRepute(int reputeAdd)
    {
        this.repute_ += reputeAdd;
    }
    public virtual void CostRepute(int reputeAdd)
    {
        this.repute_ -= reputeAdd;
        this.repute_ = Mathf.Max(this.repute_, 0);
    }
    public virtual bool IsReputeEnough(int val)
    {
        return val <= this.repute_;
    }
    /// <summary>
    /// Money has no upper cap; only CostMoney clamps, at zero.
    /// </summary>
    public virtual void AddMoney(int moneyEarn)
    {
        this.money_ += moneyEarn;
    }
    public virtual void CostMoney(int moneySpend)
    {
        this.money_ -= moneySpend;
        this.money_ = Mathf.Max(this.money_, 0);
    }
    public virtual bool IsMoneyEnough(int cost)
    {
        return cost <= this.money_;
    }
    /// <summary>
    /// The three exp adders differ only in which PlayerManager recalculation runs after exp_ grows.
    /// </summary>
    public virtual void AddExp(int exp)
    {
        this.exp_ += exp;
        PlayerManager.GetInstance().CalPlayerExp();
    }
    public virtual void AddExpForTranscript(int exp)
    {
        this.exp_ += exp;
        PlayerManager.GetInstance().CalPlayerExpForTranscript();
    }
    public virtual void AddExpForQuickBattle(int exp)
    {
        this.exp_ += exp;
        PlayerManager.GetInstance().CalPlayerExpForQuickBattle();
    }
    /// <summary>
    /// Sets exp with no PlayerManager recalculation, unlike the Add variants.
    /// </summary>
    public virtual void SetExp(int exp)
    {
        this.exp_ = exp;
    }
    public virtual void SetPlayerNetInfo(JsonValue info)
    {
        this.netJsonInfo_ = info;
    }
    public virtual void SetUserId(string userId)
    {
        this.userId_ = userId;
    }
    public virtual void SetUserName(string name)
    {
        this.userName_ = name;
    }
    public virtual void SetEmail(string email)
    {
        this.email_ = email;
    }
    public virtual void SetGender(string gender)
    {
        this.gender_ = gender;
    }
    public virtual void SetStoryId(int id)
    {
        this.storyId_ = id;
    }
    /// <summary>
    /// The chapter is not stored; TranscriptManager computes it from the current story id on every
    /// call.
    /// </summary>
    public virtual int GetChapterId()
    {
        return TranscriptManager.GetInstance().CalChapterId(this.storyId_);
    }
    public virtual int GetStoryId()
    {
        return this.storyId_;
    }
    public virtual void SetEliteChapterId(int id)
    {
        this.eliteChapterId_ = id;
    }
    public virtual int GetEliteChapterId()
    {
        return this.eliteChapterId_;
    }
    public virtual int GetArenaTime()
    {
        return this.arenaTime_;
    }
    public virtual void SetArenaTime(int time)
    {
        this.arenaTime_ = time;
    }
    public virtual int GetArenaCount()
    {
        return this.arenaCount_;
    }
    /// <summary>
    /// Adds to the counter and always returns 0.
    /// </summary>
    public virtual int AddArenaCount(int count)
    {
        this.arenaCount_ += count;
        return 0;
    }
    public virtual int GetRewardTime()
    {
        return this.rewardTime_;
    }
    public virtual void SetRewardTime(int time)
    {
        this.rewardTime_ = time;
    }
    public virtual int GetRewardCount()
    {
        return this.rewardCount_;
    }
    public virtual void AddRewardCount(int count)
    {
        this.rewardCount_ += count;
    }
    public virtual void SetRewardCount(int count)
    {
        this.rewardCount_ = count;
    }
    public override int GetBuilderNum()
    {
        return this.builderNum_;
    }
    public virtual void SetBuilderNum(int builderNum)
    {
        this.builderNum_ = builderNum;
    }
    public virtual bool IsUserInfo()
    {
        return true;
    }
    public virtual int GetPrevExp()
    {
        return this.prevExp_;
    }
    public virtual void SetPrevExp(int val)
    {
        this.prevExp_ = val;
    }
    public virtual int GetNextExp()
    {
        return this.nextExp_;
    }
    public virtual void SetNextExp(int val)
    {
        this.nextExp_ = val;
    }
    public virtual void SetLevel(int val)
    {
        this.level_ = val;
    }
    public virtual void SetVipLevel(int val)
    {
        this.vipLevel_ = val;
    }
    public virtual void SetVipStartExp(int val)
    {
        this.vipStartExp_ = val;
    }
    public virtual int GetVipStartExp()
    {
        return this.vipStartExp_;
    }
    public virtual void SetVipEndExp(int val)
    {
        this.vipEndExp_ = val;
    }
    public virtual int GetVipEndExp()
    {
        return this.vipEndExp_;
    }
    public virtual void SetVipScore(int val)
    {
        this.vipScore_ = val;
    }
    public virtual int GetVipScore()
    {
        return this.vipScore_;
    }
    public virtual void AddSkill(int skillId)
    {
        this.skills_.Add(skillId);
    }
    public virtual void RemoveSkill(int skillId)
    {
        this.skills_.Remove(skillId);
    }
    public virtual List<int> GetSkills()
    {
        return this.skills_;
    }
    /// <summary>
    /// A JSON null keeps the current list. Otherwise the list is replaced by the array's values in
    /// order, duplicates included.
    /// </summary>
    public virtual void SetSkills(JsonValue jsonData)
    {
        if (jsonData.IsNull())
        {
            return;
        }
        this.skills_.Clear();
        if (!RuntimeServices.EqualityOperator(null, jsonData))
        {
            for (int i = 0; i < jsonData.GetLength(); i++)
            {
                this.AddSkill(jsonData.Get(i).GetInt());
            }
        }
    }
    /// <summary>
    /// Fills selectedSkills_ keys 1 to 6 from array positions 0 to 5. A shorter array pads with 0
    /// and entries past six are ignored. For example, [11, 12] gives {1:11, 2:12, 3:0, 4:0, 5:0,
    /// 6:0}.
    /// </summary>
    public virtual void SetSelectedSkills(JsonValue jsonData)
    {
        if (jsonData.IsNull())
        {
            return;
        }
        this.selectedSkills_.Clear();
        for (int i = 0; i < 6; i++)
        {
            if (i >= jsonData.GetLength())
            {
                this.selectedSkills_[i + 1] = 0;
                continue;
            }
            this.selectedSkills_[i + 1] = jsonData.Get(i).GetInt();
        }
        if (this.selectedSkills_.Count == 0)
        {
            for (int k = 1; k <= 6; k++)
            {
                this.selectedSkills_[k] = 0;
            }
        }
    }
    public virtual void ExpandSkillSlot()
    {
        this.expandSkillSlot_++;
    }
    /// <summary>
    /// True once ExpandSkillSlot has run at least once, or when the loaded value is positive.
    /// </summary>
    public virtual bool IsExpandSkillSlot()
    {
        return this.expandSkillSlot_ > 0;
    }
    /// <summary>
    /// Each distinct selected skill code starts at level 1. Sailor skill bonuses are added only to
    /// codes that are already selected, and the sum is capped at 10. For example, selected {5} with
    /// sailor skills {5:4, 7:2} gives {5:5}, and 7 is ignored. A sailor value of 12 for skill 5
    /// would give 10. Empty slots hold 0, so key 0 appears whenever a slot is empty.
    /// </summary>
    public virtual Dictionary<int, int> GetSelectedSkillsWithLevel()
    {
        Dictionary<int, int> result = new Dictionary<int, int>();
        foreach (int skillCode in this.selectedSkills_.Values)
        {
            result[skillCode] = 1;
        }
        Dictionary<int, int> sailorSkills = PlayerInfo.GetInstance().GetCurShip().GetAllSailorSkills();
        foreach (KeyValuePair<int, int> item in sailorSkills)
        {
            if (result.ContainsKey(item.Key))
            {
                int newValue = result[item.Key];
                newValue = Mathf.Min(newValue + item.Value, 10);
                result[item.Key] = newValue;
            }
        }
        return result;
    }
    /// <summary>
    /// A missing or null JSON keeps the current map. Otherwise the map is rebuilt, keyed by each
    /// suit's id_, and a later duplicate id replaces an earlier one. In both cases, if
    /// DEFAULT_SUIT_ID is absent, an entry initialized by SetupData is added under its own id_.
    /// </summary>
    public virtual void LoadSuits(JsonValue json)
    {
        int i = new int();
        SuitInfo info = default(SuitInfo);
        if (!RuntimeServices.EqualityOperator(json, null) && !json.IsNull())
        {
            this.suitInfoMap_.Clear();
            for (i = 0; i < json.GetLength(); i++)
            {
                info = new SuitInfo();
                info.Init(json.Get(i));
                this.suitInfoMap_[info.id_] = info;
            }
        }
        if (!this.suitInfoMap_.ContainsKey(GlobalConfig.DEFAULT_SUIT_ID))
        {
            SuitInfo newInfo = new SuitInfo();
            newInfo.SetupData();
            this.suitInfoMap_[newInfo.id_] = newInfo;
        }
    }
    /// <summary>
    /// Returns a new array of the map's values in dictionary enumeration order; changing the array
    /// does not change the map, but the SuitInfo objects are shared.
    /// </summary>
    public virtual SuitInfo[] GetSuitInfos()
    {
        SuitInfo[] result = new SuitInfo[this.suitInfoMap_.Count];
        this.suitInfoMap_.Values.CopyTo(result, 0);
        return result;
    }
    public virtual void SetSuits(JsonValue json)
    {
        this.LoadSuits(json);
    }
    public virtual bool IsInSuits(int id)
    {
        return this.suitInfoMap_.ContainsKey(id);
    }
    public virtual SuitInfo GetSelectSuitInfo()
    {
        return this.GetSuitInfo(this.suitId_);
    }
    public virtual int GetSelectSuit()
    {
        // The returned id comes from the resolved suit. If suitId_ is not owned, this yields the
        // default suit's id rather than suitId_.
        SuitInfo selectedSuitInfo = this.GetSelectSuitInfo();
        return selectedSuitInfo.id_;
    }
    /// <summary>
    /// Unknown ids fall back to the entry under DEFAULT_SUIT_ID. That entry is read with the
    /// indexer, which throws KeyNotFoundException if the key is missing.
    /// </summary>
    public virtual SuitInfo GetSuitInfo(int id)
    {
        return this.GetSuitInfo(id, this.suitInfoMap_[GlobalConfig.DEFAULT_SUIT_ID]);
    }
    /// <summary>
    /// Passing null as the default lets a caller detect a missing suit, which is how SetSuitInfo
    /// uses it.
    /// </summary>
    public virtual SuitInfo GetSuitInfo(int id, SuitInfo defaultSuit)
    {
        SuitInfo result = null;
        return this.suitInfoMap_.TryGetValue(id, out result) ? result : defaultSuit;
    }
    /// <summary>
    /// Copies the four appearance fields into the stored entry and creates the entry if the id is
    /// new. The val object itself is never stored, so later changes to val do not reach the map.
    /// </summary>
    public virtual void SetSuitInfo(SuitInfo val)
    {
        SuitInfo suitInfo = this.GetSuitInfo(val.id_, null);
        if (RuntimeServices.EqualityOperator(suitInfo, null))
        {
            suitInfo = new SuitInfo();
            suitInfo.id_ = val.id_;
            this.suitInfoMap_[val.id_] = suitInfo;
        }
        suitInfo.logoId_ = val.logoId_;
        suitInfo.logoColor_ = val.logoColor_;
        suitInfo.meshId_ = val.meshId_;
        suitInfo.meshColor_ = val.meshColor_;
    }
    public virtual void SetSelectSuit(int suit)
    {
        this.suitId_ = suit;
    }
    public virtual List<int> GetIcons()
    {
        return this.icons_;
    }
    public virtual void SetIcons(JsonValue json)
    {
        JsonUtility.CopyJsonToIntList(json, this.icons_);
    }
    /// <summary>
    /// A linear scan over the list; a match on any position returns true.
    /// </summary>
    public virtual bool IsInIcons(int icon)
    {
        foreach (int ic in this.icons_)
        {
            if (ic == icon)
            {
                return true;
            }
        }
        return false;
    }
    public virtual List<int> GetSailLogos()
    {
        return this.sailLogos_;
    }
    public virtual void SetSailLogos(JsonValue json)
    {
        JsonUtility.CopyJsonToIntList(json, this.sailLogos_);
    }
    public virtual bool IsInSailLogos(int sailLogo)
    {
        foreach (int sl in this.sailLogos_)
        {
            if (sl == sailLogo)
            {
                return true;
            }
        }
        return false;
    }
    public virtual int GetArenaWinNum()
    {
        return this.arenaWinNum_;
    }
    public virtual int GetArenaTodayNum()
    {
        return this.arenaTodayNum_;
    }
    public virtual void SetArenaTodayNum(int val)
    {
        this.arenaTodayNum_ = val;
    }
    public virtual void IncContinuitySignInCount()
    {
        this.continuitySignInCount_++;
    }
    public virtual int GetContinuitySignInCount()
    {
        return this.continuitySignInCount_;
    }
    public virtual void IncTotalSignInCount()
    {
        this.totalSignInCount_++;
    }
    public virtual int GetTotalSignInCount()
    {
        return this.totalSignInCount_;
    }
    public virtual int GetContinuityLoginCount()
    {
        return this.continuityLoginCount_;
    }
    public virtual int GetTotalLoginCount()
    {
        return this.totalLoginCount_;
    }
    public virtual void AddFinishedDailyTaskType(int val)
    {
        this.finishedDailyTaskTypes_.Add(val);
    }
    /// <summary>
    /// Stored in a HashSet, so repeated types in the JSON collapse into one entry.
    /// </summary>
    public virtual void SetFinishedDailyTaskTypes(JsonValue jsonData)
    {
        if (jsonData.IsNull())
        {
            return;
        }
        this.finishedDailyTaskTypes_.Clear();
        for (int i = 0; i < jsonData.GetLength(); i++)
        {
            this.finishedDailyTaskTypes_.Add(jsonData.Get(i).GetInt());
        }
    }
    public virtual bool HasDailyTaskType(int val)
    {
        return this.finishedDailyTaskTypes_.Contains(val);
    }
    /// <summary>
    /// Also a HashSet; ContainsVipReward is a constant-time lookup.
    /// </summary>
    public virtual void SetVipReward(JsonValue jsonData)
    {
        if (jsonData.IsNull())
        {
            return;
        }
        this.vipReward_.Clear();
        for (int i = 0; i < jsonData.GetLength(); i++)
        {
            this.vipReward_.Add(jsonData.Get(i).GetInt());
        }
    }
    public virtual bool ContainsVipReward(int val)
    {
        return this.vipReward_.Contains(val);
    }
    public virtual void AddFinishedTask(int val)
    {
        this.finishedTasks_.Add(val);
    }
    /// <summary>
    /// A List keeps duplicates and load order; HasFinishedTask scans it linearly.
    /// </summary>
    public virtual void SetFinishedTasks(JsonValue jsonData)
    {
        if (jsonData.IsNull())
        {
            return;
        }
        this.finishedTasks_.Clear();
        for (int i = 0; i < jsonData.GetLength(); i++)
        {
            this.finishedTasks_.Add(jsonData.Get(i).GetInt());
        }
    }
    public virtual List<int> GetFinishedTasks()
    {
        return this.finishedTasks_;
    }
    public virtual bool HasFinishedTask(int val)
    {
        return this.finishedTasks_.Contains(val);
    }
    /// <summary>
    /// Only the exp part of the reward is applied here. Zero or negative exp is skipped, so a
    /// reward can never lower exp.
    /// </summary>
    public virtual void ReceiveReward(RewardInfo reward)
    {
        if (reward.GetExp() > 0)
        {
            this.AddExp(reward.GetExp());
        }
    }
    public virtual void ReceiveRewardForTranscript(RewardInfo reward)
    {
        if (reward.GetExp() > 0)
        {
            this.AddExpForTranscript(reward.GetExp());
        }
    }
    /// <summary>
    /// Each currency item is tested against all five types on its own, and any other type is
    /// ignored. Coin goes through the capacity cap, physical power through the max cap, and exp
    /// through the transcript recalculation.
    /// </summary>
    public virtual void ReceiveRewardForTreasure(RewardInfo reward)
    {
        List<KnapsackItem> currencyRewardItems = reward.GetCurrencyItem();
        foreach (KnapsackItem ki in currencyRewardItems)
        {
            if (ki.GetItemType() == KnapsackType.Coin)
            {
                this.AddCoin(ki.GetNum());
            }
            if (ki.GetItemType() == KnapsackType.Exp)
            {
                this.AddExpForTranscript(ki.GetNum());
            }
            if (ki.GetItemType() == KnapsackType.Repute)
            {
                this.AddRepute(ki.GetNum());
            }
            if (ki.GetItemType() == KnapsackType.Money)
            {
                this.AddMoney(ki.GetNum());
            }
            if (ki.GetItemType() == KnapsackType.PhysicalPower)
            {
                this.AddPhysicalPower(ki.GetNum());
            }
        }
    }
    public virtual void ReceiveRewardForQuickBattle(RewardInfo reward)
    {
        if (reward.GetExp() > 0)
        {
            this.AddExpForQuickBattle(reward.GetExp());
        }
    }
    public virtual SailorInfo GetSailor(long key)
    {
        return this.shipInfo_.GetSailor(key);
    }
    public virtual int GetBuildingCount()
    {
        return this.buildingCount_;
    }
    public virtual void SetBuildingCount(int val)
    {
        this.buildingCount_ = val;
    }
    /// <summary>
    /// Capped at builderNum_. With 2 builders and 2 jobs running, another increment leaves 2, and
    /// IsBuilderBusy stays true.
    /// </summary>
    public virtual void IncBuildingCount()
    {
        this.buildingCount_++;
        this.buildingCount_ = Mathf.Min(this.buildingCount_, this.builderNum_);
    }
    /// <summary>
    /// Floors at zero, so extra decrements have no effect.
    /// </summary>
    public virtual void DecBuildingCount()
    {
        this.buildingCount_--;
        this.buildingCount_ = Math.Max(0, this.buildingCount_);
    }
    public virtual bool IsBuilderBusy()
    {
        return this.buildingCount_ >= this.builderNum_;
    }
    public virtual void SetJailCapacity(int val)
    {
        this.jailCapacity_ = val;
    }
    public virtual int GetJailCapacity()
    {
        return this.jailCapacity_;
    }
    public virtual void SetNobilityLevel(int val)
    {
        this.nobilityLevel_ = val;
    }
    public virtual int GetNobilityLevel()
    {
        return this.nobilityLevel_;
    }
    public virtual int GetBuyCoinTimes()
    {
        return this.buyCoinTimes_;
    }
    public virtual void SetBuyCoinTimes(int val)
    {
        this.buyCoinTimes_ = val;
    }
    public virtual int GetRobAvailableCount()
    {
        return this.robAvailableCount_;
    }
    public virtual void SetRobAvailableCount(int robAvailableCount)
    {
        this.robAvailableCount_ = robAvailableCount;
    }
    /// <summary>
    /// Refuses only when the count is already at or above MaxTimesOfPillage. The add itself is not
    /// clamped, so with a max of 10, 9 + 3 gives 12. The check reads the count through the shared
    /// instance, not this.
    /// </summary>
    public virtual void AddRobAvailableCount(int val)
    {
        if (PlayerInfo.GetInstance().GetRobAvailableCount() >= GlobalConfigManager.MaxTimesOfPillage)
        {
            return;
        }
        this.robAvailableCount_ += val;
    }
    /// <summary>
    /// The guard tests the value before subtracting. From 0, a call with 1 gives −1, and calls
    /// after that return early.
    /// </summary>
    public virtual void DecRobAvailableCount(int val)
    {
        if (this.robAvailableCount_ < 0)
        {
            return;
        }
        this.robAvailableCount_ -= val;
    }
    public virtual long GetRobRecoverTime()
    {
        return this.robRecoverTime_;
    }
    /// <summary>
    /// The long argument is narrowed to the int field.
    /// </summary>
    public virtual void SetRobRecoverTime(long val)
    {
        this.robRecoverTime_ = (int )val;
    }
    public virtual long GetShiledTime()
    {
        return this.shieldTime_;
    }
    /// <summary>
    /// Clears the shield and always returns 0.
    /// </summary>
    public virtual long ResetShieldTime()
    {
        this.shieldTime_ = 0;
        return 0;
    }
    public virtual int GetBuyPpTimes()
    {
        return this.buyPpTimes_;
    }
    public virtual void SetBuyPpTimes(int val)
    {
        this.buyPpTimes_ = val;
    }
    public virtual int GetBuyCoinTotalTimes()
    {
        return this.buyCoinTotalTimes_;
    }
    public virtual void SetBuyCoinTotalTimes(int val)
    {
        this.buyCoinTotalTimes_ = val;
    }
    public virtual int GetBuyPpTotalTimes()
    {
        return this.buyPpTotalTimes_;
    }
    public virtual void SetBuyPpTotalTimes(int val)
    {
        this.buyPpTotalTimes_ = val;
    }
    public virtual int GetRefreshBarTimes()
    {
        return this.refreshBarTimes_;
    }
    public virtual void SetRefreshBarTimes(int val)
    {
        this.refreshBarTimes_ = val;
    }
    public virtual int GetRefreshBarTotalTimes()
    {
        return this.refreshBarTotalTimes_;
    }
    public virtual void SetRefreshBarTotalTimes(int val)
    {
        this.refreshBarTotalTimes_ = val;
    }
    public virtual int GetRefreshSkillTimes()
    {
        return this.refreshSkillTimes_;
    }
    public virtual void SetRefreshSkillTimes(int val)
    {
        this.refreshSkillTimes_ = val;
    }
    public virtual int GetRefreshSkillTotalTimes()
    {
        return this.refreshSkillTotalTimes_;
    }
    public virtual void SetRefreshSkillTotalTimes(int val)
    {
        this.refreshSkillTotalTimes_ = val;
    }
    public virtual bool IsGetDailyMoneyTask()
    {
        return this.isGetDailyMoneyTask_;
    }
    public virtual void SetGetDailyMoneyTask(bool val)
    {
        this.isGetDailyMoneyTask_ = val;
    }
    public virtual bool IsGetVipDailyMoneyTask()
    {
        return this.isGetVipDailyMoneyTask_;
    }
    public virtual void SetGetVipDailyMoneyTask(bool val)
    {
        this.isGetVipDailyMoneyTask_ = val;
    }
    public virtual bool IsGetArenaTodayTask()
    {
        return this.isGetArenaTodayTask_;
    }
    public virtual void SetGetArenaTodayTask(bool val)
    {
        this.isGetArenaTodayTask_ = val;
    }
    public virtual bool IsGetDailyPpTask()
    {
        return this.isGetDailyPpTask_;
    }
    public virtual void SetGetDailyPpTask(bool val)
    {
        this.isGetDailyPpTask_ = val;
    }
    public virtual bool IsGetDailyNobilityTask()
    {
        return this.isGetDailyNobilityTask_;
    }
    public virtual void SetGetDailyNobilityTask(bool val)
    {
        this.isGetDailyNobilityTask_ = val;
    }
    public virtual bool IsGetDailyNobilityPpTask()
    {
        return this.isGetDailyNobilityPpTask_;
    }
    public virtual void SetGetDailyNobilityPpTask(bool val)
    {
        this.isGetDailyNobilityPpTask_ = val;
    }
    public virtual int GetAdvancedRefreshBarTimes()
    {
        return this.advancedRefreshBarTimes_;
    }
    public virtual void SetAdvancedRefreshBarTimes(int val)
    {
        this.advancedRefreshBarTimes_ = val;
    }
    public virtual void SetAvailableSwitchSailorTokenTimes(int val)
    {
        this.availableSwitchSailorTokenTimes_ = val;
    }
    public virtual int GetAvailableSwitchSailorTokenTimes()
    {
        return this.availableSwitchSailorTokenTimes_;
    }
    public virtual int GetMaxSwitchSailorTokenTimes()
    {
        return this.maxSwitchSailorTokenTimes_;
    }
    public virtual int GetMaxFishTimes()
    {
        return this.maxFishTimes_;
    }
    public virtual int GetAvailableFishTimes()
    {
        return this.availableFishTimes_;
    }
    public virtual void SetAvailableFishTimes(int availCount)
    {
        this.availableFishTimes_ = availCount;
    }
    public virtual void SetCoinCapacity(int val)
    {
        this.coinCapacity_ = val;
    }
    public virtual int GetCoinCapacity()
    {
        return this.coinCapacity_;
    }
    public virtual int GetMaxFriendCount()
    {
        return this.maxFriendCount_;
    }
    /// <summary>
    /// True at or above capacity. While coinCapacity_ is 0, any coin total of zero or more counts
    /// as full.
    /// </summary>
    public virtual bool IsCoinFull()
    {
        return this.coin_ >= this.coinCapacity_;
    }
    /// <summary>
    /// Puts the current time and lastFetchTime_ into buckets of EliteStoryFetchInterval, in
    /// whatever unit GetCurrentTime uses, and reports true when the buckets differ. For example,
    /// with an interval of 3600, a last fetch at 7100 is in bucket 1 and a current time of 7300 is
    /// in bucket 2, so the result is true. The result depends on crossing a bucket boundary, not on
    /// elapsed time.
    /// </summary>
    public virtual bool IsRequireFetch()
    {
        int fetchT = (int )((double )GameManager.GetInstance().GetCurrentTime() / (double )GlobalConfigManager.EliteStoryFetchInterval);
        int t = (int )((double )this.lastFetchTime_ / (double )GlobalConfigManager.EliteStoryFetchInterval);
        return !(fetchT == t);
    }
    /// <summary>
    /// Only ranks strictly above 1000 show as "1000+"; rank 1000 itself prints as "1000".
    /// </summary>
    public virtual string GetRankString()
    {
        string ret = null;
        if (this.GetRank() > 1000)
        {
            ret = "1000+";
        }
        else
        {
            ret = this.GetRank().ToString();
        }
        return ret;
    }
    /// <summary>
    /// The pillage rank uses a wider cutoff: values above 9999 show as "9999+".
    /// </summary>
    public virtual string GetRobRankString()
    {
        string ret = null;
        if (this.GetRobRank() > 9999)
        {
            ret = "9999+";
        }
        else
        {
            ret = this.GetRobRank().ToString();
        }
        return ret;
    }
    public virtual int GetBuyArenaCount()
    {
        return this.buyArenaCount_;
    }
    public virtual int GetDeltaExchangeDiamondCount()
    {
        return this.exchangeDiamondCount_;
    }
    public virtual int GetSpeedUpOfPillageCount()
    {
        return this.speedUpOfPillageCount_;
    }
    public virtual int GetSailorTokenSwitchCount()
    {
        return this.sailorTokenSwitchCount_;
    }
    /// <summary>
    /// Each Inc method returns the counter's new value, because the compound assignment is itself
    /// the return expression.
    /// </summary>
    public virtual int IncBuyArenaCount()
    {
        return this.buyArenaCount_ += 1;
    }
    public virtual int IncDeltaExchangeDiamondCount()
    {
        return this.exchangeDiamondCount_ += 1;
    }
    public virtual int IncSpeedUpOfPillageCount()
    {
        return this.speedUpOfPillageCount_ += 1;
    }
    public virtual int IncSailorTokenSwitcCount()
    {
        return this.sailorTokenSwitchCount_ += 1;
    }
    /// <summary>
    /// Returns the live dictionary, so callers that change it change the player's state.
    /// </summary>
    public virtual Dictionary<int, int> GetSkillAvailable()
    {
        return this.skillAvailable_;
    }
    public virtual void SetDailyTaskTimes(int val)
    {
        this.dailyTaskTimes_ = val;
    }
    public virtual int GetDailyTaskTimes()
    {
        return this.dailyTaskTimes_;
    }
    public virtual int GetMaxDailyTaskTimes()
    {
        return this.maxDailyTaskTimes_;
    }
    /// <summary>
    /// Both quick-battle flags are set only by LoadBasic and have no setters.
    /// </summary>
    public virtual bool GetQuickEndBattle()
    {
        return this.quickEndBattle_;
    }
    public virtual bool GetFreeQuickBattle()
    {
        return this.freeQuickBattle_;
    }
}
