/// <summary>
/// Gathers the program's fixed text keys in one place: hundreds of public string constants, grouped
/// under short section headings by screen or feature, plus three integer codes for kinds of names.
/// Each member is a const, so it belongs to the type, needs no instance and is fixed at compile
/// time. The compiler copies each literal into every place that reads it, so a changed value only
/// reaches another assembly after that assembly is rebuilt. The class holds no runtime state, so
/// members can be read in any order. The Serializable attribute changes nothing for these members,
/// because serialization covers instance fields and the class declares none.
/// </summary>
[System.Serializable]
public class LanguageConstant
{
    /// <summary>
    /// These three integers are distinct and run upward from zero, so each can be its own case
    /// label in one switch; two equal constants as labels in the same switch would not compile.
    /// Because they are plain int constants and not an enum, the type system does not limit callers
    /// to these values. An int parameter meant for one of them accepts 3 or -1 just as readily, so
    /// any range check has to be written where the value is used.
    /// </summary>
    public const int FAMILY_NAME_TYPE = 0;
    public const int BOY_NAME_TYPE = 1;
    public const int GIRL_NAME_TYPE = 2;
    // 公用提示
    public const string SYSTEM_NICKNAME = "system_nickname";
    public const string NETWORK_NOT_REACHABLE = "network_not_reachable";
    public const string LOGIN_IN_OTHER_PLACE = "login_in_other_place";
    public const string FORCE_RELOGIN = "force_relogin";
    /// <summary>
    /// Here the identifiers start with NO_ENOUGH, but the values start with basic_, so a search by
    /// value has to use the basic_ prefix. NO_ENOUGH_PLAYER_LEVEL, NO_ENOUGH_EXP_BOOK,
    /// NO_ENOUGH_VIP_LEVEL and NO_ENOUGH_KNAPSACK_ITEM follow the same basic_no_enough_ form.
    /// </summary>
    public const string NO_ENOUGH_MONEY = "basic_no_enough_money";
    /// <summary>
    /// Unlike its neighbours, this value drops the word enough and reads basic_no_coin. A key built
    /// by joining basic_no_enough_ with coin would therefore not equal it under ordinal comparison.
    /// </summary>
    public const string NO_ENOUGH_COIN = "basic_no_coin";
    public const string NO_ENOUGH_EXP = "basic_no_enough_exp";
    public const string NO_ENOUGH_REPUTE = "basic_no_enough_repute";
    /// <summary>
    /// The value is spelled phsical while the identifier says PHYSICAL. Callers pass the value, so
    /// the literal's spelling is what has to agree with whatever text it is matched against, and
    /// changing either side alone makes the two stop matching. USER_ATTR_PHYSICAL_POWER further
    /// down keeps the physical spelling in its value.
    /// </summary>
    public const string NO_ENOUGH_PHYSICAL_POWER = "basic_no_enough_phsical_power";
    /// <summary>
    /// This key sits among the basic_ keys but has no basic_ prefix in its value; its string is its
    /// lowercased name.
    /// </summary>
    public const string PLAYER_BASIC_DATA_ISNT_SYNC = "player_basic_data_isnt_sync";
    public const string NO_ENOUGH_PLAYER_LEVEL = "basic_no_enough_player_level";
    public const string NO_ENOUGH_EXP_BOOK = "basic_no_enough_exp_book";
    public const string NO_ENOUGH_VIP_LEVEL = "basic_no_enough_vip_level";
    public const string NO_ENOUGH_KNAPSACK_ITEM = "basic_no_enough_knapsack_item";
    /// <summary>
    /// These three values carry a dialog_ prefix that their identifiers lack. ERROR_STATE also adds
    /// the word cabin inside its value, giving dialog_error_cabin_state, so a key guessed from the
    /// identifier would miss all three.
    /// </summary>
    public const string FULL_OF_BUILDER = "dialog_full_of_builder";
    public const string NO_LIVING_ROOM = "dialog_no_living_room";
    public const string ERROR_STATE = "dialog_error_cabin_state";
    public const string SHIP_SAILOR_EXISTED = "ship_sailor_existed";
    public const string GET_REWARD_TASK = "get_reward_task";
    public const string FULL_OF_PHYSICAL_POWER = "full_of_physical_power";
    public const string FULL_OF_PRISON = "full_of_prison";

    // 物品Tips
    public const string DIALOG_EXP_SMALL_BOOK = "dialog_exp_small_book";
    public const string DIALOG_EXP_MEDIUM_BOOK = "dialog_exp_medium_book";
    public const string DIALOG_EXP_LARGE_BOOK = "dialog_exp_large_book";

    // 公用组件
    public const string DIALOG_SELECT_SAILOR = "dialog_select_sailor";
    public const string DIALOG_FULL_LEVEL = "dialog_full_level";
    /// <summary>
    /// These two cover only minutes and seconds. The ARENA_INFO_TIME_ group further down is a
    /// separate set of keys with its own values, so moving a display from one set to the other
    /// changes every key it passes.
    /// </summary>
    public const string DIALOG_TIME_MIN = "dialog_time_min";
    public const string DIALOG_TIME_SEC = "dialog_time_sec";
    // 兑换券兑换金币提示
    public const string DIALOG_REQUEST_COIN = "dialog_coinBuy";

    // 公用文字
    public const string BASIC_RANK = "basic_rank";
    public const string BASIC_COIN = "basic_coin";
    public const string BASIC_EXP = "basic_exp";
    public const string BASIC_MONEY = "basic_money";
    public const string BASIC_REPUTE = "basic_repute";
    public const string BASIC_REQUIRE = "basic_require";
    public const string BASIC_FAIL = "basic_fail";
    public const string BASIC_SUCCESS = "basic_success";
    public const string BASIC_LEVEL_NAME = "basic_level_name";

    // 拥有icon和favor提示
    public const string DIALOG_SAIL_LOGO_NAME = "dialog_sail_logo_name";
    public const string DIALOG_SHIP_SUIT_NAME = "dialog_ship_suit_name";
    public const string DIALOG_ICON_NAME = "dialog_icon_name";
    public const string DIALOG_SUIT_CONFIRM_USE = "dialog_suit_confirm_use";

    //属性
    public const string USER_ATTR_HP = "user_attr_hp"; //生命值
    public const string USER_ATTR_ARMOR = "user_attr_armor"; //护甲值
    public const string USER_ATTR_MOTION = "user_attr_motion"; //机动
    public const string USER_ATTR_ATTACK = "user_attr_attack"; //攻击力
    public const string USER_ATTR_HIT = "user_attr_hit"; //命中
    public const string USER_ATTR_DODGE = "user_attr_dodge"; //闪避
    public const string USER_ATTR_CRIT = "user_attr_crit"; //暴击
    public const string USER_ATTR_TENACITY = "user_attr_tenacity"; //坚韧
    public const string USER_ATTR_PHYSICAL_POWER = "user_attr_physical_power"; //体力值

    //劫船世界
    public const string DIALOG_ROB_OPEN = "dialog_rob_open";
    /// <summary>
    /// Both the identifier and the value begin with dailog rather than dialog, so a search or
    /// filter on the dialog_ prefix will skip this key. The literal has to stay as written for the
    /// key to keep its current value.
    /// </summary>
    public const string DAILOG_SHIELD_TIME_CLOSE = "dailog_shield_time_close";
    public const string DIALOG_REWARD_LABEL = "dialog_reward_label";

    //个人基金
    public const string DIALOG_TREASURE_TIME_NOT_ENOUGH = "dialog_treasure_time_not_enough";

    //创建角色
    public const string DIALOG_NAME_LENGTH_CHECK = "dialog_name_length_check";
    /// <summary>
    /// The value is dialog_userExisted, with an upper-case E. Default and ordinal string equality
    /// both distinguish case, so dialog_userexisted is a different key.
    /// </summary>
    public const string DIALOG_USER_EXISTED = "dialog_userExisted";
    public const string DIALOG_SELECTED_ICON = "dialog_selected_icon";
    public const string DIALOG_NO_ENOUGH_STORY = "dialog_no_enough_story";

    //购买须知提示
    public const string DIALOG_REQUIRE_LEVEL = "dialog_require_level";
    /// <summary>
    /// Only part of this value is camel-cased, dialog_require_vipLevel, while the neighbouring
    /// DIALOG_REQUIRE_LEVEL is all lower case. The two values therefore differ in the case of the L
    /// as well as in the added vip.
    /// </summary>
    public const string DIALOG_REQUIRE_VIPLEVEL = "dialog_require_vipLevel";
    public const string DIALOG_REQUIRE_STORY = "dialog_require_story";
    public const string DIALOG_REQUIRE_CURRENCY = "dialog_require_currency";
    public const string DIALOG_PRODUCT_BUY_CONFIRM = "dialog_product_buy_confirm";
    public const string DIALOG_ICON_NEED_SAILOR = "dialog_icon_need_sailor";
    public const string DIALOG_ICON_NEED_VIP = "dialog_icon_need_vip";

    //框口文字
    //登录选服弹窗
    public const string DIALOG_SERVER_SELECT = "dialog_server_select";
    public const string DIALOG_SERVER_FULL = "dialog_server_full";
    public const string DIALOG_SERVER_MAINTAIN = "dialog_server_maintain";
    public const string DIALOG_SERVER_DELETED = "dialog_server_deleted";
    public const string DIALOG_SELECT_SERVER = "dialog_select_server";
    public const string DIALOG_SELECT_SERVER_LAST_LOGIN_LABEL = "dialog_select_server_last_login_label";
    //Network描述
    public const string NET_UNKNOW_ERROR = "net_unknow_error";
    public const string NET_PARAM_ERROR = "net_param_error";


