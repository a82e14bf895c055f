/*
 * Holds one owned armament: id, step and level read from JSON, with the part id and quality
 * derived from the id. Its config and level config are attached later through SetConfig and
 * SetLevelConfig, and Refresh passes the item to ArmamentManager.Assemble. The name, icon,
 * next-quality key and bonus getters read those configs, so the configs must be set first. The
 * next-step and next-level checks ask ArmamentManager for the following config and test it for
 * null.
 */
using System;

[Serializable]
public class ArmamentItem {
    private int partId_;
    private int id_;
    private int step_;
    private int level_;
    private ArmamentQuality quality_;
    private ArmamentConfig config_;
    private ArmamentLevelConfig levelConfig_;
    public virtual void Init ( JsonValue jsonData  )
    {
        id_ = jsonData.Get("id").GetInt();
        step_ = jsonData.Get("step").GetInt();
        level_ = jsonData.Get("level").GetInt();
        // The last digit gives the part and the tens give the quality, e.g. id 34 gives part 4 and
        // quality 3.
        partId_ = id_ % 10;
        quality_ = (ArmamentQuality)(id_ / 10);
    }

    public virtual void Refresh ()
    {
        ArmamentManager.GetInstance().Assemble(this);
    }

    public virtual bool HasNextStep ()
    {
        return GetNextConfig() != null;
    }

    public virtual bool HasNextLevel ()
    {
        return GetNextLevelConfig() != null;
    }

    public virtual string GetConfigKey ()
    {
        // Unlike GetLevelConfigKey, this key leaves out the level.
        return ArmamentUtility.GetKey(id_, step_);
    }

    public virtual string GetLevelConfigKey ()
    {
        return ArmamentUtility.GetKey(id_, step_, level_);
    }

    public virtual string GetNextStepKey ()
    {
        return ArmamentUtility.GetKey(id_, step_ + 1);
    }

    public virtual string GetNextQualityKey ()
    {
        // Points at step 0 of the config's next id, not at this item's id.
        return ArmamentUtility.GetKey(config_.GetNextId(), 0);
    }

    public virtual string GetNextLevelConfigKey ()
    {
        return ArmamentUtility.GetKey(id_, step_, level_ + 1);
    }

    public virtual int GetPartId ()
    {
        return partId_;
    }

    public virtual int GetID ()
    {
        return id_;
    }

    public virtual int GetStep ()
    {
        return step_;
    }

    public virtual int GetLevel ()
    {
        return level_;
    }

    public virtual string GetName ()
    {
        return config_.GetLocalName();
    }

    public virtual string GetIcon ()
    {
        return config_.GetIcon().ToString();
    }

    public virtual ArmamentQuality GetQuality ()
    {
        return quality_;
    }

    public virtual void SetConfig ( ArmamentConfig c  )
    {
        config_ = c;
    }

    public virtual ArmamentConfig GetConfig ()
    {
        return config_;
    }

    public virtual void SetLevelConfig ( ArmamentLevelConfig c  )
    {
        levelConfig_ = c;
    }

    public virtual ArmamentLevelConfig GetLevelConfig ()
    {
        return levelConfig_;
    }

    public virtual ArmamentConfig GetNextConfig ()
    {
        return ArmamentManager.GetInstance().GetNextConfig(this);
    }

    public virtual ArmamentLevelConfig GetNextLevelConfig ()
    {
        return ArmamentManager.GetInstance().GetNextLevelConfig(this);
    }

    public virtual int GetBonusValue ( int type  )
    {
        // Adds the value plus the additional value of every bonus entry of the requested type,
        // e.g. entries 10+2 and 5+0 give 17. It returns 0 when no entry matches.
        int result = 0;
        foreach (BattlePropInfo item in levelConfig_.GetBonus())
        {
            if (item.GetTypeIndex() == type)
            {
                result += item.GetValue() + item.GetAdditionalValue();
            }
        }
        return result;
    }
}
