/*
 * Holds one sailor's data: identity, star, experience, skill, dream work type, cost, training
 * counts and a dictionary of battle properties. Init fills it from a JSON sailor record, and
 * InitWithReward fills it from a differently keyed reward record. The work cabin reference and its
 * index are kept in step by SetWorkCabin, which Working and NoWork both call. The state queries
 * and work texts all read that reference. Experience values are worked out by handing the sailor
 * to SailorManager through CalExp after Init or AddExp changes exp_. CompareTo orders sailors for
 * sorting by star, then by working status, then by level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SailorInfo : IComparable
{
    // enum
    [Serializable]
    public enum EState
    {
        /// <summary>
        /// GetState starts from kInBar and then replaces it according to the work cabin.
        /// </summary>
        kInBar = 0,
        kReside, // 居民中
        kWork, // 工作中
    };

    // instance datas

    private long id_;
    private string name_;
    private int icon_;
    private int star_;
    private int exp_;
    private int prevExp_;
    private int nextExp_;
    private int level_;

    private int military_;
    private int business_;
    private int skillId_;
    private SkillInfo skill_;

    private int dreamWork_; // 梦想的工作仓类型index

    private int backRepute_;

    private int costCoin_;

    private CabinInfo workCabin_;
    private int shipInfoId_;
    private int workCabinId_;

    /// <summary>
    /// Changed only through SetIsMaxLevel; nothing in this class derives it from exp or level.
    /// </summary>
    private bool isMaxLevel_;

    private int addAllRate_;

    private string title_;

    private int trainCount_;
    private int trainMaxCount_;
    /// <summary>
    /// Keyed by the names in GlobalConfig.BattleProps. Init adds every non-empty name, and the stat
    /// getters and AddBonusValue index it directly, so reading a key Init did not add throws
    /// KeyNotFoundException.
    /// </summary>
    private Dictionary<string, int> battleProps_;

    private int storyId_;

    private string desc_;

    public SailorInfo()
    {
        // Created here so that Init can write entries without a null check.
        battleProps_ = new Dictionary<string, int>();
    }

    public virtual bool Init(JsonValue jsonData)
    {
        id_ = jsonData.Get("id").GetLong();
        name_ = jsonData.Get("name").GetString();
        icon_ = jsonData.Get("icon").GetInt();
        star_ = jsonData.Get("star").GetInt();
        exp_ = jsonData.Get("exp").GetInt();
        // CalExp passes this object to SailorManager.CalSailorExp, so it has to run after exp_ is
        // read. Level, prevExp and nextExp are not read from the JSON here.
        CalExp();

        dreamWork_ = jsonData.Get("dreamWork").GetInt();
        backRepute_ = jsonData.Get("backRepute").GetInt();
        costCoin_ = jsonData.Get("costCoin").GetInt();
        // Unlike the other keys, workCabinId falls back to 0 when absent. 0 means no work cabin,
        // the same value SetWorkCabin(null) stores and ShipInfo.PostLoad tests for.
        workCabinId_ = JsonUtility.GetInt(jsonData, "workCabinId", 0);
        skillId_ = jsonData.Get("skillId").GetInt();
        trainCount_ = jsonData.Get("trainCount").GetInt();

        //Init Props
        JsonValue prop = jsonData.Get("prop");
        // Every non-empty property name gets an entry. For example, if BattleProps holds "hp" and
        // "attack" and the record has no "prop" object, both map to 0.
        for (int i = 0; i < GlobalConfig.BattleProps.Length; i++)
        {

            string type = GlobalConfig.BattleProps[i];
            // Empty names are skipped, so they never become keys.
            if (string.IsNullOrEmpty(type))
                continue;
            if (prop.IsNull())
            {
                battleProps_[type] = 0;
            }
            else
            {
                battleProps_[type] = prop.Get(type).GetInt();
            }
        }


        return true;
    }

    public virtual bool InitWithReward(JsonValue jsonData)
    {
        // Reads reward-style keys such as sailorName and sailorIcon. It also sets storyId_, desc_,
        // addAllRate_ and title_, which Init leaves alone. It does not fill battleProps_, so on a
        // freshly built object the stat getters throw.
        id_ = jsonData.Get("id").GetLong();
        name_ = jsonData.Get("sailorName").GetString();
        icon_ = jsonData.Get("sailorIcon").GetInt();
        star_ = jsonData.Get("sailorStar").GetInt();
        storyId_ = jsonData.Get("storyId").GetInt();
        desc_ = jsonData.Get("desc").GetString();
        addAllRate_ = jsonData.Get("sailorAddRate").GetInt();
        title_ = jsonData.Get("sailorTitle").GetString();
        return false;
    }

    /// <summary>
    /// Sorting with this puts higher stars first; for example, a 3-star sailor comes before a
    /// 2-star one. At equal stars, sailors without a work cabin come before working ones, then
    /// higher level comes first. A non-SailorInfo argument compares as equal.
    /// </summary>
    public virtual int CompareTo(System.Object other)
    {
        if (!(other is SailorInfo))
            return 0;
        var otherSailor = other as SailorInfo;

        if (this.GetStar() < otherSailor.GetStar())
            return 1;
        else if (this.GetStar() == otherSailor.GetStar())
        {
            if (this.IsWorking() && !otherSailor.IsWorking())
                return 1;
            if (!this.IsWorking() && otherSailor.IsWorking())
                return -1;
            if (this.GetLevel() < otherSailor.GetLevel())
                return 1;
            else if (this.GetLevel() == otherSailor.GetLevel())
                return 0;
            else
                return -1;
        }
        else
            return -1;

    }

    public virtual string GetDreamWorkText()
    {
        // A dreamWork_ of 99 uses one shared text. Any other value is turned into a string and
        // mapped to a cabin text key by GlobalConfig.GetCabinLocalId.
        if (dreamWork_ != 99)
        {
            return LanguageManager.GetInstance().GetText(GlobalConfig.GetCabinLocalId(dreamWork_.ToString()));
        }
        else
        {
            return LanguageManager.GetInstance().GetText("dialog_all_dream_work");
        }
    }

    /// <summary>
    /// Returns military_ for military cabins and business_ for business cabins; any other type
    /// gives 0. Init does not set either field, so they stay 0 until their setters run.
    /// </summary>
    public virtual int GetPropWithCabin(CabinType workType)
    {
        if (workType == CabinType.military)
            return military_;
        else if (workType == CabinType.business)
            return business_;
        else
            return 0;
    }

    public virtual bool IsAtHome()
    {
        // IsAtHome and IsWorking are exact opposites; both test only whether workCabin_ is null.
        return (workCabin_ == null);
    }

    public virtual bool IsWorking()
    {
        //Check Working Logic
        return workCabin_ != null;
    }

    public virtual EState GetState()
    {
        // The result depends only on workCabin_: without a cabin it is kReside, with one it is
        // kWork.
        EState state = EState.kInBar;
        if (IsAtHome())
        {
            state = EState.kReside;
        }
        else if (IsWorking())
        {
            state = EState.kWork;
        }

        return state;
    }

    public virtual void Working(CabinInfo cabin)
    {
        // Goes through SetWorkCabin so workCabinId_ changes along with the reference.
        SetWorkCabin(cabin);
    }

    public virtual void NoWork()
    {
        SetWorkCabin(null);
    }

    public virtual bool IsAtDreamWork()
    {
        // True only while the sailor has a work cabin, and then when dreamWork_ is 99 or equals
        // the cabin's name id. For example, dreamWork_ 2 in a cabin whose GetCabinNameId is 2
        // gives true, and 99 matches any cabin.
        return (workCabin_ != null
        && (dreamWork_ == 99
        || workCabin_.GetCabinNameId() == dreamWork_)
        );
    }

    public virtual string GetCurrentWorkText()
    {
        if (IsWorking())
        {
            return workCabin_.GetNameText();
        }
        else
        {
            return LanguageManager.GetInstance().GetText("cabin_nowork");
        }
    }

    public virtual long GetID()
    {
        return id_;
    }
    public virtual void SetID(long val)
    {
        id_ = val;
    }

    public virtual string GetName()
    {
        return this.name_;
    }

    public virtual void SetName(string val)
    {
        this.name_ = val;
    }

	public virtual string GetLocalName()
	{
		// "#"[0] is the char '#'. A name such as "key#3" is localized through "key"; a name
		// without '#' is used whole.
		string[] names = this.name_.Split ("#" [0]);
        return LanguageManager.GetInstance().GetText(names[0]);
	}

    public virtual int GetIcon()
    {
        return this.icon_;
    }
    public virtual void SetIcon(int val)
    {
        this.icon_ = val;
    }

    public virtual string GetIconImage()
    {
        return GlobalConfig.GetSailorIconNameById(this.icon_);
    }

    public virtual int GetStar()
    {
        return this.star_;
    }
    public virtual void SetStar(int val)
    {
        this.star_ = val;
    }

    public virtual void AddExp(int val)
    {
        // AddExp recomputes the derived exp values through CalExp, while SetExp below only stores
        // the number.
        this.exp_ += val;
        CalExp();
    }

    public virtual int GetExp()
    {
        return this.exp_;
    }
    public virtual void SetExp(int val)
    {
        this.exp_ = val;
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

    public virtual int GetLevel()
    {
        return this.level_;
    }
    public virtual void SetLevel(int val)
    {
        this.level_ = val;
    }

    public virtual int GetMilitary()
    {
        return this.military_;
    }
    public virtual void SetMilitary(int val)
    {
        this.military_ = val;
    }

    public virtual int GetBusiness()
    {
        return this.business_;
    }
    public virtual void SetBusiness(int val)
    {
        this.business_ = val;
    }

    public virtual SkillInfo GetSkill()
    {
        return this.skill_;
    }
    public virtual void SetSkill(SkillInfo val)
    {
        this.skill_ = val;
    }

    public virtual int GetDreamWork()
    {
        return this.dreamWork_;
    }
    public virtual void SetDreamWork(int val)
    {
        this.dreamWork_ = val;
    }

    public virtual int GetBackRepute()
    {
        return this.backRepute_;
    }
    public virtual void SetBackRepute(int val)
    {
        this.backRepute_ = val;
    }

    public virtual int GetCostCoin()
    {
        return costCoin_;
    }
    public virtual void SetCostCoin(int val)
    {
        costCoin_ = val;
    }

    public virtual CabinInfo GetWorkCabin()
    {
        return this.workCabin_;
    }
    public virtual void SetWorkCabin(CabinInfo val)
    {
        // Keeps workCabinId_ equal to the cabin's GetIndex, or 0 when the cabin is cleared.
        this.workCabin_ = val;
        if (val == null)
            workCabinId_ = 0;
        else 
            workCabinId_ = val.GetIndex() ;
    }

    public virtual int GetShipInfoId()
    {
        return shipInfoId_;
    }
    public virtual void SetShipInfoId(int val)
    {
        this.shipInfoId_ = val;
    }

    /// <summary>
    /// There is no setter for this; only Init and SetWorkCabin change it.
    /// </summary>
    public virtual int GetWorkCabinId()
    {
        return workCabinId_;
    }
    public virtual int GetSkillId()
    {
        return skillId_;
    }
    public virtual void SetSkillId(int val)
    {
        this.skillId_ = val;
    }

    public virtual bool HasSkill()
    {
        // A skill id of 0 or below counts as no skill. ShipInfo.GetAllSailorSkills skips such
        // sailors.
        return skillId_ > 0;
    }

    public virtual void SetIsMaxLevel(bool val)
    {
        this.isMaxLevel_ = val;
    }
    public virtual bool IsMaxLevel()
    {
        return this.isMaxLevel_;
    }

    public virtual void CalExp()
    {
        SailorManager.GetInstance().CalSailorExp(this);
    }

    public virtual int GetStoryId()
    {
        return storyId_;
    }

    public virtual string GetLocalDesc()
    {
        return LanguageManager.GetInstance().GetText(desc_);
    }

    public virtual void SetTrainCount(int val)
    {
        trainCount_ = val;
    }

    public virtual int GetTrainCount()
    {
        return trainCount_;
    }

    public virtual void SetTrainMaxCount(int val)
    {
        trainMaxCount_ = val;
    }

    public virtual int GetTrainMaxCount()
    {
        return trainMaxCount_;
    }

    public virtual int GetHp()
    {
        // Each stat getter reads a fixed key such as "hp" or "crit", and that key has to be among
        // the names Init added.
        return battleProps_["hp"];
    }

    public virtual int GetAttack()
    {
        return battleProps_["attack"];
    }

    public virtual int GetArmor()
    {
        return battleProps_["armor"];
    }

    public virtual int GetMotion()
    {
        return battleProps_["motion"];
    }

    public virtual int GetCri()
    {
        return battleProps_["crit"];
    }

    public virtual int GetTenacity()
    {
        return battleProps_["tenacity"];
    }
    public virtual int GetHit()
    {
        return battleProps_["hit"];
    }
    public virtual int GetDodge()
    {
        return battleProps_["dodge"];
    }
    public virtual int GetBonusValue(string propTypeStr)
    {
        // Reads any property name. The name has to be a key already present in battleProps_.
        return battleProps_[propTypeStr];
    }

    public virtual void AddBonusValue(string propTypeStr, int val)
    {
        // The key must already exist, because the indexer read throws otherwise. A negative val
        // subtracts. For example, hp 100 with val 20 becomes 120.
        var old = battleProps_[propTypeStr];
        battleProps_[propTypeStr] = old + val;
    }

    public virtual string GetLocalTitle()
    {
        return LanguageManager.GetInstance().GetText(title_);
    }

    public virtual int GetAddAllRate()
    {
        // Set only by InitWithReward and 0 otherwise.
        return addAllRate_;
    }
}