    //CabinClip提示
    public const string CABIN_UNBUILT = "cabin_unbuilt";
    public const string CABIN_NOWORK = "cabin_nowork";
    public const string DIALOG_CABIN_OPEN_SAILOR_SLOT = "dialog_cabin_open_sailor_slot";
    public const string DIALOG_CABIN_UPGRADE_LEVEL_LIMIT = "dialog_cabin_upgrade_level_limit";

    //CabinWin提示
    //重置
    public const string DIALOG_CABIN_RESET = "dialog_cabin_reset";
    public const string DIALOG_CABIN_RESET_AGAIN = "dialog_cabin_reset_again";

    //升级建筑
    public const string DIALOG_NEXT_LEVEL = "dialog_next_level";

    //4个建筑文本描述
    public const string CABIN_UPGRADE_REQUIREMENT = "cabin_upgrade_requirement";
    public const string CABIN_BUSINESS_SPEED = "cabin_business_speed";

    public const string CABIN_LIVING_CAPACITY_INTRO = "cabin_living_capacity_intro";
    public const string CABIN_LIVING_EXPAND_INTRO = "cabin_living_expand_intro";
    public const string CABIN_BUILDING = "cabin_building";

    public const string DIALOG_CABIN_SPEEDUP = "dialog_cabin_speedup";

    //建造和加建
    public const string DIALOG_PURCHASE_CABIN = "dialog_purchaseCabin";
    public const string DIALOG_UPGRADE_CABIN = "dialog_upgradeCabin";

    //加建新船舱提示信息
    public const string CABIN_ADD_PROP_DESC = "cabin_add_prop_desc";

    //加速建造弹窗信息
    public const string DIALOG_COULD_NOT_SPEEDUP = "dialog_could_not_speedup";
    public const string DIALOG_SPEEDUP_BTN = "dialog_speedup_btn";

    public const string DIALOG_CABIN_BUILDING = "dialog_cabin_building";
    public const string DIALOG_MILITARY_BUILDING = "dialog_military_building";
    public const string DIALOG_CABIN_EXTRA_DEVELOPING = "dialog_cabin_extra_developing";
    public const string DIALOG_CABIN_LIVING_EXPAND_CONFIRM = "dialog_cabin_living_expand_confirm";
    /// <summary>
    /// Compared with DIALOG_CABIN_UPGRADE_LEVEL_LIMIT above, this variant puts living before cabin
    /// in both identifier and value, so the two are separate keys.
    /// </summary>
    public const string DIALOG_LIVING_CABIN_UPGRADE_LEVEL_LIMIT = "dialog_living_cabin_upgrade_level_limit";

    //新手没有船员雇佣页面
    public const string DIALOG_CABIN_NO_SAILOR_HIRE = "dialog_cabin_no_sailor_hire";

    //竞技场
    public const string ARENA_RANK_NAME = "arena_rank_name";
    public const string ARENA_LAST_RANK = "arena_last_rank";
    public const string ARENA_RANK_LIST = "arena_rank_list";
    public const string ARENA_REFRESH = "arena_refresh";
    public const string ARENA_MORE_INFO = "arena_more_info";
    public const string ARENA_REWARD_BTN = "arena_reward_btn";
    /// <summary>
    /// ARENA_NO_REWARD_BTN holds the same string as ARENA_REWARD_BTN, arena_reward_btn. The two
    /// constants are interchangeable wherever the value is used, and code given the value cannot
    /// tell which identifier produced it. They also cannot both be case labels in one switch,
    /// because equal constant labels there do not compile.
    /// </summary>
    public const string ARENA_NO_REWARD_BTN = "arena_reward_btn";
    public const string ARENA_NO_REWARD_INFO = "arena_no_reward_info";
    public const string ARENA_PLAY_BTN = "arena_play_btn";
    public const string ARENA_REWARD_DESC = "arena_reward_desc";
    /// <summary>
    /// This value begins with dialog_, so it differs from ARENA_NO_REWARD_INFO
    /// (arena_no_reward_info) just above; they are two separate keys.
    /// </summary>
    public const string DIALOG_ARENA_NO_REWARD_INFO = "dialog_arena_no_reward_info";

    public const string ARENA_INFO_ATTACK = "arena_info_attack";
    public const string ARENA_INFO_DEFEND = "arena_info_defend";
    public const string ARENA_INFO_RANK = "arena_info_rank";
    /// <summary>
    /// The identifier splits NO_CHANGE into two words, but the value joins them as nochange, so
    /// arena_info_rank_no_change would not match.
    /// </summary>
    public const string ARENA_INFO_RANK_NO_CHANGE = "arena_info_rank_nochange";

    public const string ARENA_INFO_RANK_DOWN = "arena_info_rank_down";
    public const string ARENA_INFO_BTN_REPLAY = "arena_info_btn_replay";
    public const string ARENA_INFO_REPLAY_FAIL = "arena_info_replay_fail";

    public const string ARENA_REMIND_INFO = "arena_remind_info";
    /// <summary>
    /// The value, dialog_confirmPlay, is camel-cased, does not follow the identifier's wording and
    /// lacks the arena_ prefix of its neighbours. A search for arena keys by value will not find
    /// it.
    /// </summary>
    public const string ARENA_CONFIRM_PLAY_FOR_FUN = "dialog_confirmPlay";


    /// <summary>
    /// These five keys share arena_info_time_, followed by second, min, hour, day or uncount. For
    /// example, choosing the hour unit gives arena_info_time_hour, the value of
    /// ARENA_INFO_TIME_HOUR.
    /// </summary>
    public const string ARENA_INFO_TIME_SECOND = "arena_info_time_second";
    public const string ARENA_INFO_TIME_MIN = "arena_info_time_min";
    public const string ARENA_INFO_TIME_HOUR = "arena_info_time_hour";
    public const string ARENA_INFO_TIME_DAY = "arena_info_time_day";
    public const string ARENA_INFO_TIME_UNCOUNT = "arena_info_time_uncount";

    /// <summary>
    /// BATTLE_TIME_UP is the only key in the class whose value starts with battle_.
    /// </summary>
    public const string BATTLE_TIME_UP = "battle_time_up";
    public const string DIALOG_ARENA_NO_BATTLE_TIMES = "dialog_arena_no_battle_times";
    public const string ARENA_RANK_REWARD_DIAMOND_INTRO = "arena_rank_reward_diamond_intro";
    public const string DIALOG_ARENA_NO_BATTLE_INFO = "dialog_arena_no_battle_info";
    public const string DIALOG_ARENA_STAT_RUNNING = "dialog_arena_stat_running";



    //船装备提示
    public const string DIALOG_SUIT_BUTTON_EQUIP = "dialog_suit_button_equip";
    public const string DIALOG_SUIT_BUTTON_BUY = "dialog_suit_button_buy";
    public const string DIALOG_SUIT_MY_EQUIPS_DESC = "dialog_suit_my_equips_desc";
    public const string DIALOG_SUIT_MY_EQUIPS_NAME = "dialog_suit_my_equips_name";
    public const string DIALOG_SUIT_REQUIRE_CONFIRM = "dialog_suit_require_confirm";

    public const string DIALOG_SHIP_TAB_SUIT_NAME = "dialog_ship_tab_suit_name";
    public const string DIALOG_SHIP_TAB_MESH_NAME = "dialog_ship_tab_mesh_name";
    public const string DIALOG_SHIP_TAB_LOGO_NAME = "dialog_ship_tab_logo_name";

    /// <summary>
    /// This key ends in _notify, like the many DIALOG_..._NOTIFY keys later, but it has no dialog_
    /// prefix.
    /// </summary>
    public const string SKILL_SLOT_UNLOCK_NOTIFY = "skill_slot_unlock_notify";
    public const string DIALOG_SKILL_RESET_NO_REQUEST_SAVE = "dialog_skill_reset_no_request_save";

    public const string SKILL_NORMAL_ATTACK_NAME = "skill_normal_attack_name";

    /// <summary>
    /// Exactly two keys use the task_state_ prefix: start and finish.
    /// </summary>
    public const string TASK_STATE_START = "task_state_start";
    public const string TASK_STATE_FINISH = "task_state_finish";

    //水手属性中，解雇流放恢复
    public const string DIALOG_EXPEL_SAILOR = "dialog_expel_sailor";
    public const string DIALOG_EXPEL_SAILOR_AGAIN = "dialog_expel_sailor_again";
    public const string DIALOG_FREE_SAILOR = "dialog_free_sailor";
    public const string DIALOG_ALL_DREAM_WORK = "dialog_all_dream_work";
    public const string DIALOG_PRISON_EXTEND_NOTIFY = "dialog_prison_extend_notify";
    public const string DIALOG_RECRUIT_SAILOR = "dialog_recruit_sailor";
    public const string DIALOG_UPGRADE_SAILOR_MAX_LEVEL = "dialog_upgrade_sailor_max_level";

    /// <summary>
    /// The five verb keys share sailor_ and end in _verb, so a verb placed between them gives the
    /// key; for example, fire gives sailor_fire_verb.
    /// </summary>
    public const string SAILOR_EMPLOY_VERB = "sailor_employ_verb";
    public const string SAILOR_EXPEL_VERB = "sailor_expel_verb";
    public const string SAILOR_FIRE_VERB = "sailor_fire_verb";
    public const string SAILOR_RECRUIT_VERB = "sailor_recruit_verb";
    public const string SAILOR_FREE_VERB = "sailor_free_verb";

