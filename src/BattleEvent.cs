/*
 * Holds one entry of a battle log. It is read once from its JSON object and then exposed only
 * through read-only getters, so nothing changes it after construction.
 */
using UnityEngine;
using System;

[Serializable]
public class BattleEvent
{
    private BattleLogType type_;

    private int skill_;

    private int target_;

    private int hp_;

    private bool isDodge_;

    private bool isCrit_;

    private int cast_;

    private int testHp_;

    private int turnCount_;

    /// <summary>
    /// The type, skill and target keys are read directly, while the other keys fall back to
    /// defaults when absent. The dodge and crit flags are true for any positive number, so 2 counts
    /// as a dodge and 0 or -1 does not.
    /// </summary>
    public BattleEvent(JsonValue eventJson)
    {
        type_ = (BattleLogType)eventJson.Get("type").GetInt();
        skill_ = eventJson.Get("skill").GetInt();
        target_ = eventJson.Get("target").GetInt();
        hp_ = JsonUtility.GetInt(eventJson, "hp", 0);
        isDodge_ = JsonUtility.GetInt(eventJson, "dodge", 0) > 0;
        isCrit_ = JsonUtility.GetInt(eventJson, "crit", 0) > 0;
        cast_ = JsonUtility.GetInt(eventJson, "cast", 0);
        testHp_ = JsonUtility.GetInt(eventJson, "testHp", 0);
        // A missing turnCount yields -1 rather than the 0 used for the other optional keys.
        turnCount_ = JsonUtility.GetInt(eventJson, "turnCount", -1);
    }

    public virtual BattleLogType GetLogType()
    {
        return type_;
    }

    public virtual int GetSkill()
    {
        return skill_;
    }

    public virtual int GetTarget()
    {
        return target_;
    }

    public virtual int GetCast()
    {
        return cast_;
    }

    public virtual int GetHpHurt()
    {
        return hp_;
    }

    public virtual bool IsDodge()
    {
        return isDodge_;
    }

    public virtual bool IsCrit()
    {
        return isCrit_;
    }

    public virtual int GetTestHp()
    {
        return testHp_;
    }

    public virtual int GetTurnCount()
    {
        return turnCount_;
    }
}
