/*
 * Shows the friend message inbox as a tab. Activating it requests messages newer than
 * FriendManager's lastTime and merges the reply into the manager, which saves them to disk. The
 * list is then rebuilt with one FriendMsgListItemController per stored message. Deleting a row
 * removes the message, ends the row, rewrites the save file and refreshes the count label, grid
 * and no-data panel.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class FriendMsgController : TabItemController {

  private static string GUI_PATH = "GUI/Friend/FriendMsgPanel";
  
  #region Static methods
  
  public static FriendMsgController Create () {
    GameObject obj = (GameObject)Instantiate (Resources.Load (GUI_PATH));
    FriendMsgController controller = (FriendMsgController)obj.GetComponent (typeof(FriendMsgController));
    controller.Init ();
    return controller;
  }
  
  #endregion
  
  [System.NonSerialized]
  private static readonly string COUNT_LABEL_FORMAT = "{0}: {1}/{2}";
  public Transform countLabelTrans;
  public UIGrid uiGrid;
  private List<FriendMsgListItemController> items_ = new List<FriendMsgListItemController> ();
  

  public virtual void Init () {
    NGUIUtility.SetLabelText (string.Empty, countLabelTrans);
  }
  
  /// <summary>
  /// Unlike the friend list, which loads from NextFrame, this tab sends its request every time it
  /// is activated.
  /// </summary>
  public override void ActiveTab () {
    NGUITools.SetActive (gameObject, true);
    base.ActiveTab ();
    LoadFriendMsgs ();
  }
  
  #region Request data
  public virtual void LoadFriendMsgs () {
    SocketNetCommand cmd = new SocketNetCommand (1600, 
                                                 LoadFriendMsgsSuccess);
    // lastTime is 0 after FriendManager.Clear and otherwise holds the newest message time loaded
    // or received.
    cmd.AddField ("lastTime", FriendManager.GetInstance ().GetLastTime ());
    SocketManager.GetInstance ().Send (cmd);
    AddCommand (cmd);
  }
  
  public virtual void LoadFriendMsgsSuccess (JsonValue jsonData) {
    FriendManager.GetInstance ().AddMsgs (jsonData.Get ("msgList"), true);
    RefreshList ();
  }
  #endregion
  
  
  #region Refresh list
  public virtual void RefreshList () {
    foreach (FriendMsgListItemController item in items_) {
      item.End ();
    }
    
    items_.Clear ();
    
    foreach (FriendMsgInfo item in FriendManager.GetInstance ().GetMsgData ()) {
      // OnDeleteItem reaches each row wrapped by CallableAdapter.Create rather than as a plain
      // delegate.
      FriendMsgListItemController newController = FriendMsgListItemController.Create (item, CallableAdapter.Create<FriendMsgListItemController>(OnDeleteItem), uiGrid.gameObject);
      items_.Add (newController); 
    }
    
    RefreshCountLabel ();
    uiGrid.Reposition ();
    RefreshDataPanel ();
  }
  #endregion
  
  #region Action
  public virtual void OnDeleteItem (FriendMsgListItemController item) {
    FriendManager.GetInstance ().RemoveMsg (item.GetData ());
    items_.Remove (item);
    item.End ();
    // Saving here stops the deleted message from returning when LoginPostInit reloads the file.
    FriendManager.GetInstance ().SaveMsgData ();
    RefreshCountLabel ();
    uiGrid.Reposition ();
    RefreshDataPanel ();
  }
  
  private void RefreshDataPanel () {
    if (items_.Count == 0) {
      AddNoDataPanel ();
    } else {
      RemoveNoDataPanel ();
    }
  }
  
  /// <summary>
  /// The maximum shown is MsgMaxCount, the same cap AddMsgs trims to; 12 messages with a cap of 50
  /// read "&lt;localized name&gt;: 12/50".
  /// </summary>
  public virtual void RefreshCountLabel () {
    NGUIUtility.SetLabelText (string.Format (COUNT_LABEL_FORMAT,
                                             LanguageManager.GetInstance ().GetText ("dialog_label_msg"),
                                             items_.Count,
                                             GlobalConfigManager.MsgMaxCount),
                              countLabelTrans); 
  }

  #endregion
  
  #region Clean
  public override void InActiveTab () {
    NGUITools.SetActive (gameObject, false);  
  }
  #endregion
}
