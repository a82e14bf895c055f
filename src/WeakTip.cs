/*
 * Holds one queued notice: its kind plus one payload, which is an int amount, a text or a knapsack
 * item depending on the constructor used. The other payload fields keep their defaults of 0 or
 * null.
 */
using UnityEngine;
using System;

[Serializable]
public class WeakTip
{
    private int value_;
    private WeakType tipType_;
    private string      desc_;
    private KnapsackItem item_;

    [Serializable]
    public enum WeakType
    {
        /// <summary>
        /// WeakTipManager's methods create every kind except None; Tip carries text, knapsack kinds
        /// carry an item and the rest carry an amount.
        /// </summary>
        None = 0, 
        AddCoin = 1,
        AddMoney = 2,
        AddRepute = 3,
        AddEng = 4,
        DecCoin = 5,
        DecMoney = 6,
        DecRepute = 7,
        DecEng = 8,
        Tip = 9,
        AddKnapsackItem = 10,
        DecKnapsackItem = 11,
    }

    public WeakTip(int val, WeakType weakType)
    {
        value_ = val;
        tipType_ = weakType;
    }

    public WeakTip(string val, WeakType weakType)
    {
        desc_ = val;
        tipType_ = weakType;
    }

    public WeakTip(KnapsackItem val, WeakType weakType)
    {
        item_ = val;
        tipType_ = weakType;
    }

    public virtual int GetVal() { return value_; }
    public virtual string GetDesc() { return desc_; }
    public virtual WeakType GetWeakType() { return tipType_; }
    public virtual void SetKnapsackItem(KnapsackItem k) { item_ = k; }
    public virtual KnapsackItem GetKnapsackItem() { return item_; }
}
