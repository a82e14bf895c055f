/*
 * Wraps one server message: Init reads its numeric type and keeps the whole JSON object, and the
 * Is* methods classify it for MessageManager. LevelUp and BuyMoney are dialogs, ArenaInfo and
 * ArenaReward are tips, and the rest belong to neither group. GetContent builds the tip text.
 */
using System;
using UnityEngine;

[System.Serializable]
public class MsgInfo
{
    [System.Serializable]
    public enum MsgType
    {
        System = 0,
        ArenaInfo = 1,
        ArenaReward = 2,
        BuyMoney = 3,
        Friend = 4,
        
        LevelUp = 10000,
    }
    
    protected MsgType type_;
    protected JsonValue data_;
    
    public virtual void Init(JsonValue jsonData)
    {
        // Any integer is cast, so an unknown type gives a value outside the named members that is
        // neither tip nor dialog.
        type_ = (MsgType)jsonData.Get("type").GetInt();
        data_ = jsonData;
    }
    
    public virtual string GetContent()
    {
        string msg = string.Empty;
        switch (type_)
        {
            case MsgType.ArenaInfo:
            string tempStr = null;
            // Ranks above 1000 are capped in the text: 1500 shows "1000+", while 42 shows "42".
            if (data_.Get("targetRank").GetInt() > 1000)
                tempStr = "1000+";
            else
                tempStr = data_.Get("targetRank").GetInt().ToString();
            msg = string.Format(LanguageManager.GetInstance().GetText("dialog_tip_message_arena_info_notify"),
                data_.Get("battleName").GetString(), tempStr);
            break;
            case MsgType.ArenaReward:
            msg = LanguageManager.GetInstance().GetText("dialog_tip_message_arena_reward_notify");
            break;
        }
        // Types other than the two tips return the empty string.
        return msg;
    }
    
    public virtual bool IsDialog()
    {
        return MsgType.LevelUp == type_
            || MsgType.BuyMoney == type_;
    }
    
    public virtual bool IsTip()
    {
        return MsgType.ArenaInfo == type_
            || MsgType.ArenaReward == type_;
    }
    
    public virtual bool IsLevelUp()
    {
        return MsgType.LevelUp == type_;
    }
    
    public virtual bool IsBuyMoney()
    {
        return MsgType.BuyMoney == type_;
    }
    
    public virtual JsonValue GetData()
    {
        return data_;
    }
}
