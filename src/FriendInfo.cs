/*
 * Holds one friend's profile as read from server JSON. Init copies the identity, rank and nobility
 * fields, four battle stats and two pp counters. The list row reads HasGiftPp to pick its button
 * label and calls ResetGiftPp once a claim ends.
 */
using System;



[Serializable]
public class FriendInfo {
  private long id_;
  private string gpId_;
  private string name_;
  private int icon_;
  private int level_;
  private int arenaRank_;
  private int pillageRank_;
  private int nobility_;
  private int hp_;
  private int attack_;
  private int armor_;
  private int motion_;
  private int pp1_;
  private int pp2_;
  
  public virtual void Init (JsonValue jsonData) {
    id_ = jsonData.Get ("id").GetLong ();
    gpId_ = jsonData.Get ("gpId").GetString ();
    name_ = jsonData.Get ("name").GetString ();
    icon_ = jsonData.Get ("icon").GetInt ();
    level_ = jsonData.Get ("level").GetInt ();
    arenaRank_ = jsonData.Get ("arenaRank").GetInt ();
    pillageRank_ = jsonData.Get ("pillageRank").GetInt ();
    nobility_ = jsonData.Get ("nobility").GetInt ();
    
    // hp, attack, armor and motion come from the nested battleProp object. pp1 and pp2 sit at the
    // top level beside the profile fields.
    JsonValue battleProp = jsonData.Get ("battleProp");
    hp_ = battleProp.Get ("hp").GetInt ();
    attack_ = battleProp.Get ("attack").GetInt ();
    armor_ = battleProp.Get ("armor").GetInt ();
    motion_ = battleProp.Get ("motion").GetInt ();
    
    pp1_ = jsonData.Get ("pp1").GetInt ();
    pp2_ = jsonData.Get ("pp2").GetInt ();
  }
  
  public virtual long GetID () {
    return id_;
  }
  
  public virtual string GetGpID () {
    return gpId_;
  }
  
  public virtual void SetGpID (string val) {
    gpId_ = val;
  }
  
  public virtual string GetName () {
    return name_;
  }
  
  public virtual void SetName (string val) {
    name_ = val;
  }
  
  public virtual int GetIcon () {
    return icon_;
  }
  
  public virtual int GetLevel () {
    return level_;
  }
  
  public virtual int GetArenaRank () {
    return arenaRank_;
  }
  
  public virtual int GetPillageRank () {
    return pillageRank_;
  }
  
  public virtual int GetNobility () {
    return nobility_;
  }
  
  public virtual int GetHp () {
    return hp_;
  }
  
  public virtual int GetAttack () {
    return attack_;
  }
  
  public virtual int GetArmor () {
    return armor_;
  }
  
  public virtual int GetMotion () {
    return motion_;
  }
  
  /// <summary>
  /// Sets pp1_ to 1 whatever its previous value, so HasSendPp returns true afterwards.
  /// </summary>
  public virtual void SendPp () {
    pp1_ = 1;
  }
  
  public virtual int GetPp1 () {
    return pp1_;
  }
  
  public virtual bool HasSendPp () {
    return pp1_ > 0;
  }
  
  public virtual void ResetGiftPp () {
    pp2_ = 0;
  }
  
  public virtual int GetPp2 () {
    return pp2_;
  }
  
  /// <summary>
  /// Any positive pp2_ counts as a pending gift. ResetGiftPp sets it back to 0, which turns this
  /// false.
  /// </summary>
  public virtual bool HasGiftPp () {
    return pp2_ > 0;
  }
  
}
