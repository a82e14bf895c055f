/*
 * Queues notices and shows them one after another through the tip controllers. Each public Add or
 * Dec method wraps its argument in a WeakTip, enqueues it and calls Display, which starts the
 * chain only when none is running. NextTipCallback dequeues one tip, creates the matching
 * controller and passes itself back as that controller's callback, so each tip starts the next.
 * The chain stops when the queue is empty.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;

[Serializable]
public class WeakTipManager
{
    private Queue<WeakTip> currentQueue_;
    /// <summary>
    /// True while a chain of tips is running; stops Display from starting a second chain.
    /// </summary>
    private bool isDisplay_;
    /// <summary>
    /// Selects the fish-state knapsack panel instead of the normal one.
    /// </summary>
    private bool isFishState_;
    
    public WeakTipManager()
    {
        currentQueue_ = new Queue<WeakTip>();
    }

    [NonSerialized]
    private static WeakTipManager instance_;
    /// <summary>
    /// Creates the single shared instance on first use.
    /// </summary>
    public static WeakTipManager GetInstance()
    {
        if(instance_ == null)
        {
            instance_ = new WeakTipManager();
        }
        return instance_;
    }

    /// <summary>
    /// Drops pending tips and marks the manager idle, so the next tip added starts a new chain.
    /// </summary>
    public virtual void Clear()
    {
        currentQueue_.Clear();
        isDisplay_ = false;
    }

    //1: fish 0: land
    public virtual void SetIsFishState(bool isFishState)
    {
        isFishState_ = isFishState;
    }

    protected virtual void Display()
    {
        if(isDisplay_)         return;
        isDisplay_ = true;

        NextTipCallback();
    }

    public virtual void AddCoin(int val)
    {
        AddTip(new WeakTip(val, WeakTip.WeakType.AddCoin));
        Display();
    }

    public virtual void AddMoney(int val)
    {
        AddTip(new WeakTip(val, WeakTip.WeakType.AddMoney));
        Display();
    }

    public virtual void AddRepute(int val)
    {
        AddTip(new WeakTip(val, WeakTip.WeakType.AddRepute));
        Display();
    }

    public virtual void AddPhysicalPower(int val)
    {
        AddTip(new WeakTip(val, WeakTip.WeakType.AddEng));
        Display();
    }

    public virtual void DecCoin(int val)
    {
        AddTip(new WeakTip(val, WeakTip.WeakType.DecCoin));
        Display();
    }

    public virtual void DecMoney(int val)
    {
        AddTip(new WeakTip(val, WeakTip.WeakType.DecMoney));
        Display();
    }

    public virtual void DecRepute(int val)
    {
        AddTip(new WeakTip(val, WeakTip.WeakType.DecRepute));
        Display();
    }

    public virtual void DecPhysicalPower(int val)
    {
        AddTip(new WeakTip(val, WeakTip.WeakType.DecEng));
        Display();
    }

    public virtual void AddTipMessage(string val)
    {
        AddTip(new WeakTip(val, WeakTip.WeakType.Tip));
        Display();
    }

    public virtual void AddKnapsackItem(KnapsackItem k)
    {
        AddTip(new WeakTip(k, WeakTip.WeakType.AddKnapsackItem));
        Display();
    }

    public virtual void DecKnapsackItem(KnapsackItem k)
    {
        AddTip(new WeakTip(k, WeakTip.WeakType.DecKnapsackItem));
        Display();
    }

    public virtual void NextTipCallback()
    {
        // An empty queue ends the chain; the next Add or Dec call restarts it through Display.
        if(currentQueue_.Count <= 0)    
            isDisplay_ = false;
        else
        {
            WeakTip wi = currentQueue_.Dequeue();
            // Tip kinds go to the text panel, knapsack kinds to a knapsack panel chosen by the
            // fish state, and the remaining kinds (coin, money, repute, Eng) to the currency
            // panel.
            if(wi.GetWeakType() == WeakTip.WeakType.Tip)
                WeakTipController.Create(wi.GetDesc(), new CallbackWrapper(NextTipCallback));
            else if(wi.GetWeakType() == WeakTip.WeakType.AddKnapsackItem
                    || wi.GetWeakType() == WeakTip.WeakType.DecKnapsackItem)
            {
                if(isFishState_)
                    FishKnapsackTipController.Create(wi, new CallbackWrapper(NextTipCallback));
                else
                    KnapsackTipController.Create(wi, new CallbackWrapper(NextTipCallback));
            }
            else        
                CurrencyTipController.Create(wi, new CallbackWrapper(NextTipCallback));
        }
    }

    protected virtual void AddTip(WeakTip tip)
    {
        currentQueue_.Enqueue(tip);
    }

    /// <summary>
    /// Adapts an Action to ICallable so that controllers can call back into the manager; the
    /// arguments are ignored and null is returned.
    /// </summary>
    private class CallbackWrapper : ICallable
    {
        private readonly Action action_;

        public CallbackWrapper(Action action)
        {
            action_ = action;
        }

        public object Call(object[] args)
        {
            action_();
            return null;
        }
    }
} // WeakTipManager
