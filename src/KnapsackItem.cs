/*
 * Represents one inventory entry: an item type, a count, a data string and a box type, filled by
 * Create or from JSON in Init. For sailor-token and super-sailor types the data string is read as
 * a sailor id, and when SailorTokenManager resolves it, the icon and name come from that sailor;
 * otherwise the icon, name and description come from KnapsackManager by type.
 */
using UnityEngine;
using System;

[System.Serializable]
public class KnapsackItem
{
    private int num_;
    private KnapsackType type_;
    private string data_;

    private int boxType_ = 0;

    public KnapsackItem()
    {
    }

    /// <summary>
    /// Leaves data_ null and boxType_ at 0; only Init or SetData fill them.
    /// </summary>
    public static KnapsackItem Create(KnapsackType type, int num)
    {
        KnapsackItem knapItem = new KnapsackItem();
        knapItem.SetItemType(type);
        knapItem.SetNum(num);
        return knapItem;
    }

    public virtual int GetID()
    {
        // Returns the enum's underlying integer value, not a separate id.
        return (int)type_;
    }

    public virtual void Init(JsonValue jsonData)
    {
        // Reads the num, type, data and boxType keys; type is cast from its integer to
        // KnapsackType.
        this.num_ = jsonData.Get("num").GetInt();
        this.type_ = (KnapsackType)jsonData.Get("type").GetInt();
        this.data_ = jsonData.Get("data").GetString();
        this.boxType_ = jsonData.Get("boxType").GetInt();
    }

    public virtual void AddNum(int val)
    {
        num_ += val;
    }

    /// <summary>
    /// Clamps at zero, so removing 5 from a count of 3 leaves 0; AddNum has no bound.
    /// </summary>
    public virtual void DecNum(int val)
    {
        num_ -= val;
        num_ = Mathf.Max(num_, 0);
    }

    public virtual void SetNum(int val)
    {
        num_ = val;
    }

    public virtual int GetNum()
    {
        return num_;
    }

    public virtual void SetItemType(KnapsackType val)
    {
        type_ = val;
    }

    public virtual KnapsackType GetItemType()
    {
        return type_;
    }

    public virtual void SetData(string val)
    {
        data_ = val;
    }

    public virtual string GetData()
    {
        return data_;
    }

    public virtual SailorInfo GetSailor()
    {
        // Any exception, whether from a null or non-numeric data string, a number beyond the long
        // range, or inside the manager lookup, yields null.
        SailorInfo sailor = null;
        try
        {
            sailor = SailorTokenManager.GetInstance().GetSailor(long.Parse(GetData()));
        }
        catch (System.Exception)
        {

        }

        return sailor;
    }

    public virtual bool IsSailorToken()
    {
        // A token-type item whose data does not resolve to a sailor counts as an ordinary item.
        return ((type_ == KnapsackType.SailorToken || type_ == KnapsackType.Sailor4Token || type_ == KnapsackType.Sailor5Token) && GetSailor() != null);
    }

    public virtual bool IsSuperSailor()
    {
        return type_ == KnapsackType.SuperSailor;
    }

    public virtual bool IsCoin()
    {
        return type_ == KnapsackType.Coin;
    }

    public virtual bool IsBasicCurrency()
    {
        return (type_ == KnapsackType.Coin || type_ == KnapsackType.Money || type_ == KnapsackType.Repute || type_ == KnapsackType.PhysicalPower || type_ == KnapsackType.ExpBook1 || type_ == KnapsackType.ExpBook3);
    }

    public virtual bool IsArmamentStepBook()
    {
        return KnapsackManager.GetInstance().GetItemGroupType(type_) == KnapsackGroupType.ArmamentStepBook;
    }

    public virtual string GetIcon()
    {
        // A super sailor whose data does not resolve to a sailor makes GetSailor return null here,
        // so that case falls back to the normal icon.
        return (IsSailorToken() || (IsSuperSailor() && GetSailor() != null)) ? GetSailor().GetIcon().ToString() : KnapsackManager.GetInstance().GetIcon(type_);
    }

    public virtual string GetRewardIcon()
    {
        return (IsSailorToken() || (IsSuperSailor() && GetSailor() != null)) ? GetSailor().GetIcon().ToString() : KnapsackManager.GetInstance().GetRewardIcon(type_);
    }

    public virtual string GetName()
    {
        if (IsSailorToken() || (IsSuperSailor() && GetSailor() != null))
        {
            SailorInfo sailor = GetSailor();
            // The sailor's star rating indexes the quality color list, and its localized name
            // fills the token label's format string.
            return NGUIUtility.GetTextWithColor(ColorsFactory.GetInstance().sailorQualityColors[sailor.GetStar()],
                string.Format(LanguageManager.GetInstance().GetText("dialog_label_sailor_token"), sailor.GetLocalName())
                );
        }

        return KnapsackManager.GetInstance().GetItemName(type_);
    }

    public virtual string GetDesc()
    {
        return KnapsackManager.GetInstance().GetItemDesc(type_);
    }

    public virtual int GetBoxType()
    {
        return boxType_;
    }

    public virtual bool IsSixSkillSlot()
    {
        return type_ == KnapsackType.SixSkillSlot;
    }
}
