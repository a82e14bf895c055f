/*
 * Holds game-wide constants and static helpers for cabin grid indexing, resource and lookup-key
 * strings, speed-up and staff prices, and the combat formulas for damage reduction, crit, hit and
 * cooldown. No instance state is used. Each helper depends only on its arguments, the constants
 * here, and two rates read from GlobalConfigManager. GetCabinIndex and GetCabinType both rely on
 * CABIN_COLUMN_COUNT, so they stay consistent only while that stride is shared. Combat stats are
 * named by strings that GetBattlePropsIndex maps to positions in BattleProps.
 */
using System;
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class GlobalConfig {
	[NonSerialized]
	public const bool isCrypt = false;
	[NonSerialized]
	public static int DEFAULT_SUIT_ID = 1;
	[NonSerialized]
	public const string TASK_ICON_PREFIX = "task_icon_";
	[NonSerialized]
	public const string PLAYER_ICON_PREFIX = "player_icon_";
	[NonSerialized]
	public const string SAILOR_ICON_ATLAS = "Atlas/SailorIconAtlas";
	[NonSerialized]
	public const string SAILOR_PREFAB_PATH = "Character/prefabs/";
	[NonSerialized]
	public const string SAILOR_PREFAB_PREFIX = "SailorPrefab";
	[NonSerialized]
	public const string SKILL_ICON = "skill_{0}";
	[NonSerialized]
	public const string SKILL_COVER = "skill_cover_{0}";
	
	[NonSerialized]
	public const string SAILOR_STAR_PREFAB = "GUI/Sailor/SailorStar{0}";
	[NonSerialized]
	public const string FISH_MSG_PATH_PREFIX = "FishMsg";
	/// <summary>
	/// Five entries, so any index outside 0 to 4 throws.
	/// </summary>
	[NonSerialized]
	public static readonly int[] SAILOR_STAR_TO_SKILL_LEVEL = new int[]{1,1,1,2,3};
	[NonSerialized]
	public const int PLAYER_ICON_MAX_INDEX = 8;
	[NonSerialized]
	public const int SAILOR_ICON_MAX_INDEX = 24;
	
	//! UI
	[NonSerialized]
	public static readonly int TOP_UI_DEPTH = -1000;
	
	[NonSerialized]
	public static readonly float COLLECT_SHOW_TIME = 600;
	
	//! StoryDialogWindow
	[NonSerialized]
	public const int DIALOG_NOTIFY_EXPEL_SAILOR_STAR = 4;
	[NonSerialized]
	public const int PRISON_FREE_ALL_SAILOR_STAR = 3;
	
	//! skill
	[NonSerialized]
	public const int SKILL_SLOT_UNLOCK_VIP_LEVEL = 3;
	
	//! sailor
	[NonSerialized]
	public const string RUNTIME_ATLAS_PATH = "Atlas/RuntimeAtlas";
	[NonSerialized]
	public const string RUNTIME_ATLAS_SPRITE_NAME = "image";
	[NonSerialized]
	public const int LIVING_SAILOR_COUNT = 6;//! 预算值, 不算可能第一列有船舱被占了
	[NonSerialized]
	public const int BAR_SAILOR_COUNT = 4;
	[NonSerialized]
	public static readonly int LIMIT_REWARD_TIME = 3600; //每次奖励时间1小时
	[NonSerialized]
	public const int SKILL_MAX_LEVEL = 10;
	[NonSerialized]
	public const int SKILL_SLOT_COUNT= 6;
	

	[NonSerialized]
	public static readonly int LIMIT_ACCUM_TIME = 12 * LIMIT_REWARD_TIME; //累计12小时
	
	//! battleprop
	[NonSerialized]
	public const float BATTLE_PROP_TIME_RATIO = 0.5F;
	[NonSerialized]
	public const float ALL_DREAM_WORK_ID = 99;
	
	//! cabin
	[NonSerialized]
	public const float SPEED_UP_MIN_TIME = 10;
	[NonSerialized]
	public static readonly int[] CABIN_PER_TYPE = new int[]{1,3,2};//normal:1/cosmoro:3/crystall:2
	[NonSerialized]
	public const int BUSINESS_UNIT = 600;
	[NonSerialized]
	public const int ARENA_COUNT = 20;
	[NonSerialized]
	public const int ARENA_TIME = 120;
	[NonSerialized]
	public const int UPGRADE_PER_LEVELS = 1;
	[NonSerialized]
	public const float ATTACK_RANGE = 0.05F;
	[NonSerialized]
	public static readonly int CABIN_ROW_COUNT = System.Enum.GetNames(typeof(CabinType)).Length;
	[NonSerialized]
	public const int NAME_MAX_LENGTH = 12;
	[NonSerialized]
	public const int NAME_MIN_LENGTH = 2;
	[NonSerialized]
	public const int NULL_CABIN_ID = 0;
	[NonSerialized]
	public const int LIMIT_ROB_QUERYED_COUNT = 20;
	[NonSerialized]
	public const int LIMIT_ARENA_ENEMY_COUNT = 4;
	[NonSerialized]
	public const int LIMIT_ARENA_INFO_COUNT_PER_TIME = 20;
	[NonSerialized]
	public const string NPC_PREFIX = "npc";
	[NonSerialized]
	public const int ROB_WAIT_TIME = 120;
	[NonSerialized]
	public const int LIMIT_TURN_COUNT = 80;
	[NonSerialized]
	public const int CABIN_FINISH_FAIL_MORE_TIME = 2;
	[NonSerialized]
	public const string ROOT_KEY = "root";
	[NonSerialized]
	public const int MAX_SKILLS_COUNT = 6;
	[NonSerialized]
	public const int NULL_STORY_ID = 0;
	[NonSerialized]
	public const string PARAM_OBJECT_NAME = "_ParamsObject";
	
	/// <summary>
	/// Slot 0 is an empty name, and GetBattlePropsIndex also returns 0 for unknown names, so index
	/// 0 means no real prop.
	/// </summary>
	[NonSerialized]
	public static readonly string[] BattleProps = new string[]{"","attack","armor","hp","motion","crit","tenacity","dodge","hit"};
	[NonSerialized]
	public const int PRECISION_FACTOR = 1000;
	[NonSerialized]
	public const string ATTACK_NAME = "attack";
	[NonSerialized]
	public const string ARMOR_NAME = "armor";
	[NonSerialized]
	public const string MOTION_NAME = "motion";
	[NonSerialized]
	public const string HP_NAME = "hp";
	[NonSerialized]
	public const string CRIT_NAME = "crit";
	[NonSerialized]
	public const string TENACITY_NAME = "tenacity";
	[NonSerialized]
	public const string DODGE_NAME = "dodge";
	[NonSerialized]
	public const string HIT_NAME = "hit";
	[NonSerialized]
	public const string HPMAX_NAME = "hpMax";
	[NonSerialized]
	public const string SKILLS_NAME = "skills";
	[NonSerialized]
	public const string SKILL_LEVEL_NAME = "level";
	[NonSerialized]
	public const string SKILL_ID_NAME = "id";
	[NonSerialized]
	public const int BASE_CRIT_RATIO = 0;
	[NonSerialized]
	public const float SEVERE_WOUND_RATE = 0.2F;
	[NonSerialized]
	public const int NORMAL_SKILL_ID = 0;
	[NonSerialized]
	public const string SAILOR_NAME_SPLIT_KEY = "#";
	/// <summary>
	/// The top-level "root" key matches ROOT_KEY, and "type" 0 matches NORMAL_SKILL_ID.
	/// </summary>
	[NonSerialized]
	public const string NORMAL_SKILL_DATA = "{\"root\" : {\"name\": \"normal\", \"type\": 0,\"isAttack\": 1,\"pro\": 0.7,\"baseAttackRatio\": 1}}";
	
	[NonSerialized]
	public const string FISH_KEY = "FISH_KEY_PLACEHOLDER";
	
	[NonSerialized]
	public const int CABIN_LIVING_INDEX = 0;
	[NonSerialized]
	public const int CABIN_LIVING_NAME_ID = 1001;
	
	[NonSerialized]
	public const int MAX_ELITE_MEMBER_COUNT = 3;
	[NonSerialized]
	public const int EXPAND_COUNT = 1;
	[NonSerialized]
	public const int LIVING_CAPACITY = 5;
	/// <summary>
	/// Stride of the packed cabin index: a column of 100 or more spills into the next row's range
	/// and decodes as the wrong type.
	/// </summary>
	[NonSerialized]
	public const int CABIN_COLUMN_COUNT = 100;
	[NonSerialized]
	public const int NULL_CABIN_NAME_ID = 0;
	[NonSerialized]
	public const int CABIN_CRYSTAL_MAX_COUNT = 4;
	
	//! Methods
	public static int GetCabinIndex(int row,int column){
		// Row 2, column 5 gives 205.
		return row * CABIN_COLUMN_COUNT + column;
	}
	
	public static CabinType GetCabinType(int cabinIndex){
		// Integer division drops the column, so 205 / 100 = 2 is cast to CabinType. The cast does
		// not check that 2 is a defined member.
		return (CabinType) (cabinIndex / CABIN_COLUMN_COUNT);
	}

	public static string GetSkillImageName(int index){
		return string.Format(SKILL_ICON,index);
	}
	
	public static string GetSkillCover(int castTime){
		return string.Format(SKILL_COVER,castTime);
	}
	
	public static string GetPhotoNameById(int id){
		// Non-positive ids fall back to icon 1, so a missing id still yields a sprite name.
		if (id <= 0) {
			id = 1;
		}
		return PLAYER_ICON_PREFIX + id;
	}
	
	public static string GetSailorIconNameById(int id){
		if (id <= PLAYER_ICON_MAX_INDEX) {
			id += CABIN_COLUMN_COUNT;	
		}
		return PLAYER_ICON_PREFIX + id;
	}
	
	public static int GetSpeedupMoneyCost(float time){
		var cost = (time / GlobalConfigManager.SecondsPerDiamond);
		// Rounds up, so any fraction of a diamond costs a whole one; 125 s at 60 s per diamond is
		// 2.08, which charges 3.
		return Mathf.CeilToInt(cost);
	}
	
	public static int GetRobSpeedupMoneyCost(float time){
		var cost = (time / GlobalConfigManager.SecondsPerDiamondOfPillage);
		// Same rounding as GetSpeedupMoneyCost, but it uses the pillage rate.
		return Mathf.CeilToInt(cost);
	}
	
	public static int GetMilitaryStaffPrice(int level){
		// Level 0 gives (3.3 / 3.3)^2.7 * 150 = 150. Level 1 gives (4.3 / 3.3)^2.7 * 150 ≈ 306.5,
		// which is ceiled to 307 and then cut to 300 by the next two lines.
		var value = Mathf.Pow((2.3F + level + 1) / 3.3F,2.7F) * 150;
		var cost = Mathf.CeilToInt(value);
		// Integer divide then multiply truncates down to a multiple of SKILL_MAX_LEVEL.
		cost = cost / SKILL_MAX_LEVEL;
		cost *= SKILL_MAX_LEVEL;
		return cost; //! 为了1级为10倍
	}
	
	public static float CalDefendHurtRate(float defendArmor,float attackValue){
		// Armor 100 against attack 200 gives 80 / 200 = 0.4, so 0.6 of the damage is taken. The
		// 0.85 cap means at least 15% always gets through, even when armor outweighs attack.
		var result = ((defendArmor * 0.8F) / attackValue);
		result = 1 - Mathf.Min(result,0.85F);
		return result;
	}
	
	public static float CalCriPro(float defendTenacity,float criValue){
		// Not clamped, so the result can exceed 1 when crit is high relative to tenacity.
		return criValue  * 0.054F /defendTenacity;
	}
	
	public static float CalCriRatio(float defendTenacity,float criValue){
		return criValue  * 0.93F /defendTenacity;
	}
	
	public static float CalHitPro(float defendDodgeValue,float hitValue){
		// Not clamped: dodge 100 against hit 5 gives 1 - 7.7 / 5 = -0.54.
		return 1 - defendDodgeValue  * 0.077F /hitValue;
	}
	
	public static float CalCD(float motion){
		// Motion 0 gives a cooldown of 10; motion 30 gives 10 / 1.99 ≈ 5.03. Higher motion only
		// shortens it toward zero.
		var cd = 1 / (1 + motion * 0.033F) * SKILL_MAX_LEVEL;
		return cd;
	}
	
	public static int CalCabinProp(int basicProp,float sailorProp) {
		float s = sailorProp;
		s += PRECISION_FACTOR;
		// sailorProp is a bonus in thousandths: basic 200 with sailorProp 150 gives 200 * 1150 /
		// 1000 = 230. The int cast truncates any fraction.
		s = basicProp * s / PRECISION_FACTOR;
		return (int)s;
	}
	
	public static int CalRobCoin(int robCoin){
		// Integer division truncates, so 25000 gives 2 and anything below 10000 gives 0.
		return robCoin / 10000;
	}
	
	public static int GetBattlePropsIndex(string name){
		for (var i = 0;i < BattleProps.Length;i++) {
			// Linear scan returning the first match. A null name matches nothing and falls through
			// to 0.
			if (BattleProps[i].Equals(name)) {
				return i;
			}
		}
		return 0;
	}
	
	public static string GetFishLogPath(string userId,int sceneId){
		// User "u1" in scene 3 gives "FishMsg_u1_3".
		return FISH_MSG_PATH_PREFIX + "_" + userId + "_" + sceneId;
	}
	
  public static string GetCabinLocalId(string id) {
    // Wraps the id as prefix_id_suffix, so id 7 gives "cabin_7_name". The key builders below
    // follow the same pattern with their own prefixes and suffixes.
    return "cabin_" + id + "_name";
  }

  public static string GetCabinLocalType(string id) {
    return "cabin_" + id + "_type";
  }

  public static string GetCabinLocalDesc(string id) {
    return "cabin_" + id + "_desc";
  }
  
  public static string GetSailorLocalVerb(string id) {
    return "sailor_" + id + "_verb";
  }
  
  public static string GetBasicLocal(string id) {
    // This key has no suffix, so "basic_" plus the id is the whole key.
    return "basic_" + id;
  }
  
  public static string GetSailorLocalName(string id) {
    return "sailor_" + id + "_name";
  }
  
  public static string GetEquLocalType(string type){
    return "equ_" + type + "_name";
  }
  
  public static string GetArenaInfoLocalId(string id) {
    return "arena_" + id + "_info";
  }
  
  public static string GetBattlePropLocalName(string id) {
    // The ids passed here are expected to be names like those in BattleProps, so "hp" gives
    // "user_attr_hp".
    return "user_attr_" + id;
  }
  
  public static string GetBattlePropLocalShortName(string id) {
    return "user_attr_shortcut_" + id;
  }
  
  public static string GetDialogLocalName(string id) {
    return "dialog_" + id;
  }
  
  public static string GetSailorStarPrefab(int star){
    // The star number fills the {0} slot, so 3 gives "GUI/Sailor/SailorStar3".
    return string.Format(SAILOR_STAR_PREFAB,star);
  }
  
  public static string GetRobStarPrefab(int star){
    return string.Format(SAILOR_STAR_PREFAB,star);
  }
  
  public static string GetSuitName(int id){
    // These suit keys take an int id, unlike the string-id builders above, so id 2 gives
    // "suit_2_name".
    return "suit_" + id +"_name";
  }
  
  public static string GetSuitDesc(int id){
    return "suit_" + id +"_desc";
  }
  
  public static string GetSuitAddRateIntro(int id){
    return "suit_" + id +"_rate";
  }
  public static string GetChapterName(int id){
    return "chapter_" + id + "_name";
  }
  
  public static string GetStoryName(int id){
    return "story_" + id + "_name";
  }
  
  public static string GetSceneName(int id){
    // Scene keys carry a "fish_scene_" prefix, while GetSceneImage below uses plain "scene_".
    return "fish_scene_" + id + "_name";
  }
  
  public static string GetSceneIntro(int id){
    return "fish_scene_" + id + "_intro";
  }

  public static string GetSceneImage(int id){
    // Image keys have no suffix: id 4 gives "scene_4".
    return "scene_" + id;
  }
  
  public static string GetEliteStoryName(int id){
    // "elite_story_" keeps elite stories apart from GetStoryName's "story_" keys with the same id.
    return "elite_story_" + id +"_name";
  }
}
