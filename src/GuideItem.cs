/// <summary>
/// Holds one guide step read from JSON. Init copies each field from a keyed object, the getters
/// hand points, box size, event id and direction to the guide panels, and the Is methods test the
/// step's action code. The drag panel uses the points as local positions. The event id is a wait in
/// seconds for the delay panel but a command id for the event handler.
/// </summary>
public class GuideItem
{
    /// <summary>
    /// The values are the integers stored in the JSON action field, so renumbering a member changes
    /// which stored steps match it.
    /// </summary>
    public enum GuideAction
	{
        ActionTalk = 0, // 单击文字
        ActionTouch = 1, // 点击指定格子
        ActionDrag = 2, // 手指拖动格子
        ActionDelay = 3, //等待

        ActionSpeedUp = 50, //加速交易时引导
        ActionCollectCoin = 51, //收获金币时引导
        ActionSelectCabin = 52, //选择舱位

        ActionGetRewardForTranscript = 98, //交易所领取船票

        ActionGetReward = 99, //点击领取奖励

        ActionAutoRunCMD = 100, //自动运行CMD
        ActionPause = 101, //暂停
        ActionPlay = 102,  //播放
        ActionWaitNet = 103, //等待网络
        ActionWaitNetSuccess = 104, //等待网络结束

        ActionCloseAllWin = 998, //关闭所有窗口
        ActionRelocateCamera = 999, //重定位摄像机
        ActionPlayBattle = 1000, //播放战斗
    };

    /// <summary>
    /// Stored as 0 to 3 in declaration order, which is the integer GetDirection returns. For
    /// example, RightDown gives 2.
    /// </summary>
    public enum IndicatorDirection 
    {
        LeftUp,
        RightUp,
        RightDown,
        LeftDown
    };

    private int id_;
    private int level_;
    private GuideAction action_;
    private string desc_;
    private float aPointX_;
    private float aPointY_;
    private float bPointX_;
    private float bPointY_;
    private float boxWidth_;
    private float boxHeight_;
    private int eventId_;
    private IndicatorDirection direction_;
    private int transactionId_;

    //初始化
    public virtual void Init (JsonValue jsonData)
	{
        id_ = jsonData.Get("id").GetInt();
        level_ = jsonData.Get("level").GetInt();
        // The cast accepts any integer. A code that is not listed is kept as is, and every Is
        // method then returns false for it.
        action_ = (GuideAction)jsonData.Get("action").GetInt();
        desc_ = jsonData.Get("desc").GetString();
        aPointX_ = jsonData.Get("aPointX").GetFloat();
        aPointY_ = jsonData.Get("aPointY").GetFloat();
        bPointX_ = jsonData.Get("bPointX").GetFloat();
        bPointY_ = jsonData.Get("bPointY").GetFloat();
        boxWidth_ = jsonData.Get("boxWidth").GetFloat();
        boxHeight_ = jsonData.Get("boxHeight").GetFloat();
        eventId_ = jsonData.Get("eventId").GetInt();
        // The direction uses the same unchecked cast, so GetDirection can return a value outside 0
        // to 3.
        direction_ = (IndicatorDirection)jsonData.Get("direction").GetInt();
        transactionId_ = jsonData.Get("transactionId").GetInt();
    }

    public virtual int GetID (){
        return id_;
    }

    public virtual int GetLevel (){
        return level_;
    }

    /// <summary>
    /// desc_ holds a text key that is looked up on every call, so the result is whatever
    /// LanguageManager returns at call time.
    /// </summary>
    public virtual string GetLocalDesc (){
        return LanguageManager.GetInstance().GetText(desc_);
    }

    public virtual float GetAPointX (){
        return aPointX_;
    }

    public virtual float GetAPointY (){
        return aPointY_;
    }

    public virtual float GetBPointX (){
        return bPointX_;
    }

    public virtual float GetBPointY (){
        return bPointY_;
    }

    public virtual float GetBoxWidth (){
        return boxWidth_;
    }

    public virtual float GetBoxHeight (){
        return boxHeight_;
    }

    public virtual int GetTransactionId (){
        return transactionId_;
    }

    /// <summary>
    /// Returns true when the step is a touch, speed-up, select-cabin or collect-coin action. Each
    /// check runs only if the earlier ones failed. For example, action 51 fails the first three
    /// checks and matches collect coin.
    /// </summary>
    public virtual bool IsClick (){
        bool isClick = IsTouchAction();
        if (!isClick)
            isClick = IsSpeedUpAction();
        if (!isClick)
            isClick = IsSelectCabinAction();
        if (!isClick)
            isClick = IsCollectCoinAction();
        return isClick;
    }

    public virtual bool IsTalkAction (){
        return action_ == GuideAction.ActionTalk;
    }

    public virtual bool IsTouchAction (){
        return action_ == GuideAction.ActionTouch;
    }

    public virtual bool IsDragAction (){
        return action_ == GuideAction.ActionDrag;
    }

    public virtual bool IsGetRewardAction (){
        return action_ == GuideAction.ActionGetReward;
    }

    public virtual bool IsSpeedUpAction (){
        return action_ == GuideAction.ActionSpeedUp;
    }

    public virtual bool IsSelectCabinAction (){
        return action_ == GuideAction.ActionSelectCabin;
    }

    public virtual bool IsCollectCoinAction (){
        return action_ == GuideAction.ActionCollectCoin;
    }

    //交易所中接受船票
    public virtual bool IsGetRewardForTranscriptAction (){
        return action_ == GuideAction.ActionGetRewardForTranscript;
    }

    public virtual bool IsAutoRunCMDAction (){
        return action_ == GuideAction.ActionAutoRunCMD;
    }

    public virtual bool IsPauseAction (){
        return action_ == GuideAction.ActionPause;
    }

    public virtual bool IsPlayAction (){
        return action_ == GuideAction.ActionPlay;
    }

    public virtual bool IsWaitNetAction (){
        return action_ == GuideAction.ActionWaitNet;
    }

    public virtual bool IsWaitNetSuccessAction (){
        return action_ == GuideAction.ActionWaitNetSuccess;
    }

    public virtual bool IsDelayAction (){
        return action_ == GuideAction.ActionDelay;
    }

    public virtual bool IsCloseAllWinAction (){
        return action_ == GuideAction.ActionCloseAllWin;
    }

    public virtual bool IsRelocateCameraAction (){
        return action_ == GuideAction.ActionRelocateCamera;
    }

    public virtual bool IsPlayBattleAction (){
        return action_ == GuideAction.ActionPlayBattle;
    }

    public virtual int GetDirection (){
        return (int)direction_;
    }

    public virtual int GetEventId (){
        return eventId_;
    }
}
