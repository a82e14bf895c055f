/*
 * Loads game tuning values from a JSON config into static fields, and turns a count or level into
 * a price or threshold from those values. Load fetches the config and flattens its root list of
 * key/value entries with ToFlatJson. It then assigns each field; comma-separated entries become
 * int arrays, or are parsed into the shared lists by GetListValues. Every lookup method reads
 * these statics, so Load must run first, or the arrays are null and the lists empty. Tiered prices
 * clamp an index past the end to the last entry, through GetArrayValue or an equal inline test.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class GlobalConfigManager
{
    [NonSerialized]
    private const string CONFIG_FILE_NAME = "GameConfigValues";
    [NonSerialized]
    private const string CONFIG_JSON_ROOT = "root";
    /// <summary>
    /// Load reads this through JsonUtility.GetInt with the field's current value as fallback, so
    /// this initializer is the value kept when the key is absent; the other initialized fields read
    /// that way work the same.
    /// </summary>
    [NonSerialized]
    public static int BaseLevelOfArena = 10;
    [NonSerialized]
    public static int BaseLevelOfTreasure = 20;
    /// <summary>
    /// Fields with no initializer stay at 0 or null until Load assigns them.
    /// </summary>
    [NonSerialized]
    public static double PerfectDreamValue;
    [NonSerialized]
    public static int ExpandLivingCabinMoneyNum;
    [NonSerialized]
    public static int ExpandSkillSlotMoneyNum;
    [NonSerialized]
    public static int MaxPhysicalPower;
    [NonSerialized]
    public static int FirstBookTypeExp;
    [NonSerialized]
    public static int SecondBookTypeExp;
    [NonSerialized]
    public static int ThirdBookTypeExp;
    [NonSerialized]
    public static float RateOfCabinDepreciation;
    [NonSerialized]
    public static int CoinNumPerDiamond;
    [NonSerialized]
    public static int SecondsPerDiamond;
    [NonSerialized]
    public static int PhysicalPowerOfArena;
    [NonSerialized]
    public static int PhysicalPowerOfArenaTryBattle;
    [NonSerialized]
    public static int JailExtendNum;
    [NonSerialized]
    public static int JailExtendMoney;
    [NonSerialized]
    public static int FirstBookTypeMoneyNum;
    [NonSerialized]
    public static int SecondBookTypeMoneyNum;
    [NonSerialized]
    public static int ThirdBookTypeMoneyNum;
    [NonSerialized]
    public static int RefreshGameBarMoneyNum;
    [NonSerialized]
    public static int SellSailorPriceRate;
    [NonSerialized]
    public static int RefreshSailorSkillMoneyNum;
    [NonSerialized]
    public static int QuickBattleStoryMoneyNum;
    [NonSerialized]
    public static int TokenNumPerSailor;
    [NonSerialized]
    public static int ReputeNumPerSailorToken;
    [NonSerialized]
    public static int TokenNumPerExchangeRepute;
    /// <summary>
    /// Price tiers parsed from a comma-separated string; GetBuyPhysicalPowerMoney indexes them by
    /// the number of purchases still left.
    /// </summary>
    [NonSerialized]
    public static int[] BuyPhysicalPowerMoneys;
    /// <summary>
    /// GetListValues clears and refills this same list instance on each Load. It has no default
    /// array, so if its key is absent it stays empty, and GetArrayValue on it would then fail.
    /// </summary>
    [NonSerialized]
    public static List<int> DeltaNumOfExchangeDiamonds = new List<int>();
    [NonSerialized]
    public static int DeltaNumOfExchangeCoin;
    [NonSerialized]
    public static List<int> SailorTokenSwitchDiamods = new List<int>();
    [NonSerialized]
    public static int SendFriendPpMaxCount;
    [NonSerialized]
    public static int FriendReceivePpMul;
    [NonSerialized]
    public static int[] MoneyOfAdvanceRefreshBar;
    [NonSerialized]
    public static int SailorTokenSwitchCoin;
    [NonSerialized]
    public static int SailorTrainConsumeTokenNum;
    [NonSerialized]
    public static List<int> BuyArenaCountMoneys = new List<int>();
    [NonSerialized]
    public static int MaxPillageTimesOfArena;
    [NonSerialized]
    public static int ArmamentPrimaryReinforceMaxLevel;
    [NonSerialized]
    public static int ArmamentMediumReinforceMaxLevel;
    [NonSerialized]
    public static int ArmamentAdvancedReinforceMaxLevel;
    [NonSerialized]
    public static int ArmamentMoveStepReduceLevel;
    /// <summary>
    /// Level at which each crystal slot opens; GetCrystalSlotUnlockNum counts the entries at or
    /// below a given level, so their order does not matter.
    /// </summary>
    [NonSerialized]
    public static int[] CabinCrystalSlotUnlockLevels;
    /// <summary>
    /// Coin cost per crystal level, read with a 1-based level by GetCrystalSyntheticCostCoin.
    /// </summary>
    [NonSerialized]
    public static int[] CrystalSyntheticConsumeCoins;
    [NonSerialized]
    public static int CrystalSyntheticConsumeCrystal;
    [NonSerialized]
    public static int RecoverPhysicalPowerTime;
    [NonSerialized]
    public static int RecoverPhysicalPowerNum;
    [NonSerialized]
    public static int CoinNumOfPillageSearch;
    [NonSerialized]
    public static int DeltaTimeOfNextPillage;
    [NonSerialized]
    public static string StarDataOfPillage;
    [NonSerialized]
    public static string CoinDataOfPillage;
    [NonSerialized]
    public static string SailorTokenDropRateOfPillage;
    [NonSerialized]
    public static int NewPlayerShieldTime;
    [NonSerialized]
    public static int SecondsPerDiamondOfPillage;
    [NonSerialized]
    public static int MaxTimesOfPillage;
    [NonSerialized]
    public static int PeriodOfPillageTime;
    [NonSerialized]
    public static List<int> CostMoneySpeedUpOfPillages = new List<int>();
    [NonSerialized]
    public static int BaseLevelOfPillage;
    [NonSerialized]
    public static int TurnsOfBattleSkip = 20;
    [NonSerialized]
    public static int RankNumCount = 15;
    [NonSerialized]
    public static int RobRankLimitCount = 200;
    [NonSerialized]
    public static int LimitArenaRankInfoCount = 100;
    [NonSerialized]
    public static int LimitRobRankInfoCount = 50;
    [NonSerialized]
    public static int LimitRobFetchTime = 100;
    [NonSerialized]
    public static int LimitArenaFetchTime = 10;
    [NonSerialized]
    public static List<int> BattleTreasureTurns = new List<int>();
    /// <summary>
    /// Copied into BattleTreasureTurns when the config lacks "battleTreasureTurns"; each Default
    /// array below backs its list the same way.
    /// </summary>
    [NonSerialized]
    public static int[] DefaultBattleTreasureTurns = new int[] { 4, 8, 15 };
    [NonSerialized]
    public static int MsgMaxCount;
    [NonSerialized]
    public static int MsgContentMaxCount;
    [NonSerialized]
    public static int BaseCoinCapacity;
    [NonSerialized]
    public static int ResetPlayerSkillsMoneyNum;
    [NonSerialized]
    public static int BaseMoneyOfAdvanceRefreshBar;
    [NonSerialized]
    public static int CoinOfFightWithFriend;
    /// <summary>
    /// Thresholds of collected sailors, expected in ascending order; entry i pairs with
    /// IllustratedBattleRate at the same index.
    /// </summary>
    [NonSerialized]
    public static int[] IllustratedSailorNum;
    [NonSerialized]
    public static int[] IllustratedBattleRate;
    [NonSerialized]
    public static int BaseNumOfLivingCabin;
    [NonSerialized]
    public static int LimitConvoyFetchTime = 120;
    [NonSerialized]
    public static int LimitConvoyQueryTime = 120;
    [NonSerialized]
    public static int CoinNumOfConvoySearch = 1000;
    [NonSerialized]
    public static List<int> ConvoyWinRewardCounts = new List<int>();
    [NonSerialized]
    public static int[] DefaultConvoyWinRewardCounts = new int[] { 1, 3, 6 };
    [NonSerialized]
    public static int ConvoyWinRewardCoin = 30000;
    [NonSerialized]
    public static int ConvoyWinCoinMaxCount = 15;
    [NonSerialized]
    public static int ConvoyMaxCount = 5;
    [NonSerialized]
    public static List<int> ConvoyDiamondOfInspires = new List<int>();
    [NonSerialized]
    public static int[] DefaultConvoyDiamondOfInspires = new int[] { 5, 10, 20, 40, 80 };
    [NonSerialized]
    public static List<int> ConvoyAddRatePerInspires = new List<int>();
    [NonSerialized]
    public static int[] DefaultConvoyAddRatePerInspires = new int[] { 100, 200, 200, 300, 300 };
    [NonSerialized]
    public static int PeriodOfConvoyInHour = 2;
    [NonSerialized]
    public static List<int> MoneyOfBuyConvoyCountstring = new List<int>();
    [NonSerialized]
    public static int[] DefaultMoneyOfBuyConvoyCountstring = new int[] { 10, 20, 30 };
    /// <summary>
    /// Stored as float, but Load reads it through JsonUtility.GetInt with the truncated current
    /// value as fallback, so it only ever holds whole numbers after Load.
    /// </summary>
    [NonSerialized]
    public static float FishRefreshMaxTime = 10f;
    /// <summary>
    /// A const, so Load never changes it.
    /// </summary>
    [NonSerialized]
    public const int FishSceneCount = 4;
    [NonSerialized]
    public static string QqGroup;
    [NonSerialized]
    public static string Email;
    /// <summary>
    /// Like FishRefreshMaxTime, these float intervals and the start id are reloaded through integer
    /// reads, so a fractional default such as 3600.5 would fall back as 3600.
    /// </summary>
    [NonSerialized]
    public static float EliteStoryFetchInterval = 3600f;
    [NonSerialized]
    public static float EliteStoryStartId = 700f;
    [NonSerialized]
    public static float TreasureFetchInterval = 3600f;
    [NonSerialized]
    public static float RefreshPlayerInterval = 3600f;
    [NonSerialized]
    public static string StatisticalIP = "192.168.1.1";
    [NonSerialized]
    public static int StatisticalPort = 1000;
    [NonSerialized]
    public static string VelneViaOptionSettings;

    public static void Load()
    {
        // Ticks taken here and at the end give the elapsed load time logged at the bottom.
        TimeSpan beforestart = new TimeSpan(DateTime.Now.Ticks);
        JsonValue config = HTUtility.LoadJsonConfig(CONFIG_FILE_NAME);
        // The root holds a list of objects, each with "key" and "value"; flattening merges them
        // into one object, so every lookup below is by key name.
        JsonValue configJson = ToFlatJson(config.Get(CONFIG_JSON_ROOT));

        //double类型可能会出问题，所以用getDouble
        PerfectDreamValue = configJson.Get("perfectDreamValue").GetDouble();
        // Keys read with Get(...).GetInt() have no fallback here; what a missing key yields
        // depends on JsonValue, unlike the JsonUtility reads further down, which take a default.
        ExpandLivingCabinMoneyNum = configJson.Get("expandLivingCabinMoneyNum").GetInt();
        ExpandSkillSlotMoneyNum = configJson.Get("expandSkillSlotMoneyNum").GetInt();
        MaxPhysicalPower = configJson.Get("maxPhysicalPower").GetInt();
        FirstBookTypeExp = configJson.Get("firstBookTypeExp").GetInt();
        SecondBookTypeExp = configJson.Get("secondBookTypeExp").GetInt();
        ThirdBookTypeExp = configJson.Get("thirdBookTypeExp").GetInt();
        RateOfCabinDepreciation = configJson.Get("rateOfCabinDepreciation").GetFloat();
        CoinNumPerDiamond = configJson.Get("coinNumPerDiamond").GetInt();
        SecondsPerDiamond = configJson.Get("secondsPerDiamond").GetInt();
        PhysicalPowerOfArena = configJson.Get("physicalPowerOfArena").GetInt();
        PhysicalPowerOfArenaTryBattle = configJson.Get("physicalPowerOfArenaTryBattle").GetInt();

        JailExtendNum = configJson.Get("jailExtendNum").GetInt();
        JailExtendMoney = configJson.Get("jailExtendMoney").GetInt();
        FirstBookTypeMoneyNum = configJson.Get("firstBookTypeMoneyNum").GetInt();
        SecondBookTypeMoneyNum = configJson.Get("secondBookTypeMoneyNum").GetInt();
        ThirdBookTypeMoneyNum = configJson.Get("thirdBookTypeMoneyNum").GetInt();
        RefreshGameBarMoneyNum = configJson.Get("refreshGameBarMoneyNum").GetInt();
        // Read as float and cast, so any fraction is truncated toward zero: "1.9" gives 1.
        SellSailorPriceRate = (int)configJson.Get("sellSailorPriceRate").GetFloat();
        RefreshSailorSkillMoneyNum = configJson.Get("refreshSailorSkillMoneyNum").GetInt();
        QuickBattleStoryMoneyNum = configJson.Get("quickBattleStoryMoneyNum").GetInt();
        TokenNumPerSailor = configJson.Get("tokenNumPerSailor").GetInt();
        ReputeNumPerSailorToken = configJson.Get("reputeNumPerSailorToken").GetInt();
        TokenNumPerExchangeRepute = configJson.Get("tokenNumPerExchangeRepute").GetInt();

        // A value of "5,10,20" gives {5,10,20}. int.Parse throws on an empty or non-numeric piece,
        // such as one left by a trailing comma, which stops Load and leaves the later fields
        // unassigned.
        string[] temStrings = configJson.Get("buyPhysicalPowerMoneys").GetString().Split(',');
        BuyPhysicalPowerMoneys = new int[temStrings.Length];
        for (int i = 0; i < temStrings.Length; i++)
            BuyPhysicalPowerMoneys[i] = int.Parse(temStrings[i]);

        // A null default means this list is left empty after its Clear when the key is missing.
        GetListValues(configJson, DeltaNumOfExchangeDiamonds, "deltaNumOfExchangeDiamond", null);
        DeltaNumOfExchangeCoin = configJson.Get("deltaNumOfExchangeCoin").GetInt();
        SailorTrainConsumeTokenNum = configJson.Get("sailorTrainConsumeTokenNum").GetInt();
        GetListValues(configJson, BuyArenaCountMoneys, "buyArenaCountMoney", null);
        MaxPillageTimesOfArena = configJson.Get("maxPillageTimesOfArena").GetInt();

        ArmamentPrimaryReinforceMaxLevel = configJson.Get("armamentPrimaryReinforceMaxLevel").GetInt();
        ArmamentMediumReinforceMaxLevel = configJson.Get("armamentMediumReinforceMaxLevel").GetInt();
        ArmamentAdvancedReinforceMaxLevel = configJson.Get("armamentAdvancedReinforceMaxLevel").GetInt();
        ArmamentMoveStepReduceLevel = configJson.Get("armamentMoveStepReduceLevel").GetInt();

        string[] cabinCrystalSlotUnlockLevelStrings = configJson.Get("cabinCrystalSlotUnlockLevels").GetString().Split(',');
        CabinCrystalSlotUnlockLevels = new int[cabinCrystalSlotUnlockLevelStrings.Length];
        for (int i = 0; i < cabinCrystalSlotUnlockLevelStrings.Length; i++)
            CabinCrystalSlotUnlockLevels[i] = int.Parse(cabinCrystalSlotUnlockLevelStrings[i]);

        string[] temArrStrings = configJson.Get("crystalSyntheticConsumeCoins").GetString().Split(',');
        CrystalSyntheticConsumeCoins = new int[temArrStrings.Length];
        for (int i = 0; i < temArrStrings.Length; i++)
            CrystalSyntheticConsumeCoins[i] = int.Parse(temArrStrings[i]);
        CrystalSyntheticConsumeCrystal = configJson.Get("crystalSyntheticConsumeCrystal").GetInt();
        SendFriendPpMaxCount = configJson.Get("sendFriendPpMaxCount").GetInt();
        FriendReceivePpMul = configJson.Get("friendReceivePpMul").GetInt();

        string[] tmpMoneyOfAdvanceRefreshBar = configJson.Get("moneyOfAdvanceRefreshBar").GetString().Split(',');
        MoneyOfAdvanceRefreshBar = new int[tmpMoneyOfAdvanceRefreshBar.Length];
        for (int i = 0; i < tmpMoneyOfAdvanceRefreshBar.Length; i++)
            MoneyOfAdvanceRefreshBar[i] = int.Parse(tmpMoneyOfAdvanceRefreshBar[i]);

        GetListValues(configJson, SailorTokenSwitchDiamods, "sailorTokenSwitchDiamod", null);
        SailorTokenSwitchCoin = configJson.Get("sailorTokenSwitchCoin").GetInt();

        RecoverPhysicalPowerTime = configJson.Get("recoverPhysicalPowerTime").GetInt();
        RecoverPhysicalPowerNum = configJson.Get("recoverPhysicalPowerNum").GetInt();

        CoinNumOfPillageSearch = configJson.Get("coinNumOfPillageSearch").GetInt();
        DeltaTimeOfNextPillage = configJson.Get("deltaTimeOfNextPillage").GetInt();
        StarDataOfPillage = configJson.Get("starDataOfPillage").GetString();
        CoinDataOfPillage = configJson.Get("coinDataOfPillage").GetString();
        SailorTokenDropRateOfPillage = configJson.Get("sailorTokenDropRateOfPillage").GetString();
        NewPlayerShieldTime = configJson.Get("newPlayerShieldTime").GetInt();
        SecondsPerDiamondOfPillage = configJson.Get("secondsPerDiamondOfPillage").GetInt();
        MaxTimesOfPillage = configJson.Get("maxTimesOfPillage").GetInt();
        PeriodOfPillageTime = configJson.Get("periodOfPillageTime").GetInt();
        BaseLevelOfPillage = configJson.Get("baseLevelOfPillage").GetInt();
        // Passing the field itself as the fallback keeps its initializer value when the key is
        // absent.
        BaseLevelOfArena = JsonUtility.GetInt(configJson, "baseLevelOfArena", BaseLevelOfArena);
        BaseLevelOfTreasure = JsonUtility.GetInt(configJson, "baseLevelOfTreasure", BaseLevelOfTreasure);
        GetListValues(configJson, CostMoneySpeedUpOfPillages, "costMoneySpeedUpOfPillage", null);

        BaseCoinCapacity = configJson.Get("baseCoinCapacity").GetInt();
        ResetPlayerSkillsMoneyNum = configJson.Get("resetPlayerSkillsMoneyNum").GetInt();
        BaseMoneyOfAdvanceRefreshBar = configJson.Get("baseMoneyOfAdvanceRefreshBar").GetInt();
        CoinOfFightWithFriend = configJson.Get("coinOfFightWithFriend").GetInt();
        BaseNumOfLivingCabin = configJson.Get("baseNumOfLivingCabin").GetInt();

        // IllustratedSailorNum and IllustratedBattleRate are parsed separately, but the rate
        // lookup indexes both with the same i, so the rate string needs at least as many entries.
        string[] illustratedArray = configJson.Get("illustratedSailorNum").GetString().Split(',');
        IllustratedSailorNum = new int[illustratedArray.Length];
        for (int i = 0; i < illustratedArray.Length; i++)
            IllustratedSailorNum[i] = int.Parse(illustratedArray[i]);

        string[] illustratedRateArray = configJson.Get("illustratedBattleRate").GetString().Split(',');
        IllustratedBattleRate = new int[illustratedRateArray.Length];
        for (int i = 0; i < illustratedRateArray.Length; i++)
            IllustratedBattleRate[i] = int.Parse(illustratedRateArray[i]);

        RankNumCount = JsonUtility.GetInt(configJson, "rankNumCount", RankNumCount);
        RobRankLimitCount = JsonUtility.GetInt(configJson, "robRankLimitCount", RobRankLimitCount);
        TurnsOfBattleSkip = JsonUtility.GetInt(configJson, "turnsOfBattleSkip", TurnsOfBattleSkip);
        LimitRobRankInfoCount = JsonUtility.GetInt(configJson, "limitRobRankInfoCount", LimitRobRankInfoCount);
        LimitArenaRankInfoCount = JsonUtility.GetInt(configJson, "limitArenaRankInfoCount", LimitArenaRankInfoCount);
        LimitRobFetchTime = JsonUtility.GetInt(configJson, "limitRobFetchTime", LimitRobFetchTime);
        LimitArenaFetchTime = JsonUtility.GetInt(configJson, "limitArenaFetchTime", LimitArenaFetchTime);
        LimitConvoyFetchTime = JsonUtility.GetInt(configJson, "limitConvoyFetchTime", LimitConvoyFetchTime);
        CoinNumOfConvoySearch = JsonUtility.GetInt(configJson, "coinNumOfConvoySearch", CoinNumOfConvoySearch);
        LimitConvoyQueryTime = JsonUtility.GetInt(configJson, "limitConvoyQueryTime", LimitConvoyQueryTime);
        ConvoyMaxCount = JsonUtility.GetInt(configJson, "convoyMaxCount", ConvoyMaxCount);
        PeriodOfConvoyInHour = JsonUtility.GetInt(configJson, "periodOfConvoyInHour", PeriodOfConvoyInHour);

        // These five lists fall back to their Default arrays, so unlike the lists loaded above
        // they are never empty after Load.
        GetListValues(configJson, ConvoyWinRewardCounts, "convoyWinRewardCounts", DefaultConvoyWinRewardCounts);
        GetListValues(configJson, ConvoyDiamondOfInspires, "moneyOfConvoyInspire", DefaultConvoyDiamondOfInspires);
        GetListValues(configJson, ConvoyAddRatePerInspires, "addRateBattlePropOfConvoyInspire", DefaultConvoyAddRatePerInspires);
        GetListValues(configJson, MoneyOfBuyConvoyCountstring, "moneyOfBuyConvoyCountstring", DefaultMoneyOfBuyConvoyCountstring);
        GetListValues(configJson, BattleTreasureTurns, "battleTreasureTurns", DefaultBattleTreasureTurns);

        ConvoyWinRewardCoin = JsonUtility.GetInt(configJson, "convoyWinRewardCoin", ConvoyWinRewardCoin);
        // The config key here differs from the field name, so a search by field name will not find
        // it.
        ConvoyWinCoinMaxCount = JsonUtility.GetInt(configJson, "maxCountOfConvoySuccess", ConvoyWinCoinMaxCount);

        QqGroup = configJson.Get("qqGroup").GetString();
        Email = configJson.Get("email").GetString();

        MsgMaxCount = configJson.Get("msgMaxCount").GetInt();
        MsgContentMaxCount = configJson.Get("msgContentMaxCount").GetInt();

        // The float fallback is cast to int and the int result widened back to float: a fallback
        // of 10f is passed as 10 and stored as 10f.
        FishRefreshMaxTime = JsonUtility.GetInt(configJson, "fishRefreshMaxTime", (int)FishRefreshMaxTime);

        EliteStoryFetchInterval = JsonUtility.GetInt(configJson, "eliteStoryFetchInterval", (int)EliteStoryFetchInterval);
        EliteStoryStartId = JsonUtility.GetInt(configJson, "eliteStoryStartId", (int)EliteStoryStartId);
        TreasureFetchInterval = JsonUtility.GetInt(configJson, "treasureFetchInterval", (int)TreasureFetchInterval);
        RefreshPlayerInterval = JsonUtility.GetInt(configJson, "refreshPlayerInterval", (int)RefreshPlayerInterval);

        StatisticalIP = JsonUtility.GetString(configJson, "statisticalIP", StatisticalIP);
        StatisticalPort = JsonUtility.GetInt(configJson, "statisticalPort", StatisticalPort);
        VelneViaOptionSettings = configJson.Get("velneViaOptionSettings").GetString();

        // Duration() makes the difference non-negative before it is logged in seconds.
        TimeSpan afterend = new TimeSpan(DateTime.Now.Ticks);
        TimeSpan diff = afterend.Subtract(beforestart).Duration();
        string dateDiff = diff.TotalSeconds.ToString();
        Debug.Log("GlobalConfigManager : " + dateDiff);
    }

    /// <summary>
    /// The index is the number of purchases left, total minus used. Example with 3 prices, total 5
    /// and used 1: 4 left, which is more than 2, so the last price is returned; with 2 left, entry
    /// 2 is returned.
    /// </summary>
    public static int GetBuyPhysicalPowerMoney(PlayerInfo player)
    {
        int money = 0;
        int canBuyCount = player.GetBuyPpTotalTimes() - player.GetBuyPpTimes();
        if (canBuyCount > BuyPhysicalPowerMoneys.Length - 1)
            money = BuyPhysicalPowerMoneys[BuyPhysicalPowerMoneys.Length - 1];
        else
            money = BuyPhysicalPowerMoneys[canBuyCount];

        return money;
    }

    /// <summary>
    /// Indexed by refreshes already done, clamped to the last price: with 3 prices and 5 refreshes
    /// done, entry 2 is returned.
    /// </summary>
    public static int GetAdvancedRefreshMoney(PlayerInfo player)
    {
        return player.GetAdvancedRefreshBarTimes() < MoneyOfAdvanceRefreshBar.Length ? MoneyOfAdvanceRefreshBar[player.GetAdvancedRefreshBarTimes()] : MoneyOfAdvanceRefreshBar[MoneyOfAdvanceRefreshBar.Length - 1];
    }

    /// <summary>
    /// Keeps the rate of the last threshold that num reaches, so it relies on ascending thresholds.
    /// Example: thresholds {5,10,20}, num 12 gives the rate at index 1; num 3 reaches none and
    /// gives 0.
    /// </summary>
    public static int GetIllustratedBattleRate(int num)
    {
        int battleRate = 0;
        for (int i = 0; i < IllustratedSailorNum.Length; i++)
        {
            if (num >= IllustratedSailorNum[i])
                battleRate = IllustratedBattleRate[i];
        }

        return battleRate;
    }

    /// <summary>
    /// True once num reaches the final threshold, which is the highest when the thresholds ascend.
    /// </summary>
    public static bool IsMaxIllustratedSailorNum(int num)
    {
        return num >= IllustratedSailorNum[IllustratedSailorNum.Length - 1];
    }
	
    /// <summary>
    /// Returns the first threshold above num: with {5,10,20}, num 12 gives 20. When num is already
    /// at or past every threshold, nothing matches and 0 is returned.
    /// </summary>
    public static int GetNextIllustratedSailorNum(int num)
    {
        int nextNum = 0;
        for(int i=0;i<IllustratedSailorNum.Length;i++)
        {
            if(num<IllustratedSailorNum[i])
            {
                nextNum = IllustratedSailorNum[i];
                break;
            }
        }
        return nextNum;
    }

    /// <summary>
    /// Counts the unlock levels at or below level: with {1,5,10}, level 7 gives 2 and level 0 gives
    /// 0.
    /// </summary>
    public static int GetCrystalSlotUnlockNum(int level)
    {
        int num = 0;
        for (int i = 0; i < CabinCrystalSlotUnlockLevels.Length; i++)
        {
            if (level >= CabinCrystalSlotUnlockLevels[i])
                num += 1;
        }

        return num;
    }

    /// <summary>
    /// The level is 1-based: with 4 costs, level 2 reads index 1, while level 4 and above take the
    /// last cost.
    /// </summary>
    public static int GetCrystalSyntheticCostCoin(int level)
    {
        return level < CrystalSyntheticConsumeCoins.Length ? CrystalSyntheticConsumeCoins[level - 1] : CrystalSyntheticConsumeCoins[CrystalSyntheticConsumeCoins.Length - 1];
    }

    /// <summary>
    /// Clearing first means a repeated Load replaces values instead of appending. A present key is
    /// split on commas and parsed; an absent key copies defaultArray when one is given, and
    /// otherwise leaves the list empty.
    /// </summary>
    public static bool GetListValues(JsonValue configJson, List<int> valueList, string key, int[] defaultArray)
    {
        valueList.Clear();
        if (!configJson.Get(key).IsNull())
        {
            string[] values = configJson.Get(key).GetString().Split(',');
            for (int i = 0; i < values.Length; i++)
                valueList.Add(int.Parse(values[i]));
        }
        else if(defaultArray != null)
        {
            valueList.AddRange(defaultArray);
        }

        return false;
    }

    /// <summary>
    /// This and the wrappers below pass a zero-based count to GetArrayValue, so count 0 reads the
    /// first tier and counts past the end repeat the last.
    /// </summary>
    public static int GetConvoyBuyMoney(int buyTime)
    {
        return GetArrayValue(MoneyOfBuyConvoyCountstring, buyTime);
    }

    public static int GetInspireRate(int inspireCount)
    {
        return GetArrayValue(ConvoyAddRatePerInspires, inspireCount); 
    }

    public static int GetInspireMoney(int inspireCount)
    {
        return GetArrayValue(ConvoyDiamondOfInspires, inspireCount); 
    }

    public static int GetBuyArenaMoney(int buyCount)
    {
        return GetArrayValue(BuyArenaCountMoneys, buyCount); 
    }

    public static int GetDeltaNumOfExchangeDiamond(int exchangeCount)
    {
        return GetArrayValue(DeltaNumOfExchangeDiamonds, exchangeCount);
    }

    public static int GetSpeedUpOfPillageDiamond(int speedUpCount)
    {
        return GetArrayValue(CostMoneySpeedUpOfPillages, speedUpCount);
    }

    public static int GetSailorTokenSwitchDiamod(int switchCount)
    {
        return GetArrayValue(SailorTokenSwitchDiamods, switchCount);
    }

    /// <summary>
    /// Clamps to the last entry: with {10,20,30}, index 1 gives 20 and index 7 gives 30. The list
    /// must hold at least one entry; an empty list, or a negative index, makes the indexer throw
    /// ArgumentOutOfRangeException.
    /// </summary>
    public static int GetArrayValue(List<int> values, int index)
    {
        return index < values.Count ? values[index] : values[values.Count - 1];
    }
    
    /// <summary>
    /// Example: [{"key":"a","value":"1"},{"key":"b","value":"x,y"}] becomes {"a":"1","b":"x,y"}.
    /// </summary>
    public static JsonValue ToFlatJson(JsonValue configs)
    {
        JsonValue flatConfigs = new JsonValue();
        for(int i = 0; i < configs.GetLength(); ++i)
        {
            JsonValue config = configs.Get(i);
            // Each value is added as the string from GetString, so the typed reads in Load work on
            // string values, and list entries stay as comma-separated text for Split.
            flatConfigs.Add(
                config.Get("key").GetString(),
                config.Get("value").GetString()
            );
        }

        return flatConfigs;
    }
}
