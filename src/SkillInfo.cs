/*
 * Builds a runtime skill from a SkillTable row and a SkillLevelInfo. Init copies the table's fixed
 * fields, parses its description text into JSON, and parses the level's data text into a map of
 * named float properties. ReplacePropValueDesc reads that map to fill placeholders in localized
 * description templates, which SkillUtility.GetPropValueDesc applies through a regex. Instances
 * come from SkillManager.GetSkillInfo, so Init has run before any getter is read.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;

public class SkillInfo
{
	private BattleSkillType type_ = BattleSkillType.normal;
	private int id_ = 1;
	private string name_;
	private BattleBuffType buffType_ = BattleBuffType.Negative;
	private bool isAttack_;
	private BattleCastTarget castTarget_ = BattleCastTarget.none;
	private BattleSkillCastTime castTime_ = BattleSkillCastTime.Attack;
	private JsonValue desc_;
	private int level_ = 1;
	private Dictionary<string, float> propMap_ = new Dictionary<string, float>();
	private JsonValue extraData_;
	private EffectConfig effectConfig_ = new EffectConfig();
	
	
	public virtual void Init(SkillTable skillTable, SkillLevelInfo skillLevel)
	{
		id_ = skillTable.GetID();
		
		name_ = skillTable.GetName();
		
		level_ = skillLevel.GetLevel();
		
		desc_ = JsonUtility.ToObjectFromJS(skillTable.GetDesc());
		
		type_ = skillTable.GetSkillType();
		
		castTarget_ = skillTable.GetCastTarget();
		
		castTime_ = skillTable.GetCastTime();
		
		buffType_ = skillTable.GetBuffType();
		
		isAttack_ = skillTable.IsAttack();
		
		Load(JsonUtility.ToObjectFromJS(skillLevel.GetData()));
	}
	
	
	/// <summary>
	/// Each top-level key of jsonValue becomes a property read as a double and narrowed to float,
	/// replacing any earlier value for the same key. If any step throws, the error is logged and
	/// keys already stored stay in the map.
	/// </summary>
	public virtual void Load(JsonValue jsonValue)
	{
		try {
			string[] keys = jsonValue.GetKeys();
			for(int i=0,c=keys.Length; i<c ; i++)
			{
				JsonValue jsonItem = jsonValue.Get(keys[i]);
				
				if(propMap_.ContainsKey(keys[i])){
					propMap_[keys[i]] = (float)jsonItem.GetDouble();
				}else{
					propMap_.Add(keys[i], (float)jsonItem.GetDouble());
				}
			}
		} catch(Exception exception) {
			UnityEngine.Debug.LogError("fail to convert the battle properties");
		}
	}
	
	
	public virtual int GetLevel()
	{
		return level_;
	}
	
	
	public virtual BattleSkillType GetSkillType()
	{
		return type_;
	}
	
	
	public virtual int GetID()
	{
		return id_;
	}
	
	
	public virtual string GetName()
	{
		return name_;
	}
	
	public virtual BattleSkillCastTime GetCastTime()
	{
		return castTime_;
	}
	
	public virtual BattleCastTarget GetCastTarget()
	{
		return castTarget_;
	}
	
	public virtual bool IsAttack()
	{
		return isAttack_;
	}
	
	public virtual BattleBuffType GetBuffType()
	{
		return buffType_;
	}
	
	
	public virtual JsonValue GetExtraData()
	{
		return extraData_;
	}
		
	
	/// <summary>
	/// Turns a placeholder match into text. "{atk%}" gives key "atk%", the trailing "%" is dropped
	/// and the absolute value is scaled by 100, so atk = -0.5 yields "50", while "{atk}" yields
	/// "0.5".
	/// </summary>
	public virtual  string ReplacePropValueDesc(Match m)
	{
		string key = SkillUtility.GetKey(m.Value);
		
		string val = string.Empty;
		if(key.LastIndexOf(SkillUtility.PERCENT_SIMBOY) != -1){
			
			val = val+ (GetPropValueByKey(key.Substring(0, key.Length-1)) * 100);
			
		}else{
			val = val+ GetPropValueByKey(key);
		}
		
		return val;
	}
	
	/// <summary>
	/// Keys missing from the map give 0.
	/// </summary>
	private float GetPropValueByKey(string key)
	{
		float val = 0;
		if(propMap_.ContainsKey(key)){
			val = UnityEngine.Mathf.Abs(propMap_[key]);
		}
		
		return val;
	}
	
	public virtual bool Equals(SkillInfo skillInfo)
	{
		return skillInfo.GetID().Equals(GetID());
	}
	
	public virtual EffectConfig GetEffect()
	{
		return effectConfig_;
	}
	
	public virtual JsonValue GetDesc()
	{
		return desc_;
	}
}
