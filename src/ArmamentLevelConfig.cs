/*
 * Turns one JSON row of the armament level table into a record of id, step, level, upgrade
 * multiplier, coin cost and one or two battle-prop bonuses. Init must run before any getter, since
 * the getters only return what it stored.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ArmamentLevelConfig
{
    private int id_;
    private int step_;
    private int level_;
    private int upgradeMul_;
    private int costCoin_;
    /// <summary>
    /// Init always adds the first bonus and adds a second only when militaryType2 is nonzero, so
    /// after Init this holds one or two entries.
    /// </summary>
    private List<BattlePropInfo> bonus_ = new List<BattlePropInfo>();

    public virtual void Init(JsonValue jsonData)
    {
        id_ = jsonData.Get("id").GetInt();
        step_ = jsonData.Get("step").GetInt();
        level_ = jsonData.Get("level").GetInt();
        upgradeMul_ = jsonData.Get("upgradeMul").GetInt();
        costCoin_ = jsonData.Get("costCoin").GetInt();

        BattlePropInfo bonus = new BattlePropInfo();
        // The numeric militaryType1 is an index into GlobalConfig.BattleProps, which gives the
        // prop name handed to BattlePropInfo.
        String propName = GlobalConfig.BattleProps[jsonData.Get("militaryType1").GetInt()];
        bonus.Init(propName, jsonData.Get("militaryValue1").GetInt());
        bonus_.Add(bonus);

        // A militaryType2 of 0 marks a row with no second bonus, so Init stops here and the list
        // keeps one entry.
        if (jsonData.Get("militaryType2").GetInt() == 0) return;
        bonus = new BattlePropInfo();
        propName = GlobalConfig.BattleProps[jsonData.Get("militaryType2").GetInt()];
        bonus.Init(propName, jsonData.Get("militaryValue2").GetInt());
        bonus_.Add(bonus);
    }

    public virtual int GetID()
    {
        return id_;
    }

    public virtual int GetStep()
    {
        return step_;
    }

    public virtual int GetLevel()
    {
        return level_;
    }

    public virtual int GetUpgradeMul()
    {
        return upgradeMul_;
    }

    public virtual int GetCostCoin()
    {
        return costCoin_;
    }

    public virtual List<BattlePropInfo> GetBonus()
    {
        return bonus_;
    }

    /// <summary>
    /// ArmamentManager files each level record under this key, built from id, step and level.
    /// </summary>
    public virtual string GetKey()
    {
        return ArmamentUtility.GetKey(id_, step_, level_);
    }
}
