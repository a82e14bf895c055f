/*
 * Keeps the client's copy of the player's current convoy: the escorted candidate, the end time,
 * the robbed flag, the win count and the inspire count. FetchPlayer and FetchInfo fill it from a
 * server reply, ConvoyStart sets the candidate and end time locally, and the three state queries
 * work out the convoy's phase from the candidate and the game clock.
 */
using System;

[Serializable]
public class ConvoyInfo
{
    /// <summary>
    /// CONVOY_PLAYER_KEY and CONVOY_INFO_KEY hold the same string, so FetchPlayer and FetchInfo
    /// read the same JSON object.
    /// </summary>
    [NonSerialized]
    public const string CONVOY_PLAYER_KEY = "convoyInfo";
    [NonSerialized]
    public const string CONVOY_INFO_KEY = "convoyInfo";
    [NonSerialized]
    public const string END_TIME_KEY = "convoyEndTime";
    [NonSerialized]
    public const string HAS_ROB_KEY = "result";
    [NonSerialized]
    public const string SUCCESS_COUNT_KEY = "successCount";
    [NonSerialized]
    public const string INSPIRE_COUNT_KEY = "inspireCount";
    
    long endTime_;
    // 被打劫过 状态
    bool hasRob_;
    // 成功押镖次数
    int successCount_;
    int inspireCount_;
    ConvoyAbilityInfo convoyPlayer_;

    #region fetch from network
    /// <summary>
    /// Returns with nothing changed when the key is null; a missing end time keeps the previous
    /// endTime_.
    /// </summary>
    public virtual void FetchPlayer(JsonValue json)
    {
        if (json.Get(CONVOY_PLAYER_KEY).IsNull())
        {
            return;
        }

        this.convoyPlayer_ = new ConvoyAbilityInfo();
        this.convoyPlayer_.Init(json.Get(CONVOY_PLAYER_KEY));

        if (!json.Get(END_TIME_KEY).IsNull())
        {
            endTime_ = json.Get(END_TIME_KEY).GetLong();
        }
    }

    public virtual void FetchInfo(JsonValue json)
    {
        if (json.Get(CONVOY_INFO_KEY).IsNull())
        {
            return ;
        }
        JsonValue convoyJson = json.Get(CONVOY_PLAYER_KEY);
        // Any value above 0 marks the convoy as robbed.
        this.hasRob_ =  convoyJson.Get(HAS_ROB_KEY).GetInt() > 0 ? true : false ;
        this.successCount_ = convoyJson.Get(SUCCESS_COUNT_KEY).GetInt();
        this.inspireCount_ = convoyJson.Get(INSPIRE_COUNT_KEY).GetInt();
    }
    #endregion
    public virtual void ConvoyStart(ConvoyAbilityInfo convoyAbilityInfo, long endTime)
    {
        this.convoyPlayer_ = convoyAbilityInfo;
        this.endTime_ = endTime;
    }

    #region state query
    /// <summary>
    /// The three queries split all cases: no candidate means closed; a candidate that was robbed or
    /// whose end time is before now means finished; any other candidate means started.
    /// </summary>
    public virtual bool IsClose()
    {
        return this.convoyPlayer_ == null ;
    }

    public virtual bool IsStart()
    {
        return !(this.convoyPlayer_ == null || this.IsFinish() );
    }

    /// <summary>
    /// Being robbed ends the convoy early; an end time equal to the current time does not count as
    /// finished yet.
    /// </summary>
    public virtual bool IsFinish()
    {
        return this.convoyPlayer_ != null && (this.hasRob_ == true || (this.endTime_ < GameManager.GetInstance().GetCurrentTime()));
    }
    #endregion

    public virtual long GetEndTime()
    {
        return this.endTime_;
    }

    public virtual int GetSuccessCount()
    {
        return 	this.successCount_;
    }

    public virtual int GetInspireCount()
    {
        return this.inspireCount_;
    }

    public virtual void SetInspireCount(int inspireCount)
    {
        this.inspireCount_ = inspireCount;
    }

    public virtual bool hasRob()
    {
        return this.hasRob_ ;
    }

    public virtual ConvoyAbilityInfo GetPlayer()
    {
        return this.convoyPlayer_;
    }

}