    /// <summary>
    /// The attribute keys share sailor_attribute_, and dream_work and current_work each keep an
    /// underscore inside the value. DIALOG_ALL_DREAM_WORK above uses dialog_all_dream_work.
    /// </summary>
    public const string SAILOR_ATTRIBUTE_ABILITY = "sailor_attribute_ability";
    public const string SAILOR_ATTRIBUTE_MILITARY = "sailor_attribute_military";
    public const string SAILOR_ATTRIBUTE_BUSINESS = "sailor_attribute_business";
    public const string SAILOR_ATTRIBUTE_DREAM_WORK = "sailor_attribute_dream_work";
    public const string SAILOR_ATTRIBUTE_CURRENT_WORK = "sailor_attribute_current_work";

    public const string DIALOG_PRISON_RECRUIT_DESC = "dialog_prison_recruit_desc";
    public const string DIALOG_PRISON_FREE_DESC = "dialog_prison_free_desc";

    //劫船详情页
    public const string ROB_RANK_NAME = "rob_rank_name";
    public const string ROB_COIN_COUNT_NAME = "rob_coin_count_name";
    public const string ROB_OWN_COIN_NAME = "rob_own_coin_name";
    public const string ROB_OWN_SAILOR_TOKEN_NAME = "rob_own_sailor_token_name";
    public const string ROB_BTN_NAME = "rob_btn_name";
    public const string ROB_NEXT_TIME_NAME = "rob_next_time_name";
    public const string ROB_QUERY_BTN_NAME = "rob_query_btn_name";

    /// <summary>
    /// The value contains an upper-case L, rob_rank_List_name, although the identifier is in
    /// capitals as usual. C# string equality and the default string comparer for dictionaries are
    /// case-sensitive, so rob_rank_list_name would not match this key.
    /// </summary>
    public const string ROB_RANK_LIST_NAME = "rob_rank_List_name";

    public const string ROB_NO_ENEMY_INFO = "rob_no_enemy_info";
    public const string DIALOG_ROB_NO_ENEMY = "dialog_rob_no_enemy";
    public const string DIALOG_ROB_NO_FOUND_ENEMY = "dialog_rob_no_found_enemy";

    /// <summary>
    /// These two keys share the rob_info_rob_ prefix with ROB_INFO_ROB_COIN and
    /// ROB_INFO_ROB_SAILOR_TOKEN in the record section below.
    /// </summary>
    public const string ROB_INFO_ROB_NO_TOKEN = "rob_info_rob_no_token";
    public const string ROB_INFO_ROB_BOTH = "rob_info_rob_both";

    public const string DIALOG_ROB_IN_SHIELD = "dialog_rob_in_shield";
    public const string DIALOG_ROB_ONLINE_ENEMY = "dialog_rob_online_enemy";
    public const string DIALOG_ROB_NO_ENOUGH_COUNT = "dialog_rob_no_enough_count";

    //劫船记录
    public const string ROB_INFO_ROB_COIN = "rob_info_rob_coin";
    public const string ROB_INFO_ROB_SAILOR_TOKEN = "rob_info_rob_sailor_token";
    public const string ROB_INFO_RESULT_ROB_SUCCESS = "rob_info_result_rob_success";
    public const string ROB_INFO_RESULT_ROB_FAIL = "rob_info_result_rob_fail";
    public const string ROB_INFO_RESULT_DEFEND_SUCCESS = "rob_info_result_defend_success";
    public const string ROB_INFO_RESULT_DEFEND_FAIL = "rob_info_result_defend_fail";

    /// <summary>
    /// Both identifier and value spell revenage, and DIALOG_ROB_REVENAGE_NO_TIME below uses the
    /// same spelling, so a search for revenge finds neither.
    /// </summary>
    public const string ROB_INFO_REVENAGE_BTN_NAME = "rob_info_revenage_btn_name";

    //排行榜
    public const string RANK_LIST_ROB_POINT_NAME = "rank_list_rob_point_name";
    public const string RANK_LIST_USER_NAME = "rank_list_user_name";
    public const string RANK_LIST_RANK_NAME = "rank_list_rank_name";

    //世界劫船活动
    public const string DIALOG_ROB_CLOSE_REMINDER = "dialog_rob_close_reminder";
    public const string DIALOG_ROB_SPEEDUP_BTN = "dialog_rob_speedup_btn";
    public const string DIALOG_ROB_SPEEDUP_CONFIRM = "dialog_rob_speedup_confirm";
    /// <summary>
    /// DIALOG_SKILL_BTN holds dialog_skill_title, the same string as DIALOG_SKILL_TITLE in the
    /// title section, so the two constants are equal and interchangeable. Editing one literal does
    /// not change the other, and after such an edit they are no longer equal.
    /// </summary>
    public const string DIALOG_SKILL_BTN = "dialog_skill_title";
    public const string DIALOG_ROB_REVENAGE_NO_TIME = "dialog_rob_revenage_no_time";
    /// <summary>
    /// This key sits among dialog_ keys but has no dialog_ prefix in its value.
    /// </summary>
    public const string ROB_REMAIN_COUNT_INTRO = "rob_remain_count_intro";
    public const string DIALOG_ROB_NO_ENOUGH_LEVEL = "dialog_rob_no_enough_level";

    /// <summary>
    /// Together with DIALOG_ROB_NO_ENOUGH_LEVEL just above, these keys differ only in the feature
    /// word after dialog_: rob, arena, treasure or cabin. For example, arena gives
    /// dialog_arena_no_enough_level.
    /// </summary>
    public const string DIALOG_ARENA_NO_ENOUGH_LEVEL = "dialog_arena_no_enough_level";
    public const string DIALOG_TREASURE_NO_ENOUGH_LEVEL = "dialog_treasure_no_enough_level";
    public const string DIALOG_CABIN_NO_ENOUGH_LEVEL = "dialog_cabin_no_enough_level";

    public const string DIALOG_ROB_SHIELD_FINISH = "dialog_rob_shield_finish";
    public const string DIALOG_ROB_NO_LOG_INFO = "dialog_rob_no_log_info";
    public const string DIALOG_ROB_TIME_REFRESH = "dialog_rob_time_refresh";
    /// <summary>
    /// ROB_INFO_ATTACK and ROB_INFO_DEFEND mirror ARENA_INFO_ATTACK and ARENA_INFO_DEFEND with a
    /// different prefix, so the two pairs are four distinct strings.
    /// </summary>
    public const string ROB_INFO_ATTACK = "rob_info_attack";
    public const string ROB_INFO_DEFEND = "rob_info_defend";
    public const string DIALOG_ROB_SHOW_GUARD = "dialog_rob_show_guard";

    public const string ROB_SKILL_BTN_INTRO_NAME = "rob_skill_btn_intro_name";

    //捕鱼活动
    public const string DIALOG_FISH_TITLE = "dialog_fish_title";
    public const string DIALOG_FISH_REFRESH_TIME = "dialog_fish_refresh_time";
    public const string DIALOG_ON_FISH_SCORE = "dialog_on_fish_score";
    public const string DIALOG_FISH_REMAIN = "dialog_fish_remain";
    public const string DIALOG_FISH_EXTRA_REQUIRE = "dialog_fish_extra_require";
    public const string DIALOG_FISH_SCORE = "dialog_fish_score";
    public const string DIALOG_FISH_REWARD_INTRO = "dialog_fish_reward_intro";
    public const string DIALOG_FISH_HIGH_SCORE = "dialog_fish_high_score";

    public const string DIALOG_FISH_CHAMPION_INTRO = "dialog_fish_champion_intro";
    public const string DIALOG_FISH_CHAMPION_REWARD = "dialog_fish_champion_reward";

    /// <summary>
    /// This key parallels DIALOG_ARENA_STAT_RUNNING; the two values differ only in fish versus
    /// arena.
    /// </summary>
    public const string DIALOG_FISH_STAT_RUNNING = "dialog_fish_stat_running";
    public const string DIALOG_FISH_COST_COIN = "dialog_fish_cost_coin";
    public const string DIALOG_FISH_REWARD_COIN = "dialog_fish_reward_coin";
    public const string DIALOG_FISH_COMMIT_IMMEDIATE = "dialog_fish_commit_immediate";
    public const string DIALOG_FISH_RUNNING = "dialog_fish_running";

    public const string DIALOG_FISH_START_BTN = "dialog_fish_start_btn";
    public const string DIALOG_FISH_CONTINUE_BTN = "dialog_fish_continue_btn";

    public const string DIALOG_FISH_COUNTDOWN_INTRO = "dialog_fish_countdown_intro";

    public const string DIALOG_FISH_GET_TREASURE_TIP = "dialog_fish_get_treasure_tip";

    //////////////////////////////////////////////////////////////////////////

    //文本标题
    public const string DIALOG_USERINFO_TITLE = "dialog_userinfo_title";
    public const string DIALOG_VIP_TITLE = "dialog_vip_title";
    public const string DIALOG_ARENA_TITLE = "dialog_arena_title";
    public const string DIALOG_ARENA_RANK_TITLE = "dialog_arena_rank_title";
    public const string DIALOG_ARENA_REWARD_TITLE = "dialog_arena_reward_title";
    public const string DIALOG_ARENA_INFO_TITLE = "dialog_arena_info_title";
    public const string DIALOG_CONFIRM_TITLE = "dialog_confirm_title";
    public const string DIALOG_DOWNLOAD_TITLE = "dialog_download_title";
    public const string DIALOG_TASK_TITLE = "dialog_task_title";

