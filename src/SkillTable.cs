	/// <summary>
	/// One row of the skill config. Init reads id, name and desc with no fallback. It then reads
	/// skillType, castTarget, castTime, isAttack and buffType through JsonUtility.GetInt, with
	/// defaults of normal, enemy, Attack, 0 and Negative, and casts the stored integers to the
	/// enums. SkillInfo.Init copies these values and parses desc as JSON.
	/// </summary>
	public class SkillTable
	{
		private int id_;
		private string name_;
		private string desc_;
		private SkillLevelInfo levelInfo_;
		
		private BattleSkillType skillType_;
		private BattleCastTarget castTarget_;
		private BattleSkillCastTime castTime_;
		private bool isAttack_;
		private BattleBuffType buffType_;

		public virtual void Init (JsonValue jsonData)
		{
			id_ = jsonData.Get ("id").GetInt ();
			name_ = jsonData.Get ("name").GetString ();
			desc_ = jsonData.Get ("desc").GetString ();

			skillType_ = (BattleSkillType)JsonUtility.GetInt(jsonData,"skillType", (int)BattleSkillType.normal);
			castTarget_ = (BattleCastTarget)JsonUtility.GetInt(jsonData, "castTarget", (int)BattleCastTarget.enemy);
			castTime_ = (BattleSkillCastTime)JsonUtility.GetInt(jsonData, "castTime", (int)BattleSkillCastTime.Attack);
			// An isAttack of 1 or 2 gives true. An isAttack of 0, a negative value or a missing
			// key gives false.
			isAttack_ = JsonUtility.GetInt(jsonData, "isAttack", 0) > 0;
			buffType_ = (BattleBuffType)JsonUtility.GetInt(jsonData, "buffType", (int)BattleBuffType.Negative);
		}
		
		
		public virtual int GetID ()
		{
			return id_;
		}

		public virtual string GetName ()
		{
			return name_;
		}

		public virtual string GetDesc ()
		{
			return desc_;
		}
		
		public virtual BattleSkillType GetSkillType()
		{
			return skillType_;
		}
		
		public virtual BattleCastTarget GetCastTarget()
		{
			return castTarget_;
		}
		
		public virtual BattleSkillCastTime GetCastTime()
		{
			return castTime_;
		}
		
		public virtual bool IsAttack()
		{
			return isAttack_;
		}
		
		public virtual BattleBuffType GetBuffType()
		{
			return buffType_;
		}

		public virtual SkillLevelInfo GetLevelInfo ()
		{
			return levelInfo_;
		}
		
	}
