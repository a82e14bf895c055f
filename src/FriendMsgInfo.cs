/*
 * Holds one message parsed from server JSON or from the saved message file, and defines message
 * identity and ordering for FriendManager. Init reads the fields, unescapes the text, then lets
 * HandleType set the system nickname or build missing purchase text. ToJsonValue writes the same
 * keys back so Init can parse a saved message again.
 */
using UnityEngine;
using System;
using System.Text;

[Serializable]
public class FriendMsgInfo : IComparable<FriendMsgInfo>, IEquatable<FriendMsgInfo> {
  private long id_;
  private string name_;
  private string gpId_;
  private long time_;
  private string content_;
  private int type_;
  private int nobility_;
  
  public virtual void Init (JsonValue jsonData) {
    id_ = jsonData.Get ("id").GetLong ();
    name_ = jsonData.Get ("fromName").GetString ();
    gpId_ = jsonData.Get ("fromGpId").GetString ();
    time_ = jsonData.Get ("time").GetLong ();
    content_ = JsonUtility.UnEscapeJavascriptString (jsonData.Get ("msg").GetString ());
    type_ = jsonData.Get ("type").GetInt ();
    nobility_ = jsonData.Get ("nobility").GetInt ();
    HandleType (jsonData);
  }
  
  /// <summary>
  /// The system nickname also applies to any message whose gpId is the string "0". For type 3 with
  /// empty text, the content is built from orderNo, orinalDeltaMoney and deltaMoney.
  /// </summary>
  public virtual void HandleType (JsonValue jsonData) {
    switch (type_) {
      case 0: // 通知消息
        name_ = LanguageManager.GetInstance ().GetText ("system_nickname");
        break;
      case 3: // 支付提示消息
        name_ = LanguageManager.GetInstance ().GetText ("system_nickname");
        
        if (string.IsNullOrEmpty (content_)) {
          content_ = string.Format (LanguageManager.GetInstance ().GetText ("dialog_msg_buy_money_notify"),
                                    jsonData.Get ("orderNo").GetString (), 
                                    jsonData.Get ("orinalDeltaMoney").GetInt (),
                                    jsonData.Get ("deltaMoney").GetInt ());
        }
        break;
    }
    
    if (gpId_ == "0") {
      name_ = LanguageManager.GetInstance ().GetText ("system_nickname");
    }
  }
  
  public virtual long GetID () {
    return id_;
  }
  
  public virtual string GetName () {
    return name_;
  }
  
  public virtual string GetContent () {
    return content_;
  }
  
  public virtual string GetTimeStr () {
    // time_ is multiplied by 1000 before HTUtility.ToDataTime, then shown in local time as
    // year-month-day hour:minute.
    return HTUtility.ToDataTime (time_ * 1000).ToLocalTime().ToString("yyyy-MM-dd HH:mm");
  }

  public virtual string GetGpID () {
    return gpId_;
  }
  
  public virtual long GetTime () {
    return time_;
  }
  
  public virtual bool IsFriendType () {
    return type_ == 4;
  }
  
  /// <summary>
  /// The comparison is reversed: a message at time 200 sorts before one at 100, so Sort puts the
  /// newest first.
  /// </summary>
  public virtual int CompareTo (FriendMsgInfo other) {
    return other.GetTime ().CompareTo (GetTime ());
  }
  
  /// <summary>
  /// Only the id counts, and FriendManager's Contains and Remove calls rely on that.
  /// </summary>
  public virtual bool Equals (FriendMsgInfo b) {
    return GetID ().Equals (b.GetID ());
  } 

  public virtual int GetNobility () {
    return nobility_;
  }
  
  /// <summary>
  /// Name and content are written after HandleType has set them, so a reloaded type 3 message
  /// already has text and is not rebuilt.
  /// </summary>
  public virtual JsonValue ToJsonValue () {
    JsonValue jsonData = JsonValue.Object ();
    jsonData.Add ("id", id_);
    jsonData.Add ("fromName", name_);
    jsonData.Add ("fromGpId", gpId_);
    jsonData.Add ("time", time_);
    jsonData.Add ("msg", content_);
    jsonData.Add ("type", type_);
    jsonData.Add ("nobility", nobility_);
    return jsonData;
  }
  
}
