/*
 * Holds a map node's position, list index and display state. The state defaults to locked until
 * one of the type setters changes it.
 */
using UnityEngine;

[System.Serializable]
public class MapNode 
{
    protected float x_;
    protected float y_;

    protected MapNodeType type_;

    protected int index_;

    public MapNode()
    {
        type_ = MapNodeType.@lock;
    }

    public virtual void  Init ( JsonValue jsonData )
    {
        // Only the position is read from JSON; the index and state are set through their own
        // setters.
        SetX(jsonData.Get("mapX").GetFloat());
        SetY(jsonData.Get("mapY").GetFloat());
    }

    public virtual void SetX ( float val )
    {
        x_ = val;
    }

    public virtual float  GetX ()
    {
        return x_;
    }

    public virtual void SetY ( float val )
    {
        y_ = val;
    }

    public virtual float  GetY ()
    {
        return y_;
    }

    public virtual void SetIndex ( int val )
    {
        index_ = val;
    }

    public virtual int  GetIndex ()
    {
        return index_;
    }

    /// <summary>
    /// Each type setter replaces the previous state, so the Is checks reflect only the last setter
    /// called.
    /// </summary>
    public virtual void  SetFightType ()
    {
        type_ = MapNodeType.fight;
    }

    public virtual void SetLockType ()
    {
        type_ = MapNodeType.@lock;
    }

    public virtual void SetClearedType ()
    {
        type_ = MapNodeType.cleared;
    }

    public virtual bool  IsFight   ()
    {
        return MapNodeType.fight == type_;
    }

    public virtual bool  IsLock   ()
    {
        return MapNodeType.@lock == type_;
    }

    public virtual bool  IsCleared ()
    {
        return MapNodeType.cleared == type_;
    }

    public virtual string GetPrefab ()
    {
        return string.Empty;
    }

    public virtual string GetGameObjectId ()
    {
        return string.Empty;
    }
}
