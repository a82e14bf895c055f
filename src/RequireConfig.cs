/*
 * Holds one purchase requirement read from JSON: currency type and amount, level, VIP level, story
 * id and a sort order. CompareTo orders entries by order_ in ascending order.
 */
using System;

// 购买道具配置
[Serializable]
public class RequireConfig : System.IComparable {
    public int id_;
    public MoneyType moneyType_;
    public int moneyCount_;
    public int limitLevel_;
    public int vipLevel_;
    public int storyId_;
    public int order_;

    public virtual void Init(JsonValue requireJson)
    {
        id_ = requireJson.Get("id").GetInt();
        order_ = requireJson.Get("order").GetInt();
        // The currency type is stored as the MoneyType enum value for its number.
        moneyType_ = (MoneyType)requireJson.Get("currencyType").GetInt();
        moneyCount_ = requireJson.Get("currency").GetInt();
        limitLevel_ = requireJson.Get("level").GetInt();
        vipLevel_ = requireJson.Get("vipLevel").GetInt();
        storyId_ = requireJson.Get("storyId").GetInt();
    }

    public int CompareTo(object other)
    {
        // A null or non-RequireConfig argument compares as equal, returning 0.
        RequireConfig o = other as RequireConfig;
        if (o == null)
        {
            return 0;
        }
        if (order_ < o.order_)
        {
            return -1;
        }
        else if (order_ == o.order_)
        {
            return 0;
        }
        else{
            return 1;
        }
    }
}
