/*
 * Holds a unit's display and combat stats (icon, level, name, hp, armor, attack, motion, hit,
 * crit, dodge, tenacity) and a list of skill id/level pairs. Init fills them from a JsonValue, and
 * Save writes them back under the same keys. Init accepts the skills as a JSON array or as a
 * string that is parsed into one, and each entry as an object or a bare id. Save always writes the
 * object form, so a bare id comes back as an id with level 0. GetUserId, GetInfoType and GetStar
 * return fixed defaults that a derived type can override.
 */
using UnityEngine;

[System.Serializable]
public class AbilityInfo
{
	protected string name_;
	protected int level_;

	protected int icon_;
	protected int attack_;
	protected int armor_;
	protected int hp_;
	protected int motion_;
	protected int hit_;
	protected int dodge_;
	protected int critical_;
	protected int tenacity_;

	protected SkillPair[] skills_;

	public virtual void Init(JsonValue json)
	{		
		icon_ = json.Get("icon").GetInt();
		level_ = json.Get("level").GetInt();
		name_ = json.Get("name").GetString();
		hp_ = json.Get("hp").GetInt();
		armor_ = json.Get("armor").GetInt();
		attack_ = json.Get("attack").GetInt();
		motion_ = json.Get ("motion").GetInt ();
		hit_ = json.Get("hit").GetInt();
		critical_ = json.Get("crit").GetInt();
		dodge_ = json.Get("dodge").GetInt();
		tenacity_ = json.Get("tenacity").GetInt();
		JsonValue value = json.Get("skills");
		
		// When skills is null or empty, skills_ is left as it was, which is null on a fresh
		// object.
		if(!value.IsNull() && value.GetLength()>0)
		{
			// A skills value that is not an array is taken as a string holding the list and parsed
			// through JsonUtility.
			if(!value.IsArray())
				value = JsonUtility.ToObjectFromJS(json.Get("skills").GetString());

			skills_ = new SkillPair[value.GetLength()];
			for (int i = 0; i < value.GetLength (); ++i)
			{
				JsonValue infoValue = value.Get(i);
				// An object entry carries its own id and level; a bare number is taken as the id
				// with level 0.
				if(infoValue.IsObject())
					skills_[i] = new SkillPair(infoValue.Get("id").GetInt(), infoValue.Get("level").GetInt());
				else
					skills_[i] = new SkillPair(infoValue.GetInt(), 0);
			}
		}
	}
	
	public virtual JsonValue Save()
	{
		JsonValue json = new JsonValue();
		
		json.Add("icon", icon_);
		json.Add("level", level_);
		json.Add("name", name_);
		json.Add("hp", hp_);
		json.Add("armor", armor_);
		json.Add("attack", attack_);
		json.Add ("motion", motion_);
		json.Add("hit", hit_);
		json.Add("crit", critical_);
		json.Add("dodge", dodge_);
		json.Add("tenacity", tenacity_);
		
		JsonValue sksJsonValue = JsonValue.Array();
		// A null skills_ still writes an empty skills array rather than leaving the key out.
		for(int i=0; skills_ != null && i<skills_.Length; i++)
		{
			JsonValue skJsonValue = new JsonValue();

			skJsonValue.Add("id", skills_[i].id_);
			skJsonValue.Add("level", skills_[i].level_);
			sksJsonValue.Add(skJsonValue);
		}

		json.Add("skills", sksJsonValue);
		
		return json;
	}
	
	public virtual string GetUserId()
	{
		return string.Empty;
	}
	
	public virtual AbilityInfoType GetInfoType()
	{
		return AbilityInfoType.other;
	}

	public virtual int GetStar()
	{
		return -1;
	}
	
	public virtual string GetName()
	{
		return name_;
	}
	
	public virtual int GetLevel()
	{
		return level_;
	}

	public virtual int GetIcon()
	{
		return icon_;
	}

	public virtual int GetAttack()
	{
		return attack_;
	}
	
	public virtual int GetHp()
	{
		return hp_;
	}

	public virtual int GetMotion()
	{
		return motion_;
	}

	public virtual int GetArmor()
	{
		return armor_;
	}

	public virtual int GetCritical()
	{
		return critical_;
	}

	public virtual int GetHit()
	{
		return hit_;
	}

	public virtual int GetTenacity()
	{
		return tenacity_;
	}
	
	public virtual int GetDodge()
	{
		return dodge_;
	}
	
	public virtual SkillPair[] GetSkills()
	{
		return skills_;
	}
}
