/*
 * Reads a convoy entry from JSON on top of AbilityInfo's own fields. It takes the user id, the
 * coin reward and the nobility, and builds a RewardInfo from the same JSON. GetStar and
 * GetNobility both return the nobility.
 */
using System;
[Serializable]
public class ConvoyAbilityInfo : AbilityInfo
{
    protected string userId_;
    protected int rewardCoin_;
    protected int nobility_;
    protected RewardInfo rewardInfo_;
    public ConvoyAbilityInfo()
    {
    }

    public override void Init(JsonValue json)
    {
        base.Init(json);
        userId_ = json.Get("gpId").GetString();
        rewardCoin_ = json.Get("addCoin").GetInt();
        // Falls back to "nobilityLevel" when "nobility" is null in the JSON.
        if (json.Get("nobility").IsNull())
        {
            nobility_ = json.Get("nobilityLevel").GetInt();
        }
        else
        {
            nobility_ = json.Get("nobility").GetInt();
        }
        rewardInfo_ = new RewardInfo();
        rewardInfo_.Init(json);
    }

    public override string GetUserId()
    {
        return userId_;
    }

    public override int GetStar()
    {
        return nobility_;
    }

    public virtual RewardInfo GetRewardInfo()
    {
        return rewardInfo_;
    }

    public virtual int GetRewardCoin()
    {
        return rewardCoin_;
    }

    public virtual int GetNobility()
    {
        return nobility_;
    }
}