    public const string DIALOG_PRISON_TITLE = "dialog_prison_title";
    public const string DIALOG_SAILOR_LIST_TITLE = "dialog_sailor_list_title";
    public const string DIALOG_SAILOR_RECRUIT_TITLE = "dialog_sailor_recruit_title";
    public const string DIALOG_BAR_TITLE = "dialog_bar_title";
    public const string DIALOG_LOADING_TITLE = "dialog_loading_title";
    public const string DIALOG_SAILOR_TRAIN_TITLE = "dialog_sailor_train_title";
    public const string DIALOG_SAILOR_UPGRADE_TITLE = "dialog_sailor_upgrade_title";
    public const string DIALOG_SAILOR_SKILL_TITLE = "dialog_sailor_skill_title";
    /// <summary>
    /// This value is shared with DIALOG_SKILL_BTN. It differs from DIALOG_SAILOR_SKILL_TITLE and
    /// DIALOG_SKILL_DETAIL_TITLE, which insert sailor_ or detail_.
    /// </summary>
    public const string DIALOG_SKILL_TITLE = "dialog_skill_title";
    public const string DIALOG_SKILL_DETAIL_TITLE = "dialog_skill_detail_title";
    public const string DIALOG_NOTICE_TITLE = "dialog_notice_title";
    public const string DIALOG_SELECT_PHOTO_TITLE = "dialog_select_photo_title";
    public const string DIALOG_CABIN_LIST_TITLE = "dialog_cabin_list_title";
    public const string DIALOG_CABIN_REBUILD_LIST_TITLE = "dialog_cabin_rebuild_list_title";
    public const string DIALOG_SUIT_TITLE = "dialog_suit_title";
    public const string DIALOG_NOBILITY_TITLE = "dialog_nobility_title";
    public const string DIALOG_SAILOR_TOKEN_TITLE = "dialog_sailor_token_title";
    public const string DIALOG_EMPLOY_SAILOR_LIST_TITLE = "dialog_employ_sailor_list_title";
    //劫船详情页
    public const string DIALOG_ROB_TITLE = "dialog_rob_title";
    public const string DIALOG_ROB_INFO_TITLE = "dialog_rob_info_title";
    public const string DIALOG_ROB_INFO_ATTACK_TITLE = "dialog_rob_info_attack_title";
    public const string DIALOG_ROB_INFO_DEFEND_TITLE = "dialog_rob_info_defend_title";
    public const string DIALOG_ROB_INFO_CONVOY_TITLE = "dialog_rob_info_convoy_title";
    public const string DIALOG_ROB_RANK_LIST_TITLE = "dialog_rob_rank_list_title";

    public const string DIALOG_MONEY_TO_COIN_TITLE = "dialog_money_to_coin_title";
    public const string DIALOG_SAILOR_ILLUSTRATED_TITLE = "dialog_sailor_illustrated_title";
    public const string DIALOG_BUY_MONEY_TITLE = "dialog_buy_money_title";
    public const string DIALOG_ICON_SELECT_TITLE = "dialog_icon_select_title";
    public const string DIALOG_HELP_TITLE = "dialog_help_title";
    public const string DIALOG_SHOP_TITLE = "dialog_shop_title";
    public const string DIALOG_OPTION_TITLE = "dialog_option_title";
    public const string DIALOG_FRIEND_MSG_TITLE = "dialog_friend_msg_title";
    public const string DIALOG_FRIEND_LIST_TITLE = "dialog_friend_list_title";
    public const string DIALOG_FRIEND_REQUEST_TITLE = "dialog_friend_request_title";
    public const string DIALOG_SAILOR_TOKEN_SWITCH_TITLE = "dialog_sailor_token_switch_title";
    public const string DIALOG_ELITE_STORY_TITLE = "dialog_elite_story_title";
    public const string ELITE_STORY_SELECT_MEMBER_TITLE = "elite_story_select_member_title";
    public const string DIALOG_ARMAMENT_LEVEL_TITLE = "dialog_armament_level_title";
    public const string DIALOG_ARMAMENT_STEP_TITLE = "dialog_armament_step_title";
    public const string DIALOG_CRYSTAL_SYNTHETIC_TITLE = "dialog_crystal_synthetic_title";
    public const string DIALOG_CRYSTAL_INLAY_TITLE = "dialog_crystal_inlay_title";
    public const string DIALOG_TREASURE_TITLE = "dialog_treasure_title";
    public const string DIALOG_NEWBIE_TASK_TITLE = "dialog_newbie_task_title";
    public const string DIALOG_SIGN_IN_TASK_TITLE = "dialog_sign_in_task_title";
    public const string DIALOG_STORE_TITLE = "dialog_store_title";
    public const string DIALOG_DAILY_TASK_TITLE = "dialog_daily_task_title";
    public const string DIALOG_ACCOUNT_TITLE = "dialog_account_title";

    public const string DIALOG_GAME_MODULE_LOAD_TITLE = "dialog_game_module_load_title";

    //button
    public const string DIALOG_BUTTON_CLOSE = "dialog_button_close";
    public const string DIALOG_BUTTON_ENTER = "dialog_button_enter";
    public const string DIALOG_BUTTON_VIP = "dialog_button_vip";
    public const string DIALOG_BUTTON_ATTACK = "dialog_button_attack";
    public const string DIALOG_BUTTON_QUICK_ATTACK = "dialog_button_quick_attack";
    public const string DIALOG_BUTTON_REPLAY = "dialog_button_replay";
    public const string DIALOG_BUTTON_SKILL_RESET = "dialog_button_skill_reset";
    public const string DIALOG_BUTTON_SKILL_ENTER = "dialog_button_skill_enter";
    public const string DIALOG_BUTTON_CABIN_RESET = "dialog_button_cabin_reset";
    public const string DIALOG_BUTTON_CABIN_REBUILD = "dialog_button_cabin_rebuild";
    public const string DIALOG_BUTTON_CABIN_UPGRADE = "dialog_button_cabin_upgrade";
    public const string DIALOG_BUTTON_BAR_REFRESH = "dialog_button_bar_refresh";
    public const string DIALOG_BUTTON_PLAY = "dialog_button_play";
    public const string DIALOG_BUTTON_RANDOM_NAME = "dialog_button_random_name";
    public const string DIALOG_BUTTON_SELECT_PHOTO = "dialog_button_select_photo";
    public const string DIALOG_BUTTON_BACK = "dialog_button_back";
    public const string DIALOG_BUTTON_BUILD = "dialog_button_build";
    public const string DIALOG_BUTTON_EXTEND = "dialog_button_extend";
    public const string DIALOG_BUTTON_GET_REWARD = "dialog_button_get_reward";
    public const string DIALOG_BUTTON_CHARGE = "dialog_button_charge";
    public const string DIALOG_BUTTON_ACCOUNT_SWITCH = "dialog_button_account_switch";
    public const string DIALOG_BUTTON_SERVER_SWITCH = "dialog_button_server_switch";

    public const string DIALOG_BUTTON_NOBILITY = "dialog_button_nobility";

    public const string DIALOG_BUTTON_FREE = "dialog_button_free";
    public const string DIALOG_BUTTON_FREE_ALL = "dialog_button_free_all";
    public const string DIALOG_BUTTON_BAR = "dialog_button_bar";
    public const string DIALOG_BUTTON_PRISON = "dialog_button_prison";
    public const string DIALOG_BUTTON_EXCHANGE = "dialog_button_exchange";
    public const string DIALOG_BUTTON_RESET = "dialog_button_reset";
    //酒馆高级刷新
    public const string DIALOG_BUTTON_BAR_ADVANCED_REFRESH = "dialog_button_bar_advanced_refresh";

    //好友
    public const string DIALOG_BUTTON_AGREE = "dialog_button_agree";
    public const string DIALOG_BUTTON_DELETE = "dialog_button_delete";
    public const string DIALOG_BUTTON_SEND_MSG = "dialog_button_send_msg";
    public const string DIALOG_BUTTON_GET_PP = "dialog_button_get_pp";
    public const string DIALOG_BUTTON_SEND_PP = "dialog_button_send_pp";
    public const string DIALOG_BUTTON_DELETE_FRIEND = "dialog_button_delete_friend";
    public const string DIALOG_BUTTON_FIGHT_FRIEND = "dialog_button_fight_friend";
    public const string DIALOG_BUTTON_REPLY = "dialog_button_reply";
    public const string DIALOG_BUTTON_ADD_FRIEND = "dialog_button_add_friend";
    public const string DIALOG_BUTTON_SWITCH = "dialog_button_switch";
    public const string DIALOG_BUTTON_INVITE = "dialog_button_invite";
    /// <summary>
    /// This key sits in the friend button group, but its value, dialog_inquire_add_friend, lacks
    /// the dialog_button_ prefix of the keys around it.
    /// </summary>
    public const string DIALOG_INQUIRE_ADD_FRIEND = "dialog_inquire_add_friend";

