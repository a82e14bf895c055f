/*
 * Holds one cabin type's value rows keyed by level. AddValue logs a duplicate level and lets the
 * later row replace the earlier one.
 */
using System;
using System.Collections.Generic;
using Boo.Lang;

/**
 * 建筑类型集合类
 */
[Serializable]
public class CabinValueConfigList
{
    public int type_;
    public Dictionary<int, CabinValueConfig> values_;

    public CabinValueConfigList()
    {
        this.values_ = new Dictionary<int, CabinValueConfig>();
    }

    public virtual void AddValue(CabinValueConfig cabinValue)
    {
        if (this.values_.ContainsKey(cabinValue.level_))
        {
            UnityEngine.Debug.Log("Duplicate: " + cabinValue.type_ + " level is " + cabinValue.level_);
        }
        this.values_[cabinValue.level_] = cabinValue;
    }
}
