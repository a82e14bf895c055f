/*
 * Combines a crystal's fixed CrystalConfig with its knapsack entry. The id, type, level and battle
 * property come from the config; the icon, name and count come from the knapsack item. Each getter
 * uses its source directly, so that source must be set first.
 */
using System;

// 饰品item
[Serializable]
public class CrystalItem
{
    private CrystalConfig config_;
    private KnapsackItem item_;   // 物品

    public void SetConfig(CrystalConfig c)
    {
        config_ = c;
    }

    public CrystalConfig GetConfig()
    {
        return config_;
    }

    public void SetItem(KnapsackItem item)
    {
        item_ = item;
    }

    public KnapsackItem GetItem()
    {
        return item_;
    }

    public int GetID()
    {
        return config_.GetID();
    }

    public KnapsackType GetKnapsackType()
    {
        return config_.GetKnapsackType();
    }

    public CrystalType GetItemType()
    {
        return config_.GetItemType();
    }

    public string GetIcon()
    {
        return item_.GetIcon();
    }

    public BattlePropInfo GetBattleProp()
    {
        return config_.GetBattleProp();
    }

    public string GetName()
    {
        return item_.GetName();
    }

    public int GetNum()
    {
        return item_.GetNum();
    }

    public int GetLevel()
    {
        return config_.GetLevel();
    }

    public bool HasNextLevel()
    {
        // Returns true when CrystalManager finds a config for the next id.
        return GetNextConfig() != null;
    }

    public CrystalConfig GetNextConfig()
    {
        // The next-stage id is cast to a knapsack type for the lookup, in the same way as
        // GetKnapsackType.
        return CrystalManager.GetInstance().GetConfig((KnapsackType)config_.GetNextId());
    }
}