    //船装备提示
    public const string DIALOG_BUTTON_GIVE_UP = "dialog_button_give_up";
    public const string DIALOG_BUTTON_TRAIN = "dialog_button_train";
    public const string DIALOG_BUTTON_SAVE = "dialog_button_save";
    public const string DIALOG_BUTTON_FREE_OF_CHARGE = "dialog_button_free_of_charge";
    public const string DIALOG_BUTTON_REINFORCE = "dialog_button_reinforce";
    public const string DIALOG_BUTTON_STEP_UP = "dialog_button_step_up";
    public const string DIALOG_BUTTON_SYNTHETIC = "dialog_button_synthetic";
    public const string DIALOG_BUTTON_SIGN_IN = "dialog_button_sign_in";
    public const string DIALOG_BUTTON_BUY = "dialog_button_buy";
    public const string DIALOG_BUTTON_ACCEPT_TASK = "dialog_button_accept_task";
    public const string DIALOG_BUTTON_GIVE_UP_TASK = "dialog_button_give_up_task";
    /// <summary>
    /// DIALOG_BUTTON_SIGN_UP and DIALOG_BUTTON_SIGN_IN above differ by one word, and each has its
    /// own literal.
    /// </summary>
    public const string DIALOG_BUTTON_SIGN_UP = "dialog_button_sign_up";
    public const string DIALOG_BUTTON_LOGIN = "dialog_button_login";
    public const string DIALOG_BUTTON_QUICK_GAME = "dialog_button_quick_game";
    public const string DIALOG_BUTTON_BINDING_ACCOUNT = "dialog_button_binding_account";
    //菱形input
    public const string DIALOG_LABEL_INPUT_NAME = "dialog_label_input_name";

    //label
    public const string DIALOG_LABEL_USER_NAME = "dialog_label_user_name";
    public const string DIALOG_LABEL_SERVER_NAME = "dialog_label_server_name";
    public const string DIALOG_LABEL_CURRENT_NOBILITY = "dialog_label_current_nobility";
    public const string DIALOG_LABEL_NOBILITY = "dialog_label_nobility";
    public const string DIALOG_LABEL_NOBILITY_DAILY_COIN = "dialog_label_nobility_daily_coin";
    public const string DIALOG_LABEL_CURRENT_REPUTE = "dialog_label_current_repute";
    public const string DIALOG_LABEL_REQUIRE_REPUTE = "dialog_label_require_repute";

    public const string DIALOG_LABEL_GET_NEW_SKILL = "dialog_label_get_new_skill";
    public const string DIALOG_LABEL_GET_COIN = "dialog_label_get_coin";
    public const string DIALOG_LABEL_GET_EXP = "dialog_label_get_exp";
    public const string DIALOG_LABEL_SPEND_PP = "dialog_label_spend_pp";
    public const string DIALOG_LABEL_USE_PHYSICAL_POWER = "dialog_label_use_physical_power";

    public const string DIALOG_LABEL_PER_HOUR = "dialog_label_per_hour";

    public const string DIALOG_LABEL_GET_REPUTE = "dialog_label_get_repute";
    public const string DIALOG_LABEL_SKILL = "dialog_label_skill";
    public const string DIALOG_LABEL_COIN_CAPACITY = "dialog_label_coin_capacity";
    public const string DIALOG_LABEL_CONSUME = "dialog_label_consume";
    public const string DIALOG_LABEL_GAIN = "dialog_label_gain";

    public const string DIALOG_LABEL_GOT_REWARD_TASK = "dialog_label_got_reward_task";
    public const string DIALOG_LABEL_NOT_GET_REWARD_TASK = "dialog_label_not_get_reward_task";
    public const string DIALOG_LABEL_ROB_HOMEWARD_BOUND = "dialog_label_rob_homeward_bound";
    public const string DIALOG_LABEL_ROB_PREPARED = "dialog_label_rob_prepared";

    public const string DIALOG_LABEL_HELP_FAQ = "dialog_label_help_faq";
    public const string DIALOG_LABEL_HELP_GUIDE = "dialog_label_help_guide";

    //加点技能说明面板
    public const string DIALOG_LABEL_SKILL_TIP_LABEL = "dialog_label_skill_tip_label";
    public const string DIALOG_LABEL_SKILL_TIP_NAME = "dialog_label_skill_tip_name";
    public const string DIALOG_LABEL_SKILL_TIP_DESC_LABEL = "dialog_label_skill_tip_desc_label";
    public const string DIALOG_LABEL_SKILL_TIP_DESC = "dialog_label_skill_tip_desc";

    //SELECT服务器
    public const string DIALOG_LABEL_OPTION_ITEM_LOGIN = "dialog_label_option_item_login";
    public const string DIALOG_LABEL_OPTION_ITEM_SERVICE = "dialog_label_option_item_service";
    public const string DIALOG_LABEL_OPTION_ITEM_ND_BBS = "dialog_label_option_item_nd_bbs";
    public const string DIALOG_LABEL_OPTION_ITEM_ND_PLATFORM = "dialog_label_option_item_nd_platform";

    public const string DIALOG_LABEL_OPTION_CONTENT_LABEL_PLAYER_ID = "dialog_label_option_content_label_player_id";
    public const string DIALOG_LABEL_OPTION_CONTENT_LABEL_QQ = "dialog_label_option_content_label_qq";
    public const string DIALOG_LABEL_OPTION_CONTENT_LABEL_EMAIL = "dialog_label_option_content_label_email";
    public const string DIALOG_LABEL_SKIP_GUIDE = "dialog_label_skip_guide";

    //FRIEND
    public const string DIALOG_LABEL_FROM = "dialog_label_from";
    public const string DIALOG_LABEL_YOUR_PLAYER_ID = "dialog_label_your_player_id";
    public const string DIALOG_LABEL_FRIENDS = "dialog_label_friends";
    public const string DIALOG_LABEL_MSG = "dialog_label_msg";
    public const string DIALOG_LABEL_RECEIVER = "dialog_label_receiver";
    public const string DIALOG_LABEL_SEND = "dialog_label_send";

    //Sailor Token Switch
    public const string DIALOG_LABEL_DEST_SAILOR_TOKEN = "dialog_label_dest_sailor_token";
    public const string DIALOG_LABEL_DEST_LIST_SAILOR_TOKEN = "dialog_label_dest_list_sailor_token";
    public const string DIALOG_LABEL_ORIGIN_SAILOR_TOKEN = "dialog_label_origin_sailor_token";

    //船装备提示
    public const string DIALOG_LABEL_TRAIN = "dialog_label_train";

    //船舱界面
    public const string DIALOG_LABEL_CABIN_ATTR = "dialog_label_cabin_attr";
    public const string DIALOG_LABEL_CABIN_SAILOR_ABILITY_ADDITION = "dialog_label_cabin_sailor_ability_addition";
    public const string DIALOG_LABEL_CABIN_SAILOR_ATTR_ADDITION = "dialog_label_cabin_sailor_attr_addition";
    public const string DIALOG_LABEL_NEXT_LEVEL = "dialog_label_next_level";

    //船员界面
    public const string DIALOG_LABEL_REINFORCE_MUL = "dialog_label_reinforce_mul";
    public const string DIALOG_LABEL_UPGRADE_COST = "dialog_label_upgrade_cost";
    public const string DIALOG_LABEL_NEXT_STEP = "dialog_label_next_step";

    //重铸页面
    public const string DIALOG_LABEL_CURRENT_CRYSTAL = "dialog_label_current_crystal";


    //任务页面
    public const string DIALOG_LABEL_THE_N_DAY = "dialog_label_the_n_day";
    public const string DIALOG_LABEL_GOT_REWARD = "dialog_label_got_reward";
    public const string DIALOG_LABEL_N_DAY = "dialog_label_n_day";
    public const string DIALOG_LABEL_HAS_SIGN_IN = "dialog_label_has_sign_in";
    public const string DIALOG_LABEL_HAS_BOUGHT = "dialog_label_has_bought";

    public const string DIALOG_LABEL_TASK_GOAL = "dialog_label_task_goal";
    public const string DIALOG_LABEL_TASK_REWARD = "dialog_label_task_reward";

    //兑换页面
    public const string DIALOG_LABEL_SAILOR_TOKEN = "dialog_label_sailor_token";

    //创建角色
    public const string DIALOG_LABEL_INPUT_EMAIL = "dialog_label_input_email";
    public const string DIALOG_LABEL_INPUT_PASSWORD = "dialog_label_input_password";
    public const string DIALOG_LABEL_INPUT_REPASSWORD = "dialog_label_input_repassword";
    public const string DIALOG_LABEL_INPUT_NEED = "dialog_label_input_need";      

    //tips label
    public const string DIALOG_TREASURE_NULL = "dialog_treasure_null";

    //精英故事
    public const string ELITE_STORY_SELECT_MEMBER_NUMBERS = "elite_story_select_member_numbers";
    public const string ELITE_STORY_REMAIN_FIGHT_TIME = "elite_story_remain_fight_time";
    public const string ELITE_STORY_MEMBERS_LACK = "elite_story_members_lack";
    public const string ELITE_STORY_MEMBERS_LACK_CONFIRM = "elite_story_members_lack_confirm";
    public const string ELITE_STORY_MEMBERS_FULL = "elite_story_members_full";
    public const string ELITE_STORY_NO_COUNT = "elite_story_no_count";
    public const string ELITE_STORY_ENEMIES_NAME = "elite_story_enemies_name";
    public const string ELITE_STORY_OUR_SHIP_NAME = "elite_story_our_ship_name";

    //////////////////////////////////////////////////////////////////////////

    public const string DIALOG_CONVOY_ITEM_BTN_NAME = "dialog_convoy_item_btn_name";
    public const string DIALOG_CONVOY_ITEM_REWARD_INTRO = "dialog_convoy_item_reward_intro";

