/*
 * Holds what a task gives and takes: integer currency amounts and exp, their cost counterparts,
 * and lists of KnapsackItem for reward and cost items. Init reads a server JSON object whose
 * rewardInfo and costInfo fields are arrays. InitWithConfig reads config data in which those
 * fields are JSON text that is parsed first. The query methods search the reward items by
 * KnapsackType and return zero, false or null when a type is absent.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;
using Boo.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class RewardInfo
{
    [NonSerialized]
    private const string REWARDINFO_JSON_FORMAT = "{{\"root\":{0}}}";
    private int exp_;
    private int coin_;
    private int money_;
    private int repute_;
    private int physicalPower_;
    private int costCoin_;
    private int costMoney_;
    private int costRepute_;
    private int costPp_;
    /// <summary>
    /// Each Init call appends to these lists rather than replacing them.
    /// </summary>
    protected List<KnapsackItem> item_ = new List<KnapsackItem>();
    protected List<KnapsackItem> costItem_ = new List<KnapsackItem>();

    public virtual void Init(JsonValue jsonData)
    {
        this.InitHandler(jsonData, false);
    }

    public virtual void InitWithConfig(JsonValue jsonData)
    {
        this.InitHandler(jsonData, true);
    }

    private void InitHandler(JsonValue jsonData, bool isConfig)
    {
        // Every amount is read with GetInt from the add- and cost- keys of the same object.
        this.coin_ = jsonData.Get("addCoin").GetInt();
        this.money_ = jsonData.Get("addMoney").GetInt();
        this.repute_ = jsonData.Get("addRepute").GetInt();
        this.physicalPower_ = jsonData.Get("addPp").GetInt();
        this.exp_ = jsonData.Get("addExp").GetInt();
        this.costCoin_ = jsonData.Get("costCoin").GetInt();
        this.costMoney_ = jsonData.Get("costMoney").GetInt();
        this.costRepute_ = jsonData.Get("costRepute").GetInt();
        this.costPp_ = jsonData.Get("costPp").GetInt();
        JsonValue rewardJson = null;
        // With isConfig, the field holds a JSON string that JsonUtility.ToObjectFromJS parses.
        // Otherwise the field is used as it stands.
        rewardJson = !isConfig ? jsonData.Get("rewardInfo") : JsonUtility.ToObjectFromJS(jsonData.Get("rewardInfo").GetString());
        // A null or JSON-null value leaves the list empty. Each array element becomes one
        // KnapsackItem, kept in array order.
        if ((rewardJson != null && !rewardJson.IsNull()))
        {
            for (int i = 0; i < rewardJson.GetLength(); i++)
            {
                KnapsackItem add = new KnapsackItem();
                add.Init(rewardJson.Get(i));
                this.item_.Add(add);
            }
        }
        JsonValue costJson = null;
        costJson = !isConfig ? jsonData.Get("costInfo") : JsonUtility.ToObjectFromJS(jsonData.Get("costInfo").GetString());
        if ((costJson != null && !costJson.IsNull()))
        {
            for (int j = 0; j < costJson.GetLength(); j++)
            {
                KnapsackItem item = new KnapsackItem();
                item.Init(costJson.Get(j));
                this.costItem_.Add(item);
            }
        }
    }

    /// <summary>
    /// True when any currency amount, exp or reward item is present. Cost amounts and cost items
    /// are not considered.
    /// </summary>
    public virtual bool HasReward()
    {
        bool flag = this.HasCurrency();
        if (!flag)
        {
            flag = this.GetExp() > 0;
        }
        if (!flag)
        {
            flag = this.item_.Count > 0;
        }
        return flag;
    }

    public virtual bool HasCurrency()
    {
        // Only positive amounts count, and the checks stop at the first one. For example, coin 0
        // and money 5 return true without reading repute. Exp is not part of this check.
        bool flag = this.GetCoin() > 0;
        if (!flag)
        {
            flag = this.GetMoney() > 0;
        }
        if (!flag)
        {
            flag = this.GetRepute() > 0;
        }
        if (!flag)
        {
            flag = this.GetPhysicalPower() > 0;
        }
        return flag;
    }

    public virtual void SetExp(int val)
    {
        this.exp_ = val;
    }

    public virtual int GetExp()
    {
        return this.exp_;
    }

    public virtual void SetCoin(int val)
    {
        this.coin_ = val;
    }

    public virtual int GetCoin()
    {
        return this.coin_;
    }

    public virtual void SetMoney(int val)
    {
        this.money_ = val;
    }

    public virtual int GetMoney()
    {
        return this.money_;
    }

    public virtual void SetRepute(int val)
    {
        this.repute_ = val;
    }

    public virtual int GetRepute()
    {
        return this.repute_;
    }

    public virtual int GetSmallExpBook()
    {
        // Gives the count of the first ExpBook1 item, or 0 when there is none.
        KnapsackItem item = this.GetItem(KnapsackType.ExpBook1);
        return ((item != null) ? item.GetNum() : 0);
    }

    public virtual int GetLargeExpBook()
    {
        KnapsackItem item = this.GetItem(KnapsackType.ExpBook3);
        return ((item != null) ? item.GetNum() : 0);
    }

    public virtual void SetPhysicalPower(int val)
    {
        this.physicalPower_ = val;
    }

    public virtual int GetPhysicalPower()
    {
        return this.physicalPower_;
    }

    public virtual int GetCostCoin()
    {
        return this.costCoin_;
    }

    public virtual int GetCostMoney()
    {
        return this.costMoney_;
    }

    public virtual int GetCostRepute()
    {
        return this.costRepute_;
    }

    public virtual int GetCostPp()
    {
        return this.costPp_;
    }

    public virtual bool HasExtraItems()
    {
        return (this.item_.Count > 0);
    }

    public virtual bool HasCostExtraItems()
    {
        return (this.costItem_.Count > 0);
    }

    public virtual List<KnapsackItem> GetItems()
    {
        // Returns the live list, not a copy, so changes made by a caller affect this reward.
        return this.item_;
    }

    public virtual List<KnapsackItem> GetCostItems()
    {
        return this.costItem_;
    }

    public virtual int GetTokenSailorNum()
    {
        KnapsackItem item = this.GetItem(KnapsackType.SailorToken);
        return ((item != null) ? item.GetNum() : 0);
    }

    public virtual SailorInfo GetTokenSailor()
    {
        KnapsackItem item = this.GetItem(KnapsackType.SailorToken);
        // Uses the first SailorToken item. HasSailorToken tells whether one exists.
        return item.GetSailor();
    }

    public virtual SailorInfo GetAdvancedSailor()
    {
        KnapsackItem item = this.GetItem(KnapsackType.SuperSailor);
        return item.GetSailor();
    }

    public virtual int GetNormalSailorCount()
    {
        KnapsackItem item = this.GetItem(KnapsackType.Sailor);
        return ((item != null) ? item.GetNum() : 0);
    }

    public virtual List<KnapsackItem> GetCurrencyItem()
    {
        // Builds a new list of the reward items whose type counts as currency. A caller may change
        // that list without touching item_.
        List<KnapsackItem> currencyItems = new List<KnapsackItem>();
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.item_);
        while (enumerator.MoveNext())
        {
            KnapsackItem item = (KnapsackItem)RuntimeServices.Coerce(enumerator.Current, typeof(KnapsackItem));
            if (this.IsCurrencyKnapsackType(item.GetItemType()))
            {
                currencyItems.Add(item);
                UnityRuntimeServices.Update(enumerator, item);
            }
        }
        return currencyItems;
    }

    public virtual bool HasAdvancedSailor()
    {
        KnapsackItem item = this.GetItem(KnapsackType.SuperSailor);
        return (item != null);
    }

    public virtual bool HasSailorToken()
    {
        KnapsackItem item = this.GetItem(KnapsackType.SailorToken);
        return (item != null);
    }

    public virtual bool HasNormalSailor()
    {
        return (this.GetNormalSailorCount() > 0);
    }

    /// <summary>
    /// A linear search that returns the first matching item, or null when none matches. A second
    /// item of the same type is never reached by the getters that use it.
    /// </summary>
    public virtual KnapsackItem GetItem(KnapsackType t)
    {
        KnapsackItem item = null;
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.item_);
        while (enumerator.MoveNext())
        {
            KnapsackItem candidate = (KnapsackItem)RuntimeServices.Coerce(enumerator.Current, typeof(KnapsackItem));
            if (candidate.GetItemType() == t)
            {
                item = candidate;
                UnityRuntimeServices.Update(enumerator, candidate);
                break;
            }
        }
        return item;
    }

    private bool IsCurrencyKnapsackType(KnapsackType type)
    {
        // Exp counts as currency here, although HasCurrency does not read exp_.
        return ((((((type == KnapsackType.Coin) || (type == KnapsackType.Repute)) || (type == KnapsackType.Money)) || (type == KnapsackType.PhysicalPower)) || (type == KnapsackType.Exp)) ? true : false);
    }
}
