/*
 * Keeps the player's inventory as one KnapsackItem per KnapsackType, plus icon and group tables
 * loaded from JSON settings, behind a lazily created shared instance. Init fills the tables and
 * creates a zero-count entry for every defined type; Load resets counts and applies server data;
 * Add and Cost change counts and also pass resolvable sailor tokens to SailorTokenManager. Icon,
 * name, description and group lookups work by type and fall back when a table has no entry.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[System.Serializable]
public class KnapsackManager : RootManager
{
    [NonSerialized] private const string ICON_SETTING_PATH = "KnapsackIconSetting";
    [NonSerialized] private const string GROUP_SETTING_PATH = "KnapsackGroupSetting";
    [NonSerialized] public const string LOCAL_FORMAT = "knapsack_item_{0}";
    [NonSerialized] public const string LOCAL_DESC_FORMAT = "knapsack_item_{0}_desc";
    [NonSerialized] private const string REWARD_FORMAT = "Reward{0}";
    /// <summary>
    /// Entries stay once created; Load and Cost only change counts, and only Clear removes entries.
    /// </summary>
    private Dictionary<KnapsackType, KnapsackItem> data_;
    private Dictionary<string, string> icon_;
    /// <summary>
    /// Maps a KnapsackType name to a KnapsackGroupType value stored as an integer.
    /// </summary>
    private Dictionary<string, int> group_;

    [NonSerialized]
    private static KnapsackManager instance_;

    public KnapsackManager()
    {
        data_ = new Dictionary<KnapsackType, KnapsackItem>();
        icon_ = new Dictionary<string, string>();
        group_ = new Dictionary<string, int>();
    }

    public static KnapsackManager GetInstance()
    {
        if (instance_ == null)
        {
            instance_ = new KnapsackManager();
        }

        return instance_;
    }

    public override void Init()
    {
        //load icon setting
        JsonValue iconSetting = HTUtility.LoadJsonSetting(ICON_SETTING_PATH);
        if (!iconSetting.IsNull())
        {
            int i = 0;
            string[] keys = iconSetting.GetKeys();
            for (int count = keys.Length; i < count; i++)
            {
                JsonValue iconItem = iconSetting.Get(keys[i]);
                icon_[keys[i]] = iconItem.GetString();
            }
        }

        //load group setting
        JsonValue groupSetting = HTUtility.LoadJsonSetting(GROUP_SETTING_PATH);
        if (!groupSetting.IsNull())
        {
            int i = 0;
            string[] keys = groupSetting.GetKeys();
            for (int count = keys.Length; i < count; i++)
            {
                JsonValue iconItem = groupSetting.Get(keys[i]);
                group_[keys[i]] = iconItem.GetInt();
            }
        }

        // Add with 0 creates a zero-count entry for each defined type, so Get returns non-null for
        // those types until Clear.
        KnapsackType[] values = (KnapsackType[])Enum.GetValues(typeof(KnapsackType));
        for (int i = 0; i < values.Length; i++)
            Add(values[i], 0);
    }

    public virtual void Clear()
    {
        icon_.Clear();
        group_.Clear();
        // After Clear, Get returns null and every lookup falls back until Init runs again.
        data_.Clear();
    }

    public virtual void Load(JsonValue jsonData)
    {
        if (jsonData == null || jsonData.IsNull())
            return;

        //clear normal knapsack
        foreach (KnapsackItem item in data_.Values)
        {
            if (item != null)
            {
                item.SetNum(0);
            }
        }

        for (int i = 0; i < jsonData.GetLength(); i++)
        {
            KnapsackItem knapItem = new KnapsackItem();
            knapItem.Init(jsonData.Get(i));

            // An existing entry takes only the count, so the JSON data and box type are dropped
            // for it; when a type appears twice, the last count wins.
            KnapsackItem myItem = Get(knapItem.GetItemType());
            if (myItem != null)
            {
                myItem.SetNum(knapItem.GetNum());
                continue;
            }

            // Reached only for a type with no entry, which after Init means an integer outside the
            // defined enum values.
            data_[knapItem.GetItemType()] = knapItem;
        }

        SailorTokenManager.GetInstance().Load(jsonData);
    }

    public virtual bool HasItem(KnapsackType type)
    {
        return GetItemNum(type) > 0;
    }

    public virtual int GetItemNum(KnapsackType type)
    {
        KnapsackItem item = Get(type);
        return item != null ? item.GetNum() : 0;
    }

    public virtual KnapsackItem Get(KnapsackType type)
    {
        KnapsackItem item = null;
        data_.TryGetValue(type, out item);
        return item;
    }

    public virtual void Add(KnapsackItem k)
    {
        if (k.IsSailorToken())
            SailorTokenManager.GetInstance().Add(k);

        this.Add(k.GetItemType(), k.GetNum());
    }

    public virtual void Add(KnapsackType type, int val)
    {
        KnapsackItem item = null;
        data_.TryGetValue(type, out item);
        if (item == null)
        {
            item = new KnapsackItem();
            item.SetItemType(type);

            data_[type] = item;
        }

        item.AddNum(val);
    }

    public virtual void Cost(KnapsackItem k)
    {
        if (k.IsSailorToken())
            SailorTokenManager.GetInstance().Cost(k);

        this.Cost(k.GetItemType(), k.GetNum());
    }

    public virtual void Cost(KnapsackType type, int val)
    {
        KnapsackItem item = null;
        data_.TryGetValue(type, out item);
        // An unknown type is ignored, and DecNum keeps the count at or above zero.
        if (item == null)
            return;

        item.DecNum(val);
    }

    public virtual string GetIcon(KnapsackType type)
    {
        // Falls back to the type's integer as text; a type whose value is 12 gives "12".
        return icon_.ContainsKey(type.ToString()) ? icon_[type.ToString()] : ((int)type).ToString();
    }

    public virtual string GetItemName(KnapsackType type)
    {
        return LanguageManager.GetInstance().GetText(string.Format(LOCAL_FORMAT, (int)type));
    }

    public virtual string GetItemDesc(KnapsackType type)
    {
        return LanguageManager.GetInstance().GetText(string.Format(LOCAL_DESC_FORMAT, (int)type));
    }

    public virtual string GetRewardIcon(KnapsackType type)
    {
        // Looks up "Reward" plus the type name, for example RewardCoin for Coin, then falls back
        // to the normal icon.
        string select = string.Format(REWARD_FORMAT, type.ToString());

        return icon_.ContainsKey(select) ? icon_[select] : GetIcon(type);
    }

    public virtual List<KnapsackItem> GetItemsByGroup(KnapsackGroupType type)
    {
        List<KnapsackItem> items = new List<KnapsackItem>();
        // Only types that have an entry in data_ can be returned.
        foreach (KnapsackItem item in data_.Values)
        {
            if (item != null && this.GetItemGroupType(item.GetItemType()) == type)
                items.Add(item);
        }

        return items;
    }

    public virtual KnapsackGroupType GetItemGroupType(KnapsackType type)
    {
        return group_.ContainsKey(type.ToString()) ? (KnapsackGroupType)group_[type.ToString()] : KnapsackGroupType.None;
    }

    public virtual List<KnapsackType> GetKnapTypesByGroup(KnapsackGroupType type)
    {
        int groupType = (int)type;
        List<KnapsackType> knaps = new List<KnapsackType>();
        foreach (KeyValuePair<string, int> groupItem in group_)
        {
            if (groupItem.Value == groupType)
            {
                // Enum.Parse throws if a group setting key is not a KnapsackType name.
                knaps.Add((KnapsackType)Enum.Parse(typeof(KnapsackType), groupItem.Key));
            }
        }

        return knaps;
    }
}