    public const string DIALOG_CONVOYING_ITEM_INTRO = "dialog_convoying_item_intro";
    public const string DIALOG_CONVOY_INFO_INTRO = "dialog_convoy_info_intro";
    public const string DIALOG_CONVOY_TIME_INTRO = "dialog_convoy_time_intro";
    public const string DIALOG_CONVOY_REWARD_INTRO = "dialog_convoy_reward_intro";
    public const string DIALOG_CONVOY_TITLE = "dialog_convoy_title";
    public const string DIALOG_CONVOY_COUNTDOWN_INFO = "dialog_convoy_countdown_info";

    public const string DIALOG_CONVOY_NO_LOGS = "dialog_convoy_no_logs";

    public const string DIALOG_CONVOY_CANDIDATE_NAME_PREFIX = "dialog_convoy_candidate_name_prefix";

    public const string DIALOG_CONVOY_NO_PERMISSION_QUERY = "dialog_convoy_no_permission_query";
    public const string DIALOG_BASE_REWARD_COIN = "dialog_base_reward_coin";

    public const string DIALOG_WIN_COUNT_INTRO = "dialog_win_count_intro";
    public const string DIALOG_CONVOY_AVAILABLE_COUNT = "dialog_convoy_available_count";
    public const string DIALOG_WIN_EXTRA_COIN = "dialog_win_extra_coin";
    public const string DIALOG_CONVOY_FINISH_TIME_INTRO = "dialog_convoy_finish_time_intro";
    public const string DIALOG_CONVOY_FINISH_ROBBED_INTRO = "dialog_convoy_finish_robbed_intro";

    public const string DIALOG_CONVOY_INSPIRE_INTRO = "dialog_convoy_inspire_intro";
    public const string DIALOG_CONVOY_CUR_INSPIRE_STATE_INTRO = "dialog_convoy_cur_inspire_state_intro";
    public const string DIALOG_CONVOY_REWARD_DESC = "dialog_convoy_reward_desc";
    public const string DIALOG_CONVOY_STREAK_TAG = "dialog_convoy_streak_tag";

    public const string DIALOG_CONVOY_QUERY_SHIP_INTRO = "dialog_convoy_query_ship_intro";
    public const string DIALOG_CONVOY_NO_CANDIDATE_STATE_INTRO = "dialog_convoy_no_candidate_state_intro";
    public const string DIALOG_CONVOY_HAS_CANDIDATE_STATE_INTRO = "dialog_convoy_has_candidate_state_intro";
    public const string DIALOG_CONVOY_NO_INSPIRE_DESC = "dialog_convoy_no_inspire_desc";
    public const string DIALOG_CONVOY_REMAIN_COUNT = "dialog_convoy_remain_count";
    public const string DIALOG_CONVOY_QUERY_STATE_REWARD_COIN = "dialog_convoy_query_state_reward_coin";

    public const string DIALOG_NO_CONVOY_COUNT = "dialog_no_convoy_count";
    public const string DIALOG_CONVOY_BUY_BTN_INTRO = "dialog_convoy_buy_btn_intro";
    public const string DIALOG_CONVOY_BUY_BTN_CONFIRM = "dialog_convoy_buy_btn_confirm";
    public const string DIALOG_CONVOY_NO_TIME_TIP = "dialog_convoy_no_time_tip";

    public const string DIALOG_PROTECT_BY_OTHER = "dialog_protect_by_other";
    public const string DIALOG_CONVOY_TIP_WIN_REWARD = "dialog_convoy_tip_win_reward";

    //助手
    public const string DIALOG_ASSISTANT_ITEM_1 = "dialog_assistant_item_1";
    public const string DIALOG_ASSISTANT_ITEM_2 = "dialog_assistant_item_2";
    public const string DIALOG_ASSISTANT_ITEM_4 = "dialog_assistant_item_4";
    public const string DIALOG_ASSISTANT_ITEM_5 = "dialog_assistant_item_5";
    public const string DIALOG_ASSISTANT_ITEM_6 = "dialog_assistant_item_6";
    public const string DIALOG_ASSISTANT_ITEM_7 = "dialog_assistant_item_7";
    public const string DIALOG_ASSISTANT_ITEM_8 = "dialog_assistant_item_8";
    public const string DIALOG_ASSISTANT_ITEM_9 = "dialog_assistant_item_9";
    public const string DIALOG_ASSISTANT_ITEM_10 = "dialog_assistant_item_10";
    public const string DIALOG_ASSISTANT_ITEM_DAILY_SWITCH_SAILOR_TOKEN = "dialog_assistant_item_daily_switch_sailor_token";

    public const string DIALOG_ASSISTANT_ITEM_DAILY_NOBILITY_PP = "dialog_assistant_item_daily_nobility_pp";
    public const string DIALOG_ASSISTANT_ITEM_DAILY_FISH = "dialog_assistant_item_daily_fish";
    public const string DIALOG_ASSISTANT_ITEM_DAILY_TASK = "dialog_assistant_item_daily_task";
    /// <summary>
    /// The treasure and arena entries drop daily_ from their values, giving
    /// dialog_assistant_item_treasure and dialog_assistant_item_arena, while the other daily
    /// entries keep it.
    /// </summary>
    public const string DIALOG_ASSISTANT_ITEM_DAILY_TREASURE = "dialog_assistant_item_treasure";
    public const string DIALOG_ASSISTANT_ITEM_DAILY_ARENA = "dialog_assistant_item_arena";
    public const string DIALOG_ASSISTANT_ITEM_DAILY_CONVOY_COUNT = "dialog_assistant_item_daily_convoy_count";
    // new tip
    //酒馆
    public const string DIALOG_BAR_LIMIT_REFRESH_NOTIFY = "dialog_bar_limit_refresh_notify";
    public const string DIALOG_BAR_MANUAL_REFRESH_NOTIFY = "dialog_bar_manual_refresh_notify";
    //技能
    public const string DIALOG_SKILL_RESET_NOTIFY = "dialog_skill_reset_notify";
    public const string DIALOG_UPGRADE_SAILOR_NO_BOOK_NOTIFY = "dialog_upgrade_sailor_no_book_notify";
    public const string DIALOG_INPUT_NAME_NOTIFY = "dialog_input_name_notify";
    public const string DIALOG_QUICK_BATTLE_NOTIFY = "dialog_quick_battle_notify";
    public const string DIALOG_VIP_DESC_NOTIFY = "dialog_vip_desc_notify";
    public const string DIALOG_MONEY_CONSUME_NOTIFY = "dialog_money_consume_notify";
    public const string DIALOG_TOKEN_SAILOR_NOTIFY = "dialog_token_sailor_notify";
    public const string DIALOG_TOKEN_REPUTE_NOTIFY = "dialog_token_repute_notify";
    public const string DIALOG_EXCHANGE_TOKEN_SAILOR_NOTIFY = "dialog_exchange_token_sailor_notify";
    public const string DIALOG_EXCHANGE_TOKEN_REPUTE_NOTIFY = "dialog_exchange_token_repute_notify";
    public const string DIALOG_GUIDE_GET_REWARD_NOTIFY = "dialog_guide_get_reward_notify";
    public const string DIALOG_GUIDE_TIME_OUT_NOTIFY = "dialog_guide_time_out_notify";
    public const string DIALOG_TIP_MESSAGE_ARENA_INFO_NOTIFY = "dialog_tip_message_arena_info_notify";
    public const string DIALOG_TIP_MESSAGE_ARENA_REWARD_NOTIFY = "dialog_tip_message_arena_reward_notify";
    public const string DIALOG_PRISON_FREE_ALL_NOTIFY = "dialog_prison_free_all_notify";
    public const string DIALOG_UPGRADE_NOBILITY_NOTIFY = "dialog_upgrade_nobility_notify";
    /// <summary>
    /// The value keeps hight as in the identifier, so a key spelled with high would be a different
    /// string.
    /// </summary>
    public const string DIALOG_BAR_REFRESH_HIGHT_SAILOR_NOTIFY = "dialog_bar_refresh_hight_sailor_notify";
    public const string DIALOG_SAILOR_SKILL_RESET_NOSAVE_NOTIFY = "dialog_sailor_skill_reset_nosave_notify";
    public const string DIALOG_CAN_BUY_PHYSICAL_POWER_NOTIFY = "dialog_can_buy_physical_power_notify";
    public const string DIALOG_CANT_BUY_PHYSICAL_POWER_NOTIFY = "dialog_cant_buy_physical_power_notify";
    public const string DIALOG_SAILOR_TOKEN_ACTIVITY_NOTIFY = "dialog_sailor_token_activity_notify";
    public const string DIALOG_REMAIN_TIMES_NOTIFY = "dialog_remain_times_notify";
    public const string DIALOG_MONEY_TO_COIN_NO_ENOUGH_TIMES_NOTIFY = "dialog_money_to_coin_no_enough_times_notify";
    public const string DIALOG_ALL_SKILLS_FULL_NOT_RESET_NOTIFY = "dialog_all_skills_full_not_reset_notify";
    public const string DIALOG_ALL_SKILLS_RESET_NOTIFY = "dialog_all_skills_reset_notify";
    public const string DIALOG_GET_PHYSICAL_POWER_REWARD_NOTIFY = "dialog_get_physical_power_reward_notify";
    public const string DIALOG_COIN_FULL_NOTIFY = "dialog_coin_full_notify";
    public const string DIALOG_BUY_MONEY_SUCCESS_NOTIFY = "dialog_buy_money_success_notify";
    public const string DIALOG_SAILOR_ILLUSTRATED_CURRENT_GAIN_NOTIFY = "dialog_sailor_illustrated_current_gain_notify";
    public const string DIALOG_SAILOR_ILLUSTRATED_NEXT_GAIN_NOTIFY = "dialog_sailor_illustrated_next_gain_notify";
    /// <summary>
    /// This key and the four after it lack the _notify ending that their neighbours carry.
    /// </summary>
    public const string DIALOG_SAILOR_ILLUSTRATED_GAIN_MIDDLE = "dialog_sailor_illustrated_gain_middle";
    public const string DIALOG_SAILOR_ILLUSTRATED_HAS_COLLECTED_GAIN = "dialog_sailor_illustrated_has_collected_gain";
    public const string DIALOG_SAILOR_ILLUSTRATED_COLLECT_GAIN = "dialog_sailor_illustrated_collect_gain";
    public const string DIALOG_SAILOR_ILLUSTRATED_ADD_RATE = "dialog_sailor_illustrated_add_rate";
    public const string DIALOG_SAILOR_ILLUSTRATED_CHAPTER_IN = "dialog_sailor_illustrated_chapter_in";
    //酒馆高级刷新
    public const string DIALOG_ADVANCED_REFRESH_BAR_NOTIFY = "dialog_advanced_refresh_bar_notify";
    public const string DIALOG_ADVANCED_REFRESH_BAR_USING_CARD_NOTIFY = "dialog_advanced_refresh_bar_using_card_notify";
    public const string DIALOG_ADVANCED_REFRESH_BAR_SAILOR_FULL_NOTIFY = "dialog_advanced_refresh_bar_sailor_full_notify";
    public const string DIALOG_TASK_PROGRESS_NOTIFY = "dialog_task_progress_notify";
    public const string DIALOG_VIP_GET_ITEM_SMALL_BOOK_NOTIFY = "dialog_vip_get_item_small_book_notify";
    public const string DIALOG_VIP_GET_ITEM_LARGE_BOOK_NOTIFY = "dialog_vip_get_item_large_book_notify";
    public const string DIALOG_VIP_GET_ITEM_SAILOR_TOKEN_NOTIFY = "dialog_vip_get_item_sailor_token_notify";
    public const string DIALOG_PLAYER_NAME_EXIST_RISK_NOTIFY = "dialog_player_name_exist_risk_notify";
    public const string DIALOG_ACCOUNT_LOGOUT_NOTIFY = "dialog_account_logout_notify";

