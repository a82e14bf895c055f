/*
 * Lazily created singleton holding skill configuration. Init loads the "root" array of the skill
 * config into skills keyed by id, then loads the level config into a map from skill id to level to
 * SkillLevelInfo. GetSkillInfo joins a skill row with one of its level rows into a new SkillInfo
 * on each call, so Init must run first. Clear empties both maps.
 */
using System.Collections.Generic;




	public class SkillManager : RootManager
	{
		
		static  private  SkillManager instance_;
		
		private Dictionary<int, SkillTable> skillConfig_;
		/// <summary>
		/// Outer key is the skill id, inner key is the level.
		/// </summary>
		private Dictionary<int, Dictionary<int, SkillLevelInfo>> skillLevelConfig_;
		
		 public SkillManager ()
		{
			skillConfig_ = new Dictionary<int, SkillTable> ();
			skillLevelConfig_ = new Dictionary<int, Dictionary<int, SkillLevelInfo>> ();
		}
		
		static public SkillManager GetInstance ()
		{
			if (null == instance_)
				instance_ = new SkillManager ();
			
			return instance_;
		}

		public virtual void Clear ()
		{
			skillConfig_.Clear ();
			skillLevelConfig_.Clear ();
		}
		
		
		#region
		
		private const string SKILL_CONFIG = "GameConfigSkill";
		private const string SKILL_LEVEL_CONFIG = "GameConfigSkillLevel";
		private const string SKILL_EFFECT_CONFIG = "GameConfigSkillEffect";
		private const string FAST_SKILL_EFFECT_CONFIG = "GameConfigSkillEffect_fast";
		
		
		private const string CONFIG_ROOT = "root";
		
		
		#endregion
		public override void Init ()
		{
			JsonValue configRoot = HTUtility.LoadJsonConfig (SKILL_CONFIG).Get (CONFIG_ROOT);
			for(int i=0,c=configRoot.GetLength(); i<c; i++)
			{
				SkillTable skillTable = new SkillTable();
				skillTable.Init(configRoot.Get(i));
				
				
				// Indexer assignment, so a later row with the same id replaces an earlier one.
				skillConfig_[skillTable.GetID()] = skillTable;
			}

			configRoot = HTUtility.LoadJsonConfig(SKILL_LEVEL_CONFIG).Get(CONFIG_ROOT);
			for(int i=0,c=configRoot.GetLength(); i<c; i++)
			{
				SkillLevelInfo levelInfo = new SkillLevelInfo();
				levelInfo.Init(configRoot.Get(i));
				
				AddSkillLevelInfo(levelInfo);
			}
		}


		public virtual Dictionary<int, SkillTable >.KeyCollection GetSkillIds ()
		{
			return skillConfig_.Keys;
		}

		public virtual SkillInfo GetSkillInfo (int skillId,int level)
		{

			SkillTable skillTable = null;
			// Unknown skill ids return null instead of throwing.
			if(!skillConfig_.TryGetValue(skillId,out skillTable))
				return null;
			SkillLevelInfo levelInfo = GetSkillLevelInfo(skillId,level);
			SkillInfo skillInfo = new SkillInfo();
			skillInfo.Init(skillTable,levelInfo);
			
			return skillInfo;
			
		}

		/// <summary>
		/// Maps ids to cast times: 0 gives Buff, negatives give None, and a positive id with no
		/// table row falls back to Attack.
		/// </summary>
		public virtual BattleSkillCastTime GetSkillCastTime (int skillId)
		{
			if(skillId == 0)
				return BattleSkillCastTime.Buff;
			
			if(skillId < 0)
				return BattleSkillCastTime.None;

			BattleSkillCastTime castTime = BattleSkillCastTime.Attack;
			SkillTable skillTable = null;
			if(skillConfig_.TryGetValue(skillId, out skillTable))
				castTime = skillTable.GetCastTime();
			
			return castTime;
		}
		
		public virtual int GetSkillCount()
		{
			return skillConfig_.Count;
		}
		
		/// <summary>
		/// Both the skill id and the level must be present; otherwise the dictionary indexer throws
		/// KeyNotFoundException, and it propagates out of GetSkillInfo.
		/// </summary>
		private SkillLevelInfo GetSkillLevelInfo(int skillId,int level)
		{
			
			return skillLevelConfig_[skillId][level];
		}

		private void AddSkillLevelInfo (SkillLevelInfo levelInfo)
		{
			

			Dictionary<int, SkillLevelInfo> levelInfos = null;
			if(!skillLevelConfig_.TryGetValue(levelInfo.GetID(),out levelInfos))
			{
				levelInfos = new Dictionary<int, SkillLevelInfo>();
				skillLevelConfig_[levelInfo.GetID()] = levelInfos;
			}
			
			// Add throws ArgumentException if this skill id already has this level, so a duplicate
			// level row stops Init.
			levelInfos.Add(levelInfo.GetLevel(),levelInfo);
		}
	}
