/*
 * Keeps the session's friend list and friend message list behind a lazily created singleton.
 * SetData replaces the friends from server JSON. AddMsgs merges messages, skips ids already held,
 * caps the count at MsgMaxCount and tracks the newest time in lastTime_. Messages and lastTime_
 * are persisted to a per-user JSON file: LoginPostInit loads it and SaveMsgData rewrites it.
 */
using System.Collections.Generic;

[System.Serializable]
public class FriendManager : RootManager {
  
  private List<FriendInfo> data_ = new List<FriendInfo> ();

  [System.NonSerialized]
  private static readonly string CONFIG_ROOT = "root";
  [System.NonSerialized]
  private static readonly string CONFIG_TIMESTAMP = "timestamp";
  [System.NonSerialized]
  private static readonly string SAVE_FILE_FORMAT = "FriendMsgData{0}";
  private List<FriendMsgInfo> msgData_ = new List<FriendMsgInfo> ();
  private long lastTime_ = 0;
  
  #region Singleton implementation

  private static FriendManager instance;

  public static FriendManager GetInstance () {
    if (instance == null) {
      instance = new FriendManager ();
    }
    return instance;
	}
  
  #endregion
  
  public override void Init () {
  }

  public virtual void LoginPostInit () {
    if (msgData_.Count > 0) {
      UnityEngine.Debug.LogError ("[FriendManager] Don't invoke this method again");  
    }
    
    // The user id is appended to the format, so user 42 reads FriendMsgData42. With no file,
    // nothing is loaded and lastTime_ keeps its value.
    JsonValue jsonData = HTUtility.ReadJsonFromFile (string.Format (SAVE_FILE_FORMAT, PlayerInfo.GetInstance ().GetUserId ()));
    
    if (jsonData != null) {
      lastTime_ = jsonData.Get (CONFIG_TIMESTAMP).GetLong ();  
      // isSave is false because these messages were just read from the same file.
      AddMsgs (jsonData.Get (CONFIG_ROOT), false);
    }
  }

  public virtual void SaveMsgData () {
    JsonValue jsonData = JsonValue.Object ();
    JsonValue root = JsonValue.Array ();
    
    foreach (FriendMsgInfo msg in msgData_) {
      root.Add (msg.ToJsonValue ());
    }
    
    jsonData.Add (CONFIG_ROOT, root);
    jsonData.Add (CONFIG_TIMESTAMP, lastTime_);
    HTUtility.WriteJsonToFile (jsonData, string.Format (SAVE_FILE_FORMAT, PlayerInfo.GetInstance ().GetUserId ()));
  }
  
  public virtual void Clear () {
    data_.Clear ();
    msgData_.Clear ();
    lastTime_ = 0;
  }


  #region Friend 
  public virtual void SetData (JsonValue jsonData) {
    // A null value leaves the current list untouched. Otherwise the list is cleared and rebuilt,
    // so an empty array empties it.
    if (jsonData.IsNull ()) {
      return;
    }
    
    data_.Clear ();
    
    for (int i=0;i<jsonData.GetLength ();i++) { 
      FriendInfo item = new FriendInfo ();
      item.Init (jsonData.Get (i));
      data_.Add (item);  
    }
  }
  
  public virtual List<FriendInfo> GetData () {
    return data_;
  }

  /// <summary>
  /// FriendInfo does not override Equals, so this removes only the exact instance passed in.
  /// </summary>
  public virtual void Remove (FriendInfo friend) {
    data_.Remove (friend);
  }
  
  public virtual void Add (FriendInfo friend) {
    data_.Add (friend);
  }
  #endregion

  #region Msg
  public virtual void AddMsgs (JsonValue jsonData, bool isSave) {
    if (jsonData.IsNull ()) {
      return;
    }
    
    for (int i=0;i<jsonData.GetLength ();i++) {
      FriendMsgInfo newItem = new FriendMsgInfo ();
      newItem.Init (jsonData.Get (i));
      
      // Contains matches by id through FriendMsgInfo.Equals, so a message id already held is
      // skipped.
      if (msgData_.Contains (newItem)) {
        continue;
      }
      
      msgData_.Insert (0, newItem);
      // Each new message goes to the front, and the last element is dropped whenever the cap is
      // exceeded; a cap of 0 or less turns trimming off. Sort then puts the newest time at index 0
      // for the lastTime_ update.
      if (msgData_.Count > GlobalConfigManager.MsgMaxCount && GlobalConfigManager.MsgMaxCount > 0) {
        msgData_.RemoveAt (msgData_.Count - 1);    
      }
    }
    
    msgData_.Sort ();

    if (msgData_.Count > 0) {
      lastTime_ = System.Math.Max (lastTime_, msgData_ [0].GetTime ());
    }

    if (isSave) {
      SaveMsgData ();
    }
  }
  
  public virtual List<FriendMsgInfo> GetMsgData () {
    return msgData_;
  }

  public virtual void RemoveMsg (FriendMsgInfo msg) {
    msgData_.Remove (msg);
  }
  
  public virtual long GetLastTime () {
    return lastTime_;  
  }
  #endregion
}