    //战争持续消息提示
    public const string DIALOG_WAR_TIP_A_NOTIFY = "dialog_war_tip_a_notify";
    public const string DIALOG_WAR_TIP_B_NOTIFY = "dialog_war_tip_b_notify";
    public const string DIALOG_WAR_TIP_C_NOTIFY = "dialog_war_tip_c_notify";
    public const string DIALOG_WAR_TIP_D_NOTIFY = "dialog_war_tip_d_notify";
    public const string DIALOG_LIVING_CABIN_EXPAND_REQUIREMENT_NOTIFY = "dialog_living_cabin_expand_requirement_notify";
    public const string DIALOG_UPGRADE_SAILOR_ADD_EXP_NOTIFY = "dialog_upgrade_sailor_add_exp_notify";
    public const string DIALOG_CAN_GET_PHYSICAL_POWER_TASK_NOTIFY = "dialog_can_get_physical_power_task_notify";
    public const string DIALOG_FRIEND_AGREE_NOTIFY = "dialog_friend_agree_notify";
    public const string DIALOG_FRIEND_REJECT_NOTIFY = "dialog_friend_reject_notify";
    public const string DIALOG_FRIEND_DELETE_CONFIRM_NOTIFY = "dialog_friend_delete_confirm_notify";
    public const string DIALOG_FRIEND_DELETE_NOTIFY = "dialog_friend_delete_notify";
    public const string DIALOG_FRIEND_SEND_MSG_NOTIFY = "dialog_friend_send_msg_notify";
    public const string DIALOG_FRIEND_SEND_MSG_SENSITIVE_NOTIFY = "dialog_friend_send_msg_sensitive_notify";
    public const string DIALOG_FRIEND_DELETE_MSG_CONFIRM_NOTIFY = "dialog_friend_delete_msg_confirm_notify";
    public const string DIALOG_FRIEND_ADD_INPUT_NOTIFY = "dialog_friend_add_input_notify";
    public const string DIALOG_FRIEND_ADD_NOTIFY = "dialog_friend_add_notify";
    public const string DIALOG_FRIEND_CANT_FIND_NOTIFY = "dialog_friend_cant_find_notify";
    public const string DIALOG_FRIEND_FULL_NOTIFY = "dialog_friend_full_notify";
    public const string DIALOG_WAR_FAILED_NOTIFY = "dialog_war_failed_notify";
    public const string DIALOG_FRIEND_SEND_MSG_INPUT_NOTIFY = "dialog_friend_send_msg_input_notify";
    public const string DIALOG_FRIEND_SEND_MSG_INPUT_TIP_NOTIFY = "dialog_friend_send_msg_input_tip_notify";
    public const string DIALOG_FRIEND_SEND_MSG_FULL_WORD_NOTIFY = "dialog_friend_send_msg_full_word_notify";
    public const string DIALOG_GIFT_COIN_FULL_CONFIRM_NOTIFY = "dialog_gift_coin_full_confirm_notify";
    public const string DIALOG_FRIEND_ADD_HAS_BEEN_FRIEND_NOTIFY = "dialog_friend_add_has_been_friend_notify";
    public const string DIALOG_FRIEND_SEND_PP_NOTIFY = "dialog_friend_send_pp_notify";
    public const string DIALOG_FRIEND_SEND_PP_COUNT_LIMIT_NOTIFY = "dialog_friend_send_pp_count_limit_notify";
    public const string DIALOG_FRIEND_RECEIVE_PP_COUNT_LIMIT_NOTIFY = "dialog_friend_receive_pp_count_limit_notify";
    public const string DIALOG_GET_ADVANCED_SAILOR_NOTIFY = "dialog_get_advanced_sailor_notify";
    public const string DIALOG_GET_NORMAL_SAILOR_NOTIFY = "dialog_get_normal_sailor_notify";
    public const string DIALOG_FRIEND_ADD_CANT_ADD_SELF_NOTIFY = "dialog_friend_add_cant_add_self_notify";
    public const string DIALOG_MSG_BUY_MONEY_NOTIFY = "dialog_msg_buy_money_notify";
    /// <summary>
    /// The sailor token switch keys share dialog_sailor_token_switch_ and end in _notify; they
    /// differ from DIALOG_SAILOR_TOKEN_SWITCH_TITLE only in the tail.
    /// </summary>
    public const string DIALOG_SAILOR_TOKEN_SWITCH_COUNT_NOTIFY = "dialog_sailor_token_switch_count_notify";
    public const string DIALOG_SAILOR_TOKEN_SWITCH_NUM_NOTIFY = "dialog_sailor_token_switch_num_notify";
    public const string DIALOG_SAILOR_TOKEN_SWITCH_CONSUME_DIAMOND_NOTIFY = "dialog_sailor_token_switch_consume_diamond_notify";
    public const string DIALOG_SAILOR_TOKEN_SWITCH_CONSUME_COIN_NOTIFY = "dialog_sailor_token_switch_consume_coin_notify";
    public const string DIALOG_SAILOR_TOKEN_SWITCH_SELECT_NOTIFY = "dialog_sailor_token_switch_select_notify";
    public const string DIALOG_SAILOR_TOKEN_SWITCH_SUCCESS_NOTIFY = "dialog_sailor_token_switch_success_notify";
    public const string DIALOG_SAILOR_TOKEN_SWITCH_NO_ENOUGH_TOKEN_NOTIFY = "dialog_sailor_token_switch_no_enough_token_notify";
    public const string DIALOG_WAR_WIN_NOTIFY = "dialog_war_win_notify";
    public const string DIALOG_SAILOR_TOKEN_SWITCH_SELECT_TOKEN_NOTIFY = "dialog_sailor_token_switch_select_token_notify";
    public const string DIALOG_SAILOR_TRAIN_CONSUME_TIP_NOTIFY = "dialog_sailor_train_consume_tip_notify";
    public const string DIALOG_SAILOR_TRAIN_NO_ENOUGH_TOKEN_NOTIFY = "dialog_sailor_train_no_enough_token_notify";
    public const string DIALOG_SAILOR_TRAIN_NO_ENOUGH_COUNT_NOTIFY = "dialog_sailor_train_no_enough_count_notify";
    public const string DIALOG_SAILOR_TRAIN_STAR_LIMIT_NOTIFY = "dialog_sailor_train_star_limit_notify";
    public const string DIALOG_SAILOR_TRAIN_SAVE_NOTIFY = "dialog_sailor_train_save_notify";
    public const string DIALOG_BUY_ARENA_COUNT_NOTIFY = "dialog_buy_arena_count_notify";
    public const string DIALOG_BUY_ARENA_COUNT_LIMIT_NOTIFY = "dialog_buy_arena_count_limit_notify";
    public const string DIALOG_WEAKTIP_CONSUME_SAILOR_TOKEN_NOTIFY = "dialog_weaktip_consume_sailor_token_notify";
    public const string DIALOG_CABIN_REBUILD_SUCCESS_NOTIFY = "dialog_cabin_rebuild_success_notify";
    public const string DIALOG_KNAPSACK_NO_GROUP_ITEM_NOTIFY = "dialog_knapsack_no_group_item_notify";
    public const string DIALOG_BAR_ADVANCED_RESULT_NOTIFY = "dialog_bar_advanced_result_notify";
    public const string DIALOG_ARMAMENT_LEVEL_MAX_LEVEL_NOTIFY = "dialog_armament_level_max_level_notify";
    public const string DIALOG_ARMAMENT_LEVEL_KNAPSACK_NOTIFY = "dialog_armament_level_knapsack_notify";
    public const string DIALOG_ARMAMENT_STEP_MAX_STEP_NOTIFY = "dialog_armament_step_max_step_notify";
    public const string DIALOG_ARMAMENT_STEP_KNAPSACK_NOTIFY = "dialog_armament_step_knapsack_notify";
    public const string DIALOG_ARMAMENT_STEP_CONSUME_KNAPSACK_NOTIFY = "dialog_armament_step_consume_knapsack_notify";
    public const string DIALOG_UNLOCK_LEVEL_NOTIFY = "dialog_unlock_level_notify";
    public const string DIALOG_CRYSTAL_SAME_TYPE_LIMIT_NOTIFY = "dialog_crystal_same_type_limit_notify";
    public const string DIALOG_CRYSTAL_SYNTHETIC_CONSUME_NOTIFY = "dialog_crystal_synthetic_consume_notify";
    public const string DIALOG_CRYSTAL_SYNTHETIC_MAX_LIMIT_NOTIFY = "dialog_crystal_synthetic_max_limit_notify";
    public const string DIALOG_TREASURE_REMAIN_NOTIFY = "dialog_treasure_remain_notify";
    public const string DIALOG_SIGN_IN_TASK_TOTAL_NOTIFY = "dialog_sign_in_task_total_notify";
    public const string DIALOG_ARMAMENT_REINFORCE_FAIL_NOTIFY = "dialog_armament_reinforce_fail_notify";
    public const string DIALOG_STORE_BUY_THING_NOTIFY = "dialog_store_buy_thing_notify";
    public const string DIALOG_STORE_REFRESH_BUY_FAIL_NOTIFY = "dialog_store_refresh_buy_fail_notify";
    public const string DIALOG_STORE_REFRESH_TIME_NOTIFY = "dialog_store_refresh_time_notify";
    public const string DIALOG_DAILY_TASK_TIMES_REMAIN_NOTIFY = "dialog_daily_task_times_remain_notify";
    public const string DIALOG_DAILY_TASK_ACCEPT_TASK_NOTIFY = "dialog_daily_task_accept_task_notify";
    public const string DIALOG_DAILY_TASK_GIVE_UP_TASK_NOTIFY = "dialog_daily_task_give_up_task_notify";
    public const string DIALOG_CONFIG_DATA_ERROR_NOTIFY = "dialog_config_data_error_notify";
    public const string DIALOG_INPUT_EMAIL_NOTIFY = "dialog_input_email_notify";
    public const string DIALOG_INPUT_EMAIL_TIP_NOTIFY = "dialog_input_email_tip_notify";
    public const string DIALOG_INPUT_PASSWORD_NOTIFY = "dialog_input_password_notify";
    public const string DIALOG_INPUT_PASSWORD_TIP_NOTIFY = "dialog_input_password_tip_notify";
    public const string DIALOG_INPUT_REPASSWORD_NOTIFY = "dialog_input_repassword_notify";
    public const string DIALOG_INPUT_REPASSWORD_TIP_NOTIFY = "dialog_input_repassword_tip_notify";
    public const string DIALOG_INPUT_EMAIL_NEED_NOTIFY = "dialog_input_email_need_notify";
    public const string DIALOG_INPUT_PASSWORD_NEED_NOTIFY = "dialog_input_password_need_notify";
    public const string DIALOG_INPUT_REPASSWORD_FAIL_NOTIFY = "dialog_input_repassword_fail_notify";
    /// <summary>
    /// The seven sign-up failure keys are numbered 1 through 7 with no gap, unlike the assistant
    /// items. dialog_sign_up_fail_ plus n plus _notify gives a key for any n from 1 to 7; for
    /// example, 5 gives dialog_sign_up_fail_5_notify, while 0 or 8 gives a string that none of
    /// these constants holds.
    /// </summary>
    public const string DIALOG_SIGN_UP_FAIL_1_NOTIFY = "dialog_sign_up_fail_1_notify";
    public const string DIALOG_SIGN_UP_FAIL_2_NOTIFY = "dialog_sign_up_fail_2_notify";
    public const string DIALOG_SIGN_UP_FAIL_3_NOTIFY = "dialog_sign_up_fail_3_notify";
    public const string DIALOG_SIGN_UP_FAIL_4_NOTIFY = "dialog_sign_up_fail_4_notify";
    public const string DIALOG_SIGN_UP_FAIL_5_NOTIFY = "dialog_sign_up_fail_5_notify";
    public const string DIALOG_SIGN_UP_FAIL_6_NOTIFY = "dialog_sign_up_fail_6_notify";
    public const string DIALOG_SIGN_UP_FAIL_7_NOTIFY = "dialog_sign_up_fail_7_notify";
    public const string DIALOG_ACCOUNT_BINDING_SUCCESS_NOTIFY = "dialog_account_binding_success_notify";
    public const string DIALOG_SHOP_BUY_LIMIT_NOTIFY = "dialog_shop_buy_limit_notify";
    public const string DIALOG_VIP_CONTAIN_NOTIFY = "dialog_vip_contain_notify";
    /// <summary>
    /// Both the identifier and the value spell cannt, and the literal has to stay as written to
    /// keep the same key.
    /// </summary>
    public const string DIALOG_ARMAMENT_LEVEL_CANNT_OVER_PLAYER_NOTIFY = "dialog_armament_level_cannt_over_player_notify";

