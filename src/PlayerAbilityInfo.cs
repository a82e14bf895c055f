/*
 * Holds one player's combat and ranking profile. InitMySelf copies the local player's data from
 * PlayerInfo and the current ship, while Init reads another player's data from server JSON on top
 * of the base AbilityInfo fields. The rank getters have string forms that cap large or negative
 * ranks into a "+" label for display.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class PlayerAbilityInfo : AbilityInfo 
{
    protected string userId_;
    protected int nobility_;
    protected int arenaRank_;
    protected int robRank_;
    protected bool isFriend_;

    public virtual void InitMySelf()
    {
        userId_ = PlayerInfo.GetInstance().GetUserId();
        name_ = PlayerInfo.GetInstance().GetUserName();
        icon_ = PlayerInfo.GetInstance().GetIcon();
        level_ = PlayerInfo.GetInstance().GetLevel();
        nobility_ = PlayerInfo.GetInstance().GetNobilityLevel();
        attack_ = PlayerInfo.GetInstance().GetCurShip().GetAttack();
        hp_ = PlayerInfo.GetInstance().GetCurShip().GetHp();
        armor_ = PlayerInfo.GetInstance().GetCurShip().GetArmor();
        motion_ = PlayerInfo.GetInstance().GetCurShip().GetMotion();
        hit_ = PlayerInfo.GetInstance().GetCurShip().GetHit();
        dodge_ = PlayerInfo.GetInstance().GetCurShip().GetDodge();
        critical_ = PlayerInfo.GetInstance().GetCurShip().GetCri();
        tenacity_ = PlayerInfo.GetInstance().GetCurShip().GetACri();
        isFriend_ = false;

        // Selected maps slot to skill id and available maps skill id to level, as the lookups
        // below use them.
        Dictionary<int, int> skillId = PlayerInfo.GetInstance().GetSelectedSkills();
        Dictionary<int, int> player = PlayerInfo.GetInstance().GetSkillAvailable();
        int num = 0;
        // There is one entry per selected slot, filled in key enumeration order; a selected skill
        // missing from the available map gets level 0 rather than being dropped.
        skills_ = new SkillPair[skillId.Count];
        foreach (int slot in skillId.Keys)
        {
            int level = 0;
            if(!player.TryGetValue(skillId[slot], out level))
            {
                level = 0;
            }
            SkillPair pair = new SkillPair(skillId[slot], level);
            skills_[num++] = pair;
        }
        
    }

    public override void Init(JsonValue json)
    {
        base.Init(json);
        userId_ = json.Get("gpId").GetString();
        // "nobilityLevel" is read only when "nobility" is null, so payloads carrying either key
        // work.
        if (json.Get("nobility").IsNull())
        {
            nobility_ = json.Get("nobilityLevel").GetInt();
        }
        else
        {
            nobility_ = json.Get("nobility").GetInt();
        }
        arenaRank_ = json.Get("arenaRank").GetInt();
        robRank_ = json.Get("pillageRank").GetInt();
        // Any positive value counts as a friend; 0 or a negative value doesn't.
        isFriend_ = json.Get("isFriend").GetInt() > 0 ? true : false;
    }

    public override string GetUserId()
    {
        return userId_;
    }

    public virtual void SetName(string name)
    {
        name_ = name;
    }
    public virtual void SetIcon(int icon)
    {
        icon_ = icon;
    }
    /// <summary>
    /// Player stars come from the nobility level rather than from a separate star field.
    /// </summary>
    public override int GetStar()
    {
        return nobility_;
    }

    public override AbilityInfoType GetInfoType()
    {
        return AbilityInfoType.player;
    }
    public virtual int GetArenaRank()
    {
        return arenaRank_;
    }
    public virtual string GetArenaRankStr()
    {
        // Ranks 0 through 9998 print as the number; 9999 and above, and any negative rank, print
        // "10000+".
        if (arenaRank_ < 9999 && arenaRank_ >= 0)
        {
            return arenaRank_.ToString();
        }
        else
        {
            return "10000+";
        }
    }
    public virtual int GetRobRank()
    {
        return robRank_;
    }
    public virtual bool IsFriend()
    {
        return isFriend_;
    }
    public virtual string GetRobRankStr()
    {
        // This bound is inclusive and comes from config. With a limit of 500, rank 500 prints
        // "500" and rank 501 prints "500+". Negative ranks also take the "+" form.
        if (robRank_ <= GlobalConfigManager.RobRankLimitCount && robRank_ >= 0)
        {
            return robRank_.ToString();
        }
        else
        {
            return GlobalConfigManager.RobRankLimitCount + "+";
        }
    }

}
