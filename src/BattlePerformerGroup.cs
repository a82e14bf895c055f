/*
 * A composite BattlePerformer that forwards each call to every added performer in the order they
 * were added, so the battle can drive several performers as one. IsPerformFinish reports finished
 * only when every member does, and it stops at the first unfinished one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class BattlePerformerGroup : BattlePerformer {
    private List<BattlePerformer> battlePerformerList_;

    public BattlePerformerGroup() {
        battlePerformerList_ = new List<BattlePerformer>();
    }

    /// <summary>
    /// There is no null or duplicate check, so a performer added twice receives every call twice.
    /// </summary>
    virtual public void AddBattlePerformer(BattlePerformer battlePerformer) {
        battlePerformerList_.Add(battlePerformer);
    }

    public virtual void Cast(BattleEvent battleEvent) {
        foreach (BattlePerformer performer in battlePerformerList_)
            performer.Cast(battleEvent);
    }

    public virtual void PlayBuff(BattleEvent battleEvent) {
        foreach (BattlePerformer performer in battlePerformerList_)
            performer.PlayBuff(battleEvent);
    }

    public virtual void Instance(BattleEvent battleEvent) {
        foreach (BattlePerformer performer in battlePerformerList_)
            performer.Instance(battleEvent);
    }

    public virtual void UnmountBuff(BattleEvent battleEvent) {
        foreach (BattlePerformer performer in battlePerformerList_)
            performer.UnmountBuff(battleEvent);
    }

    public virtual void OnEventFinish() {
        foreach (BattlePerformer performer in battlePerformerList_)
            performer.OnEventFinish();
    }

    public virtual void StartBattle() {
        foreach (BattlePerformer performer in battlePerformerList_)
            performer.StartBattle();
    }

    /// <summary>
    /// Only forwards the call; the list keeps its references afterward.
    /// </summary>
    public virtual void Destroy() {
        foreach (BattlePerformer performer in battlePerformerList_)
            performer.Destroy();
    }

    public virtual void Pause(bool isPause) {
        foreach (BattlePerformer performer in battlePerformerList_)
            performer.Pause(isPause);
    }

    public virtual void Die() {
        foreach (BattlePerformer performer in battlePerformerList_)
            performer.Die();
    }

    public virtual void MountBuff(BattleEvent battleEvent) {
        foreach (BattlePerformer performer in battlePerformerList_)
            performer.MountBuff(battleEvent);
    }

    /// <summary>
    /// An empty group reports finished.
    /// </summary>
    public virtual bool IsPerformFinish() {
        foreach (BattlePerformer performer in battlePerformerList_) {
            if (!performer.IsPerformFinish())
                return false;
        }

        return true;
    }
}