    //光柱文字
    public const string LIGHT_TIP_WORKER_DETAIL = "light_tip_worker_detail";
    public const string LIGHT_TIP_REPUTE_DETAIL = "light_tip_repute_detail";
    public const string LIGHT_TIP_MONEY_DETAIL = "light_tip_money_detail";
    public const string LIGHT_TIP_COIN_DETAIL = "light_tip_coin_detail";
    public const string LIGHT_TIP_REWARD_SMALL_BOOK_DETAIL = "light_tip_reward_small_book_detail";
    public const string LIGHT_TIP_REWARD_LARGE_BOOK_DETAIL = "light_tip_reward_large_book_detail";
    public const string LIGHT_TIP_REWARD_SAILORS_DETAIL = "light_tip_reward_sailors_detail";
    public const string LIGHT_TIP_REWARD_TOKEN_DETAIL = "light_tip_reward_token_detail";
    public const string LIGHT_TIP_REWARD_BOSS_DETAIL = "light_tip_reward_boss_detail";
    public const string LIGHT_TIP_VIP_REPUTE_DETAIL = "light_tip_vip_repute_detail";
    public const string LIGHT_TIP_VIP_COIN_DETAIL = "light_tip_vip_coin_detail";
    public const string LIGHT_TIP_VIP_SMALL_BOOK_DETAIL = "light_tip_vip_small_book_detail";
    public const string LIGHT_TIP_VIP_LARGE_BOOK_DETAIL = "light_tip_vip_large_book_detail";
    public const string LIGHT_TIP_VIP_TOKEN_DETAIL = "light_tip_vip_token_detail";
    public const string LIGHT_TIP_PLAYER_DETAIL = "light_tip_player_detail";
    public const string LIGHT_TIP_DEFEND_DETAIL = "light_tip_defend_detail";
    public const string LIGHT_TIP_NOT_DEFEND_DETAIL = "light_tip_not_defend_detail";
    public const string LIGHT_TIP_ILLUSTRATED_GAIN_DETAIL = "light_tip_illustrated_gain_detail";
    public const string LIGHT_TIP_ILLUSTRATED_ICON_SELECT_INFO = "light_tip_illustrated_icon_select_info";

    public const string DIALOG_NO_DATA_INFO = "dialog_no_data_info";

    /// <summary>
    /// The panel title keys share basic_panel_ and _title, so a panel word between them gives the
    /// key; for example, map gives basic_panel_map_title. These are separate from the
    /// dialog_..._title keys, as DIALOG_HELP_TITLE is from BASIC_PANEL_HELP_TITLE.
    /// </summary>
    public const string BASIC_PANEL_BATTLE_TITLE = "basic_panel_battle_title";
    public const string BASIC_PANEL_ENG_TITLE = "basic_panel_eng_title";
    public const string BASIC_PANEL_FRIEND_TITLE = "basic_panel_friend_title";
    public const string BASIC_PANEL_GIFT_TITLE = "basic_panel_gift_title";
    public const string BASIC_PANEL_HELP_TITLE = "basic_panel_help_title";
    public const string BASIC_PANEL_MAP_TITLE = "basic_panel_map_title";
    public const string BASIC_PANEL_MONEY_TITLE = "basic_panel_money_title";
    public const string BASIC_PANEL_OPTION_TITLE = "basic_panel_option_title";
    public const string BASIC_PANEL_ROB_TITLE = "basic_panel_rob_title";
    public const string BASIC_PANEL_SHOP_TITLE = "basic_panel_shop_title";
    public const string BASIC_PANEL_SKILLS_TITLE = "basic_panel_skills_title";
    /// <summary>
    /// The compiler accepts two constants with equal strings, as ARENA_NO_REWARD_BTN and
    /// DIALOG_SKILL_BTN show, so a newly added key is only distinct if its literal differs from
    /// every existing one.
    /// </summary>
    public const string BASIC_PANEL_TASK_TITLE = "basic_panel_task_title";
}
