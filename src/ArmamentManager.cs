/*
 * Holds the armament data: two static config tables loaded from JSON, and the player's items keyed
 * by part id. Init loads the tables and Load merges server item data into the item dictionary. The
 * lookup methods return null for a missing key, and GetNextConfig relies on that to fall back from
 * the next step to the next quality. Clear empties all three dictionaries, so Init must run again
 * before configs can be found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityScript.Lang;

[Serializable]
public class ArmamentManager:RootManager
{
    [NonSerialized]
    private const string CONFIG_ROOT = "root";

    [NonSerialized]
    private const string CONFIG_FILE = "GameConfigArmament";

    [NonSerialized]
    private const string LEVEL_CONFIG_FILE = "GameConfigArmamentLevel";

    /// <summary>
    /// Keyed by part id, so each part holds at most one item.
    /// </summary>
    private Dictionary<int, ArmamentItem> items_ = new Dictionary<int, ArmamentItem>();
    private Dictionary<string, ArmamentConfig> data_ = new Dictionary<string, ArmamentConfig>();
    private Dictionary<string, ArmamentLevelConfig> levelData_ = new Dictionary<string, ArmamentLevelConfig>();

    [NonSerialized]
    private static ArmamentManager instance_;

    /// <summary>
    /// Created on first call and shared from then on.
    /// </summary>
    public static ArmamentManager GetInstance()
    {
        if (ArmamentManager.instance_ == null) instance_ = new ArmamentManager();
        return instance_;
    }

    public override void Init()
    {
        JsonValue jsonData = HTUtility.LoadJsonConfig(CONFIG_FILE).Get(CONFIG_ROOT);
        for (int i = 0; i < jsonData.GetLength(); i++)
        {
            ArmamentConfig config = new ArmamentConfig();
            config.Init(jsonData.Get(i));
            // Rows are stored by their built key, and a later row with the same key replaces an
            // earlier one.
            data_[config.GetKey()] = config;
        }

        jsonData = HTUtility.LoadJsonConfig(LEVEL_CONFIG_FILE).Get(CONFIG_ROOT);
        for (int i = 0; i < jsonData.GetLength(); i++)
        {
            ArmamentLevelConfig config = new ArmamentLevelConfig();
            config.Init(jsonData.Get(i));
            levelData_[config.GetKey()] = config;
        }
    }

    public virtual void Clear()
    {
        data_.Clear();
        levelData_.Clear();
        items_.Clear();
    }

    /// <summary>
    /// A null or JSON-null payload is ignored. For each entry, a new item is built, but if an item
    /// with that part id already exists, the old instance is re-initialized instead. Views that
    /// hold the old instance then see the update.
    /// </summary>
    public virtual void Load(JsonValue jsonData)
    {
        if (jsonData == null || jsonData.IsNull()) return;

        for (int i = 0; i < jsonData.GetLength(); i++)
        {
            ArmamentItem item = new ArmamentItem();
            item.Init(jsonData.Get(i));
            item.Refresh();

            ArmamentItem old = null;
            items_.TryGetValue(item.GetPartId(), out old);

            if (old == null)
            {
                items_[item.GetPartId()] = item;
            }
            else
            {
                old.Init(jsonData.Get(i));
                old.Refresh();
            }
        }
    }

    /// <summary>
    /// Returns a new list on each call, so changing it does not affect the dictionary.
    /// </summary>
    public virtual List<ArmamentItem> GetItems()
    {
        return items_.Values.ToList();
    }

    public virtual void Assemble(ArmamentItem item)
    {
        item.SetConfig(GetConfig(item.GetConfigKey()));
        item.SetLevelConfig(GetLevelConfig(item.GetLevelConfigKey()));
    }

    /// <summary>
    /// Looks up the next step of the same item first and, only when no such config exists, the next
    /// quality; the result is null if neither is found.
    /// </summary>
    public virtual ArmamentConfig GetNextConfig(ArmamentItem item)
    {
        ArmamentConfig nextConfig = GetConfig(item.GetNextStepKey());
        if (nextConfig == null) nextConfig = GetConfig(item.GetNextQualityKey());
        return nextConfig;
    }

    public virtual ArmamentLevelConfig GetNextLevelConfig(ArmamentItem item)
    {
        return GetLevelConfig(item.GetNextLevelConfigKey());
    }

    /// <summary>
    /// TryGetValue leaves config null for a missing key, so callers get null, not an exception.
    /// </summary>
    public virtual ArmamentConfig GetConfig(string key)
    {
        ArmamentConfig config = null;
        data_.TryGetValue(key, out config);
        return config;
    }

    public virtual ArmamentLevelConfig GetLevelConfig(string key)
    {
        ArmamentLevelConfig config = null;
        levelData_.TryGetValue(key, out config);
        return config;
    }

    /// <summary>
    /// Adds up each owned item's bonus for one prop type; with no items the sum is 0.
    /// </summary>
    public virtual int GetSumBonusValue(int propType)
    {
        int val = 0;
        foreach (ArmamentItem item in GetItems())
        {
            val += item.GetBonusValue(propType);
        }

        return val;
    }
}
