/*
 * Drives one row of the friend list. Create instantiates the row prefab under the grid, and Init
 * fills its labels from a FriendInfo and keeps the removal callback supplied by the list. The
 * row's buttons send socket requests to send or claim physical power, to start a paid friend fight
 * and to delete the friend. Each reply updates the shared FriendInfo, refreshes the pp label or
 * shows a tip. A successful delete, or status 2010 on a pp or delete request, calls finalCallback_
 * with this row so the owning list can drop both the data and the row.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class FriendListItemController : ListItemController {

  private static readonly string GUI_PATH = "GUI/Friend/FriendListItem";
  
  #region Static methods
  /// <summary>
  /// The row is parented under the given object and its local z is then forced to -1, leaving x and
  /// y as SetParent produced them. The prefab must carry a FriendListItemController.
  /// </summary>
  public static FriendListItemController Create (FriendInfo data, Action<FriendListItemController> callback, GameObject parent) {
    GameObject obj = (GameObject)Instantiate (Resources.Load (GUI_PATH));
    NGUIUtility.SetParent (obj, parent);
    Vector3 position = obj.transform.localPosition;
    position.z = -1;
    obj.transform.localPosition = position;
    FriendListItemController controller = (FriendListItemController)obj.GetComponent (typeof(FriendListItemController));
    controller.Init (data, callback);
    return controller;
  }
  #endregion

  public Transform nameTrans;
  public Transform levelTrans;
  public Transform iconTrans;
  public Transform arenaLabelTrans;
  public Transform arenaTrans;
  public Transform robLabelTrans;
  public Transform robTrans;
  public Transform hpLabelTrans;
  public Transform hpTrans;
  public Transform armorLabelTrans;
  public Transform armorTrans;
  public Transform motionLabelTrans;
  public Transform motionTrans;
  public Transform attackLabelTrans;
  public Transform attackTrans;
  public Transform getPpLabelTrans;
  public Transform fightLabelTrans;
  public Transform sendMsgLabelTrans;
  public Transform deleteLabelTrans;
  public Transform fightCoinLabelTrans;
  
  [System.NonSerialized]
  private static readonly string LABEL_FORMAT = "{0}: ";
  private FriendInfo data_;
  private Action<FriendListItemController>  finalCallback_;
  private bool isLockFight_ = false;

  /// <summary>
  /// data_ and finalCallback_ are stored first because RefreshPpButton and every network handler
  /// read them later.
  /// </summary>
  public virtual void Init (FriendInfo data, Action<FriendListItemController> callback) {
    data_ = data;
    finalCallback_ = callback;
    NameIconHelper.GetInstance ().SetName (data_.GetName (), data_.GetNobility (), nameTrans, false);
    NGUIUtility.SetLabelText (data_.GetLevel ().ToString (), levelTrans);
    NGUIUtility.SetSprite (GlobalConfig.GetPhotoNameById (data_.GetIcon ()), iconTrans);
    NGUIUtility.SetLabelText (string.Format (LABEL_FORMAT, LanguageManager.GetInstance ().GetText ("arena_rank_name")),
                              arenaLabelTrans);
    NGUIUtility.SetLabelText (data_.GetArenaRank ().ToString (), arenaTrans);
    NGUIUtility.SetLabelText (string.Format (LABEL_FORMAT, LanguageManager.GetInstance ().GetText ("rob_rank_name")),
                              robLabelTrans);
    NGUIUtility.SetLabelText (data_.GetPillageRank ().ToString (), robTrans);
    NGUIUtility.SetLabelText (string.Format (LABEL_FORMAT, 
                                             LanguageManager.GetInstance ().GetText ("user_attr_hp")),
                              hpLabelTrans);
    NGUIUtility.SetLabelText (string.Format (LABEL_FORMAT, 
                                             LanguageManager.GetInstance ().GetText ("user_attr_armor")), 
                              armorLabelTrans);
    NGUIUtility.SetLabelText (string.Format (LABEL_FORMAT, 
                                             LanguageManager.GetInstance ().GetText ("user_attr_motion")),
                              motionLabelTrans);
    NGUIUtility.SetLabelText (string.Format (LABEL_FORMAT, 
                                             LanguageManager.GetInstance ().GetText ("user_attr_attack")),
                              attackLabelTrans);
    NGUIUtility.SetLabelText (data_.GetHp ().ToString (), hpTrans);
    NGUIUtility.SetLabelText (data_.GetArmor ().ToString (), armorTrans);
    NGUIUtility.SetLabelText (data_.GetMotion ().ToString (), motionTrans);
    NGUIUtility.SetLabelText (data_.GetAttack ().ToString (), attackTrans);
    RefreshPpButton ();
    NGUIUtility.SetLabelText (LanguageManager.GetInstance ().GetText ("dialog_button_fight_friend"), fightLabelTrans);
    NGUIUtility.SetLabelText (LanguageManager.GetInstance ().GetText ("dialog_button_send_msg"), sendMsgLabelTrans);
    NGUIUtility.SetLabelText (LanguageManager.GetInstance ().GetText ("dialog_button_delete_friend"), deleteLabelTrans);
    NGUIUtility.SetLabelText (CurrencyUtility.CutDownNum (GlobalConfigManager.CoinOfFightWithFriend), 
                              fightCoinLabelTrans);
  }
  
  /// <summary>
  /// The label depends only on HasGiftPp: a pending gift shows the get-pp text, and anything else
  /// shows the send-pp text.
  /// </summary>
  public virtual void RefreshPpButton () {
    if (data_.HasGiftPp ()) {
      NGUIUtility.SetLabelText (LanguageManager.GetInstance ().GetText ("dialog_button_get_pp"), getPpLabelTrans);
    } else {
      NGUIUtility.SetLabelText (LanguageManager.GetInstance ().GetText ("dialog_button_send_pp"), getPpLabelTrans);
    }
  }
  
  public virtual void OnGetPp () {
    if (data_.HasGiftPp ()) {
      GetGiftPp ();
    } else {
      SendPp ();
    }
  }
  
  /// <summary>
  /// When the player's physical power is already full, only a tip is shown and no request is sent,
  /// so the gift stays pending.
  /// </summary>
  private void GetGiftPp () {
    if (PlayerInfo.GetInstance ().IsPhysicalPowerFull ()) {
      WeakTipController.Create (LanguageManager.GetInstance ().GetText ("full_of_physical_power"));  
      return;
    }
    
    GetGiftPpCallback ();
  }
  
  /// <summary>
  /// Request 1508 carries the friend's numeric id; GetGiftPpSuccess or GetGiftPpFail handles the
  /// reply.
  /// </summary>
  private void GetGiftPpCallback () {
    SocketNetCommand cmd = new SocketNetCommand (1508, 
                                                 GetGiftPpSuccess,
                                                 GetGiftPpFail);
    cmd.AddField ("id", data_.GetID ());
    SocketManager.GetInstance ().Send (cmd);
  }
  
  /// <summary>
  /// Currency changes in the reply are applied before the gift is cleared, and the button then
  /// switches back to the send label.
  /// </summary>
  public virtual void GetGiftPpSuccess (JsonValue jsonData) {
    NetUtility.ProcessCurrency (jsonData, true);
    data_.ResetGiftPp ();
    RefreshPpButton ();
  }
  
  /// <summary>
  /// The gift is cleared and the label refreshed before the status is checked, so any failure also
  /// removes the pending gift from this row. For 2005 the tip shows the max friend count divided by
  /// FriendReceivePpMul and cast to int; for example, 30 and 4 give 7.
  /// </summary>
  public virtual void GetGiftPpFail (JsonValue jsonData) {
    data_.ResetGiftPp ();
    RefreshPpButton ();

    switch (NetUtility.GetStatusCode (jsonData)) {
      case 2005:
        WeakTipController.Create (string.Format (LanguageManager.GetInstance ().GetText ("dialog_friend_receive_pp_count_limit_notify"),
                                                 (int) (PlayerInfo.GetInstance ().GetMaxFriendCount () / GlobalConfigManager.FriendReceivePpMul)));
        break;
      case 2010: // 目标玩家已经被删除
        finalCallback_ (this);
        break;
      default:
        break;
    }
  }
  
  private void SendPp () {
    SocketNetCommand cmd = new SocketNetCommand (1507, 
                                                 SendPpSuccess,
                                                 SendPpFail);
    cmd.AddField ("id", data_.GetID ());
    SocketManager.GetInstance ().Send (cmd);
  }
  
  /// <summary>
  /// RefreshPpButton reads only the gift flag, so after a send the label keeps the send text unless
  /// a gift is pending.
  /// </summary>
  public virtual void SendPpSuccess (JsonValue jsonData) {
    WeakTipController.Create (string.Format (LanguageManager.GetInstance ().GetText ("dialog_friend_send_pp_notify"), data_.GetName ()));
    data_.SendPp ();
    RefreshPpButton ();
  }
  
  /// <summary>
  /// Only status 2006 and 2010 cause a visible reaction; any other code is ignored without
  /// feedback.
  /// </summary>
  public virtual void SendPpFail (JsonValue jsonData) {
    switch (NetUtility.GetStatusCode (jsonData)) {
      case 2006: // 对方已经达到接收好友赠送体力次数限制
        WeakTipController.Create (string.Format (LanguageManager.GetInstance ().GetText ("dialog_friend_send_pp_count_limit_notify"),
                                                 data_.GetName (), GlobalConfigManager.SendFriendPpMaxCount));
        break;
      case 2010: // 目标玩家已经被删除
        finalCallback_ (this);
        break;
      default:
        break;
    }
  }
  
  /// <summary>
  /// The coin check runs before the lock, so a player short of coins only sees a tip. isLockFight_
  /// blocks repeat requests while one is pending. FightFail releases the lock, but the success path
  /// leaves it set.
  /// </summary>
  public virtual void OnFight () {
    if (!PlayerInfo.GetInstance ().IsCoinEnough (GlobalConfigManager.CoinOfFightWithFriend)) {
      WeakTipController.Create (LanguageManager.GetInstance ().GetText ("basic_no_coin"));
      return;
    }
    
    if (isLockFight_) {
      return;
    }
    
    isLockFight_ = true;
    
    SocketNetCommand cmd = new SocketNetCommand (1509, FightSuccess, FightFail); 
    // The fight request names the friend by gpId, whereas the pp and delete requests use the
    // numeric id.
    cmd.AddField ("fGpId", data_.GetGpID ()); 
    SocketManager.GetInstance ().Send (cmd);
  }
    
  public virtual void FightFail (JsonValue jsonData) {
    isLockFight_ = false;
  }
  
  /// <summary>
  /// The return page is set to the friend screen only while no guide is running. The battle scene
  /// is built from the full reply and loaded by FightStep.
  /// </summary>
  public virtual void FightSuccess (JsonValue jsonData) {
    NetUtility.ProcessCurrency (jsonData, true);
    
    if (!GuideManager.GetInstance ().IsWorking ()) {
      SessionManager.GetInstance ().SetPage (SessionManager.Page.Friend);
    }
    
    BattlePlayerScene battlePlayerScene = null;
    BattleParams battleParams = new BattleParams (BattleSourceType.friend, jsonData);
    battlePlayerScene = BattlePlayerScene.Create (battleParams);
    
    StartCoroutine (FightStep (battlePlayerScene));
  }
  
  /// <summary>
  /// The 0.5 second wait runs as a coroutine on this row, so the row's GameObject must stay active
  /// until the scene load is called.
  /// </summary>
  public virtual IEnumerator FightStep (BattlePlayerScene battlePlayerScene) {
    yield return new WaitForSeconds (0.5f);
    
    HTSceneManager.GetInstance ().LoadScene (battlePlayerScene);
  }
  
  public virtual void OnSend () {
    FriendSendMsgController.Create (data_);
  }
  
  /// <summary>
  /// This only opens a confirmation dialog; nothing is sent until OnDeleteConfirm runs.
  /// </summary>
  public virtual void OnDelete () {
    UIConfirmController.CreateWithText (OnDeleteConfirm, null, string.Format (LanguageManager.GetInstance ().GetText ("dialog_friend_delete_confirm_notify"), data_.GetName ()));
  }
  
  public virtual void OnDeleteConfirm (GameObject target) {
    SocketNetCommand cmd = new SocketNetCommand (1506, 
                                                 DeleteFriendSuccess, 
                                                 DeleteFriendFail);
    cmd.AddField ("id", data_.GetID ());
    SocketManager.GetInstance ().Send (cmd);
  }
  
  /// <summary>
  /// finalCallback_ lets the owner remove this row. In FriendController that ends the row and drops
  /// the FriendInfo from FriendManager.
  /// </summary>
  public virtual void DeleteFriendSuccess (JsonValue jsonData) {
    WeakTipController.Create (string.Format (LanguageManager.GetInstance ().GetText ("dialog_friend_delete_notify"), data_.GetName ()));
    finalCallback_ (this);
  }
  
  /// <summary>
  /// Status 2010 removes the row the same way a successful delete does; every other failure leaves
  /// it in place with no message.
  /// </summary>
  public virtual void DeleteFriendFail (JsonValue jsonData) {
    switch (NetUtility.GetStatusCode (jsonData)) {
      case 2010:
        finalCallback_ (this);
        break;
      default:
        break;
    }
  }
  
  public virtual FriendInfo GetData () {
    return data_;
  }
}
