/// <summary>
/// Declares the integer-backed, serializable enums that name game states, battle settings, item IDs
/// and task kinds; they hold only values and no logic. Each member's number is written out, so
/// reordering members leaves their numbers unchanged, but changing a number changes what any stored
/// or compared int maps to. Several enums give two names one value, and some leave 0 unnamed or use
/// -1, which affects what a default-initialized field reads as.
/// </summary>
[System.Serializable]
public enum AbilityInfoType : int
{
    storyEnemy = 0,
    player = 1,
    robPlayer = 2,
    other = 3,
}

/// <summary>
/// Numbering starts at 1, so default(ArmamentQuality) and any unset field hold 0, which is not a
/// named member. White through Gold rise by one, so numeric comparison follows the listed order.
/// </summary>
[System.Serializable]
public enum ArmamentQuality : int
{
    White = 1,
    Green = 2,
    Blue = 3,
    Purple = 4,
    Gold = 5,
}

[System.Serializable]
public enum BattleBuffState : int
{
    mount = 0,
    unmount = 1,
    play = 2,
    resist = 3,
}

[System.Serializable]
public enum BattleBuffType : int
{
    Positive = 0,
    Negative = 1,
    TurnPlay = 2,
    Turnover = 3,
    Instance = 4,
}

[System.Serializable]
public enum BattleCastTarget : int
{
    both = 0,
    enemy = 1,
    self = 2,
    none = 3,
}

[System.Serializable]
public enum BattleEffectType : int
{
    cannon = 0,
    none = 1,
    once = 2,
    magic = 3,
}

[System.Serializable]
public enum BattleLogType : int
{
    skillCast = 0,
    mount = 1,
    unmount = 2,
    play = 3,
    instance = 4,
}

/// <summary>
/// Values run from 0 to 22 without gaps, so a member could serve directly as an index into a
/// 23-entry array.
/// </summary>
[System.Serializable]
public enum BattleProperties : int
{
    pro = 0,
    hpValue = 1,
    hpRate = 2,
    motionRate = 3,
    armorRate = 4,
    attackRate = 5,
    critRate = 6,
    critHurtRate = 7,
    critHurtValue = 8,
    tenacityRate = 9,
    hitRate = 10,
    dodgeRate = 11,
    skillProRate = 12,
    baseAttackRatio = 13,
    hurtValue = 14,
    extraValue = 15,
    extraValue2 = 16,
    useLimitCount = 17,
    buffTimeCount = 18,
    turnHpRate = 19,
    turnHpValue = 20,
    turnCurHpRate = 21,
    buffPro = 22,
}

/// <summary>
/// None is -1 rather than 0, so default(BattleSkillCastTime) is Preload, not None; code that needs
/// None must assign it explicitly.
/// </summary>
[System.Serializable]
public enum BattleSkillCastTime : int
{
    Preload = 0,
    PreAttack = 1,
    Attack = 2,
    PostAttack = 3,
    PostDefend = 4,
    PreDefend = 5,
    Dead = 6,
    Buff = 7,
    None = -1,
    /// <summary>
    /// NONE shares the value -1 with None, so both names compare equal, and Enum.ToString on -1 may
    /// return either name because .NET does not fix which name it picks for shared values.
    /// </summary>
    NONE = None,
}

[System.Serializable]
public enum BattleSkillCategory : int
{
    no = 0,
    fire = 1,
    water = 2,
}

[System.Serializable]
public enum BattleSkillType : int
{
    normal = 0,
    buff = 1,
    special = 2,
}

[System.Serializable]
public enum BattleSourceType : int
{
    arena = 0,
    rob = 1,
    story = 2,
    friend = 3,
    guide = 4,
    treasure = 5,
}

[System.Serializable]
public enum CabinState : int
{
    closed = 0,
    reset = 1,
    building = 2,
    working = 3,
    upgrading = 4,
}

[System.Serializable]
public enum CabinType : int
{
    living = 0,
    business = 1,
    military = 2,
}

[System.Serializable]
public enum CameraInnerState : int
{
    moving = 0,
    stop = 1,
    stopWhile = 2,
}

[System.Serializable]
public enum Camera_State : int
{
    wait = 0,
    move = 1,
    scale = 2,
}

/// <summary>
/// None is 0, so an unset CrystalType reads as None; the other eight members run from 1 to 8.
/// </summary>
[System.Serializable]
public enum CrystalType : int
{
    None = 0,
    Attack = 1,
    Armor = 2,
    Hp = 3,
    Motion = 4,
    Crit = 5,
    Tenacity = 6,
    Dodge = 7,
    Hit = 8,
}

