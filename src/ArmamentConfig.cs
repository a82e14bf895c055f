/*
 * Holds one armament entry read from a JSON object: id, step, name, icon, next id, a list of
 * upgrade items, and a quality derived from the id. Init must run before the getters return
 * meaningful values.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ArmamentConfig {
    [NonSerialized]
    private const string UPGRADEINFO_JSON_FORMAT = "{{\"root\":{0}}}";
    private int id_;
    private int step_;
    private string name_;
    private int icon_;
    private int nextId_;
    private List<KnapsackItem> upgradeItems_ = new List<KnapsackItem>();
    private ArmamentQuality quality_;
    public virtual void Init ( JsonValue jsonData  )
    {
        id_ = jsonData.Get("id").GetInt();
        step_ = jsonData.Get("step").GetInt();
        name_ = jsonData.Get("name").GetString();
        icon_ = jsonData.Get("icon").GetInt();
        nextId_ = jsonData.Get("nextId").GetInt();
        // upgradeInfo arrives as a string that holds JSON, so it is parsed separately. A missing
        // or null result leaves the upgrade list empty.
        JsonValue upgradeInfo = JsonUtility.ToObjectFromJS(jsonData.Get("upgradeInfo").GetString());
        if (upgradeInfo != null && !upgradeInfo.IsNull())
        {
            int i;
            for (i = 0; i < upgradeInfo.GetLength(); i += 1)
            {
                KnapsackItem knapsackItem = new KnapsackItem();
                knapsackItem.Init(upgradeInfo.Get(i));
                upgradeItems_.Add(knapsackItem);
            }
        }
        // Integer division keeps the tens part of the id, e.g. id 23 gives quality 2.
        quality_ = (ArmamentQuality)(id_ / 10);
    }

    public virtual int GetID ()
    {
        return id_;
    }

    public virtual int GetStep ()
    {
        return step_;
    }

    public virtual string GetName ()
    {
        return name_;
    }

    public virtual string GetLocalName ()
    {
        // The stored name serves as the key for the language text lookup.
        return LanguageManager.GetInstance().GetText(GetName());
    }

    public virtual int GetIcon ()
    {
        return icon_;
    }

    public virtual int GetNextId ()
    {
        return nextId_;
    }

    public virtual string GetKey ()
    {
        // Builds the key with level 0.
        return ArmamentUtility.GetKey(id_, step_, 0);
    }

    public virtual List<KnapsackItem> GetUpgradeItems ()
    {
        return upgradeItems_;
    }

    public virtual ArmamentQuality GetQuality ()
    {
        return quality_;
    }
}
