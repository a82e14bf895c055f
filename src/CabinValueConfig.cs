/*
 * One cabin value row for a single type and level. Load reads the build and economy numbers and
 * turns the militaryType/militaryValue pairs into one or two BattlePropInfo bonuses, naming each
 * through GlobalConfig.BattleProps. name_ and id_ keep null and -1 unless CabinConfigManager fills
 * them for military rows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Com.Nucleus;
using Boo.Lang;
using UnityScript.Lang;
using System.Runtime.CompilerServices;



/**
 * 建筑属性配置文件解析类
 */
[Serializable]
public class CabinValueConfig
{
    public int type_;
    public int level_;
    public int bussinessProfitsAmount_;
    public int costCoin_;
    public int buildTime_;
    public int coinCapacity_;
    public int rebuildCostMoney_;
    private List<BattlePropInfo> bonus_;
    public string name_;
    public int id_;

    public CabinValueConfig()
    {
        this.bonus_ = new List<BattlePropInfo>();
        this.id_ = -1;
    }

    public virtual void Load(JsonValue cabinValueJson)
    {
        this.type_ = cabinValueJson.Get("type").GetInt();
        this.level_ = cabinValueJson.Get("level").GetInt();
        // The JSON key is spelled "businessProfitsAmount", unlike the field.
        this.bussinessProfitsAmount_ = cabinValueJson.Get("businessProfitsAmount").GetInt();
        this.costCoin_ = cabinValueJson.Get("costCoin").GetInt();
        this.buildTime_ = cabinValueJson.Get("buildTime").GetInt();
        this.coinCapacity_ = cabinValueJson.Get("coinCapacity").GetInt();
        this.rebuildCostMoney_ = cabinValueJson.Get("rebuildCostMoney").GetInt();
        // The first bonus is always added, whatever its type index.
        BattlePropInfo propObj = new BattlePropInfo();
        string name1 = GlobalConfig.BattleProps[cabinValueJson.Get("militaryType1").GetInt()];
        propObj.Init(name1, cabinValueJson.Get("militaryValue1").GetInt());
        this.bonus_.Add(propObj);
        // A second type index of 0 means there is no second bonus.
        if (cabinValueJson.Get("militaryType2").GetInt() == 0)
        {
            return;
        }
        propObj = new BattlePropInfo();
        string name2 = GlobalConfig.BattleProps[cabinValueJson.Get("militaryType2").GetInt()];
        propObj.Init(name2, cabinValueJson.Get("militaryValue2").GetInt());
        this.bonus_.Add(propObj);
    }

    public virtual List<BattlePropInfo> GetBonus()
    {
        return this.bonus_;
    }

    /// <summary>
    /// Joins the ToString of each bonus whose BattleProps name is non-empty, adding two spaces
    /// after each one. Two such bonuses give "A  B  " with trailing spaces, and none gives null,
    /// because the string starts as null.
    /// </summary>
    public virtual string GetBonusStr()
    {
        string bonusStr = null;
        foreach (BattlePropInfo prop in this.bonus_)
        {
            if (GlobalConfig.BattleProps[prop.GetTypeIndex()] == string.Empty)
            {
                continue;
            }
            bonusStr = bonusStr + prop.ToString();
            bonusStr = bonusStr + "  ";
        }
        return bonusStr;
    }
}
