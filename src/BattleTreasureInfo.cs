/*
 * Holds a treasure's id and turn index, both set by Init. BattleTreasureBehavior sends the id in
 * its open request.
 */
using System;
[Serializable]
public class BattleTreasureInfo
{
    private string id_;
    private int turnIndex_;
    public BattleTreasureInfo()
    {
    }

    public virtual void Init(string id, int turnIndex)
    {
        turnIndex_ = turnIndex;
        id_ = id;
    }

    public virtual string GetId()
    {
        return id_;
    }

    public virtual int GetTurnIndex()
    {
        return turnIndex_;
    }
}
