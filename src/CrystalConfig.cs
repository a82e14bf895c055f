/*
 * Holds the fixed data for one crystal as read from a JSON record: id, crystal type, level,
 * next-stage id and one battle property. The id also serves as the knapsack type, so the icon and
 * name lookups cast it and ask KnapsackManager.
 */
using System;

// 饰品配置
[Serializable]
public class CrystalConfig
{
    private int id_;
    private CrystalType type_;
    private int level_; // 当前强化值
    private int nextId_;    // 下一阶段道具
    private BattlePropInfo battleProp_; // 战斗属性

    public void Init(JsonValue jsonData)
    {
        id_ = jsonData.Get("id").GetInt();
        type_ = (CrystalType) jsonData.Get("type").GetInt();
        nextId_ = jsonData.Get("nextId").GetInt();
        level_ = jsonData.Get("level").GetInt();

        battleProp_ = new BattlePropInfo();
        // The militaryType value picks the property definition from GlobalConfig.BattleProps, and
        // militaryValue gives its amount.
        var prop = GlobalConfig.BattleProps[jsonData.Get("militaryType").GetInt()];
        battleProp_.Init(prop, jsonData.Get("militaryValue").GetInt());
    }

    public int GetID()
    {
        return id_;
    }

    public KnapsackType GetKnapsackType()
    {
        // The crystal id and the knapsack type share one numbering, so the cast needs no table.
        return (KnapsackType) id_;
    }

    public CrystalType GetItemType()
    {
        return type_;
    }

    public int GetNextId()
    {
        return nextId_;
    }

    public int GetLevel()
    {
        return level_;
    }

    public BattlePropInfo GetBattleProp()
    {
        return battleProp_;
    }

    public string GetIcon()
    {
        return KnapsackManager.GetInstance().GetIcon(GetKnapsackType());
    }

    public string GetName()
    {
        return KnapsackManager.GetInstance().GetItemName(GetKnapsackType());
    }
}