[System.Serializable]
public enum DailyTaskState : int
{
    UnStart = 0,
    Start = 1,
    Finish = 2,
}

[System.Serializable]
public enum EquipType : int
{
    body = 0,
    cannon = 1,
    sail = 2,
    flag = 3,
    statue = 4,
    stern = 5,
}

[System.Serializable]
public enum ExplodePosType : int
{
    cannon = 0,
    ship = 1,
}

/// <summary>
/// There is no Flags attribute and the values are not powers of two, so OR-ing groups together
/// yields no meaningful member.
/// </summary>
[System.Serializable]
public enum KnapsackGroupType : int
{
    None = 0,
    All = 1,
    Card = 1000,
    TreasureMap = 1500,
    Armament = 2000,
    ArmamentStepBook = 2100,
    Crystal = 3000,
}

/// <summary>
/// The number itself is the item ID, in two numeric styles: six-digit values from 100001 and three-
/// or four-digit values. Each value must stay unique apart from the aliases below, or two items
/// would compare equal.
/// </summary>
[System.Serializable]
public enum KnapsackType : int
{
    None = 0,
    Coin = 100001,
    Money = 100002,
    Repute = 100003,
    PhysicalPower = 100004,
    Exp = 100005,
    ExpBook1 = 100,
    ExpBook3 = 101,
    SailorToken = 200,
    Sailor4Token = 100201,
    Sailor5Token = 100202,
    SuperSailor = 100300,
    Sailor = 100301,
    SixSkillSlot = 100350,
    SkillResetCard = 1001,
    BarNormalRefreshCard = 1002,
    BarAdvancedRefreshCard = 1003,
    CabinChangeCard = 1004,
    ArmamentReinforceStone1 = 401,
    ArmamentReinforceStone2 = 402,
    ArmamentReinforceStone3 = 403,
    /// <summary>
    /// These three pill names alias ArmamentReinforceStone1 to 3 (401, 402, 403). Both names of a
    /// pair compare equal, and Enum.ToString may return either one.
    /// </summary>
    PrimaryReinforcePill = ArmamentReinforceStone1,
    MediumReinforcePill = ArmamentReinforceStone2,
    AdvancedReinforcePill = ArmamentReinforceStone3,
    StepStone1 = 501,
    StepStone2 = 502,
    StepStone3 = 503,
    StepStone4 = 504,
    StepStone5 = 505,
    Crystal1 = 100601,
    Crystal2 = 100602,
    Crystal3 = 100603,
    Crystal4 = 100604,
    Crystal5 = 100605,
    Crystal6 = 100606,
    CritCrystal1 = 651,
    CritCrystal2 = 652,
    CritCrystal3 = 653,
    CritCrystal4 = 654,
    CritCrystal5 = 655,
    CritCrystal6 = 656,
    TenacityCrystal1 = 661,
    TenacityCrystal2 = 662,
    TenacityCrystal3 = 663,
    TenacityCrystal4 = 664,
    TenacityCrystal5 = 665,
    TenacityCrystal6 = 666,
    DodgeCrystal1 = 671,
    DodgeCrystal2 = 672,
    DodgeCrystal3 = 673,
    DodgeCrystal4 = 674,
    DodgeCrystal5 = 675,
    DodgeCrystal6 = 676,
    HitCrystal1 = 681,
    HitCrystal2 = 682,
    HitCrystal3 = 683,
    HitCrystal4 = 684,
    HitCrystal5 = 685,
    HitCrystal6 = 686,
    /// <summary>
    /// TreasureMap (101500) and TreasureMap1 to 4 (1501 to 1504) are distinct values. The same
    /// split repeats for each step book, for example Armament1StepBook is 101610 while
    /// Armament11StepBook is 1611.
    /// </summary>
    TreasureMap = 101500,
    TreasureMap1 = 1501,
    TreasureMap2 = 1502,
    TreasureMap3 = 1503,
    TreasureMap4 = 1504,
    Armament1StepBook = 101610,
    Armament11StepBook = 1611,
    Armament12StepBook = 1612,
    Armament13StepBook = 1613,
    Armament14StepBook = 1614,
    Armament15StepBook = 1615,
    Armament2StepBook = 101620,
    Armament21StepBook = 1621,
    Armament22StepBook = 1622,
    Armament23StepBook = 1623,
    Armament24StepBook = 1624,
    Armament25StepBook = 1625,
    Armament3StepBook = 101630,
    Armament31StepBook = 1631,
    Armament32StepBook = 1632,
    Armament33StepBook = 1633,
    Armament34StepBook = 1634,
    Armament35StepBook = 1635,
    Armament4StepBook = 101640,
    Armament41StepBook = 1641,
    Armament42StepBook = 1642,
    Armament43StepBook = 1643,
    Armament44StepBook = 1644,
    Armament45StepBook = 1645,
    Armament5StepBook = 101650,
    Armament51StepBook = 1651,
    Armament52StepBook = 1652,
    Armament53StepBook = 1653,
    Armament54StepBook = 1654,
    Armament55StepBook = 1655,
    Armament1Essence = 1801,
    Armament2Essence = 1802,
    Armament3Essence = 1803,
    Armament4Essence = 1804,
    Armament5Essence = 1805,
    ArmamentCrystal = 1701,
    ArmamentDarksteel = 1702,
    ArmamentTree = 1703,
}

