/*
 * Holds the settings and outcome flags of one battle. The constructor stores the source type and
 * report JSON and reads the win flag from the report. It also marks guide and friend battles as
 * videos. NewBattle resets the first-attack and last-attack flags between rounds, but leaves
 * isWin_ and isLastGame_ unchanged.
 */
using System;
using UnityEngine;
using Boo.Lang;

/// <summary>
/// Battle params.
/// 战斗参数
/// </summary>
[System.Serializable]
public class BattleParams
{
    public BattleSourceType battleSourceType_;  // 战斗来源类型

    public bool isVideo_;                       // 是否是录像
    public bool isRevert_;                      // 是否恢复体力白金

    // 参数
    public JsonValue leaderJson_;			    // 英雄的数据 没什么用
    public JsonValue battleData_;               // 战报数据
    // 战斗结果
    public bool isWin_;                         // 胜利方 false失败 true胜利
    public bool isFirstField_;                  // 是否是第一攻，　自己总是第一攻
    public bool isLastAttackWin_;               // 攻击是否取的胜利
    public bool isLastGame_;                    //是否是最后一场生死战

    public BattleParams(BattleSourceType battleSourceType, JsonValue battleDataJson)
    {
        battleSourceType_ = BattleSourceType.arena;
        isFirstField_ = true;
        battleSourceType_ = battleSourceType;
        battleData_ = battleDataJson;
        // The report must have an "isWin" field, since GetInt is called on it directly. A value of
        // 1 is a win, and 0 or below is a loss.
        isWin_ = (battleData_.Get("isWin").GetInt() > 0);//引导关需要写死1

        // Every other source type leaves isVideo_ at its default of false.
        switch(battleSourceType_)
        {
        case BattleSourceType.guide:        // 引导关
        case BattleSourceType.friend:       // 好友战斗录像
            isVideo_ = true;
            break;
        }
    }

    /// <summary>
    /// 新的一场战斗
    /// </summary>
    public virtual void NewBattle()
    {
        isFirstField_ = true;
        isLastAttackWin_ = false;
        isLastAttackWin_ = false;
    }

    public virtual bool IsInStory()
    {
        return battleSourceType_ == BattleSourceType.story;
    }

    public virtual bool IsGuide()
    {
        return battleSourceType_ == BattleSourceType.guide;
    }

    public virtual bool IsTreasure()
    {
        return battleSourceType_ == BattleSourceType.treasure;
    }

}
