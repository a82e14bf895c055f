/*
 * Holds one shop item, filled from a JSON object by Init and read back through virtual getters.
 * ShopController creates a shop row for each item and uses the ID, name and IAP id when buying.
 */
using System;

[Serializable]
public class GoodsInfo
{
    int id_;
    string name_;
    string desc_;
    float price_;
    int money_;
    int icon_;
    string iapId_;
    
    public virtual void Init(JsonValue jsonData)
    {
        // Each key is read and converted with no fallback. Until Init runs, every getter returns
        // its field's default, 0 or null.
        id_ = jsonData.Get("id").GetInt();
        name_ = jsonData.Get("name").GetString();
        desc_ = jsonData.Get("desc").GetString();
        price_ = jsonData.Get("price").GetFloat();
        money_ = jsonData.Get("money").GetInt();
        icon_ = jsonData.Get("icon").GetInt();
        iapId_ = jsonData.Get("iapId").GetString();
    }

    public virtual int GetID()
    {
        return id_;
    }

    public virtual string GetName()
    {
        return name_;
    }

    public virtual string GetDesc()
    {
        return desc_;
    }

    public virtual float GetPrice()
    {
        return price_;
    }

    public virtual int GetMoney()
    {
        return money_;
    }

    public virtual int GetIcon()
    {
        return icon_;
    }

    public virtual string GetIapId()
    {
        return iapId_;
    }
}