[System.Serializable]
public enum LoadingState : int
{
    loading = 0,
    loaded = 1,
}

[System.Serializable]
public enum LoginState : int
{
    Init = 0,
    VersionCheck = 1,
    ServerMaintain = 2,
    LoadServer = 3,
    Login = 4,
    LoginFinish = 5,
    Idle = 6,
    SwitchAccount = 7,
    SyncConfig = 8,
    PlayerLogin = 9,
    LoadPlayerData = 10,
}

[System.Serializable]
public enum MapNodeType : int
{
    fight = 0,
    @lock = 1,
    cleared = 2,
}

[System.Serializable]
public enum MoneyType : int
{
    None = 0,
    Coin = 1,
    Diamond = 2,
    Repute = 3,
}

[System.Serializable]
public enum NodeCameraState : int
{
    wait = 0,
    move = 1,
    locked = 2,
}

/// <summary>
/// Dummy is 0, so an unset value reads as Dummy.
/// </summary>
[System.Serializable]
public enum PlatformGroupType : int
{
    Dummy = 0,
    ND = 1,
    PP = 2,
    VelneVia = 3,
}

[System.Serializable]
public enum PlatformLoginType : int
{
    None = 0,
    System = 1,
    Facebook = 2,
    ND = 3,
}

[System.Serializable]
public enum PlatformType : int
{
    Dummy = 0,
    ND91IOS = 1,
    ND91Android = 2,
    PPIOS = 3,
    APPSTORE = 4,
    GooglePlay = 5,
    VelneViaIOS = 6,
    VelneViaAndroid = 7,
}

/// <summary>
/// Values are spaced unevenly from 100 to 500 and never use 0, so default(Quality) is not a named
/// member. Ordering follows the numbers, for example Poor (190) is below Low (200).
/// </summary>
[System.Serializable]
public enum Quality : int
{
    Lowest = 100,
    Poor = 190,
    Low = 200,
    Medium = 210,
    High = 300,
    Highest = 500,
}

[System.Serializable]
public enum RobLogType : int
{
    attack = 0,
    defend = 1,
    convoy = 2,
}

/// <summary>
/// invalidate is 0, so an unset ShotState reads as invalidate.
/// </summary>
[System.Serializable]
public enum ShotState : int
{
    invalidate = 0,
    shotWait = 1,
    shoting = 2,
    explode = 3,
    shotingOver = 4,
}

[System.Serializable]
public enum State : int
{
    Prepare = 0,
    InitSDK = 1,
    Loading = 2,
    Loaded = 3,
}

/// <summary>
/// Invalid is 0, so an unset TaskType reads as Invalid.
/// </summary>
[System.Serializable]
public enum TaskType : int
{
    Invalid = 0,
    Level = 1,
    Transcript = 2,
    CabinCount = 3,
    CabinLevel = 4,
    ArenaWinCount = 5,
    SkillLevel = 6,
    SailorCount = 7,
    SailorAllStar = 8,
    NobilityLevel = 9,
    RewardTokenLevel = 10,
    /// <summary>
    /// Level10 has the same value as RewardTokenLevel (10), so both names compare equal.
    /// </summary>
    Level10 = RewardTokenLevel,
    NewbieLoginReward = 1001,
    TotalSignInReward = 1002,
    DailyCoin = 100001,
    DailyMoney = 100002,
    DailyPhysicalPower = 100003,
    DailySignIn = 100004,
    DailyArenaCount = 100005,
    DailyNobility = 200001,
    DailyVipMoney = 200002,
    DailyNobilityPp = 200003,
}

/// <summary>
/// ok is 0, so a default-initialized UpgradePermitCode reads as ok even if no check has run.
/// </summary>
[System.Serializable]
public enum UpgradePermitCode : int
{
    ok = 0,
    levelLimit = 1,
    countLimit = 2,
}
