/// <summary>
/// Declares a page-opening interface and the contract a battle performer implements.
/// </summary>
public interface BaseCustomPage
{
    void OpenPage();
}

/// <summary>
/// Five methods take a BattleEvent, Pause takes a bool, IsPerformFinish returns a bool, and the
/// other four take nothing.
/// </summary>
public interface BattlePerformer
{
    void Cast(BattleEvent battleEvent);
    void PlayBuff(BattleEvent battleEvent);
    void Instance(BattleEvent battleEvent);
    void Die();
    void MountBuff(BattleEvent battleEvent);
    void UnmountBuff(BattleEvent battleEvent);
    bool IsPerformFinish();
    void OnEventFinish();
    void StartBattle();
    void Destroy();
    void Pause(bool isPause);
}
