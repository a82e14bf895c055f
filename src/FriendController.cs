/*
 * Shows the player's friend list as a tab. NextFrame requests the list from the server, and the
 * reply is stored in FriendManager. RefreshList then rebuilds one FriendListItemController per
 * friend under the grid. Each row gets OnDeleteItem as its callback, so a removal reported by a
 * row updates the manager, items_, the count label, the grid layout and the no-data panel
 * together.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class FriendController : TabItemController {

  private static string GUI_PATH = "GUI/Friend/FriendPanel";

  #region Static methods

  /// <summary>
  /// The prefab at GUI_PATH must carry a FriendController component, and Init clears the count
  /// label before the caller gets the controller.
  /// </summary>
  public static FriendController Create () {
    GameObject obj = (GameObject)Instantiate(Resources.Load(GUI_PATH));
    FriendController controller = (FriendController)obj.GetComponent(typeof(FriendController));
    controller.Init();
    return controller;
  }

  #endregion

  [System.NonSerialized]
  private static readonly string COUNT_LABEL_FORMAT = "{0}: {1}/{2}";
  public Transform countLabelTrans;
  public UIGrid uiGrid;
  private List<FriendListItemController> items_ = new List<FriendListItemController> ();

  public virtual void Init () {
    NGUIUtility.SetLabelText (string.Empty, countLabelTrans);
  }
  
  public override void ActiveTab () {
    NGUITools.SetActive (gameObject, true);
    base.ActiveTab ();
  }
  
  public override void NextFrame () {
    LoadFriends ();
  }
  
  #region Request data
  /// <summary>
  /// Request 1501 is signed and also passed to AddCommand; LoadFriendsSuccess runs when the reply
  /// arrives.
  /// </summary>
  public virtual void LoadFriends () {
    SocketNetCommand cmd = new SocketNetCommand (1501, 
                                                 LoadFriendsSuccess);
    cmd.UseSign ();
    SocketManager.GetInstance ().Send (cmd);
    AddCommand (cmd);
  }
  
  public virtual void LoadFriendsSuccess (JsonValue jsonData) {
    FriendManager.GetInstance ().SetData (jsonData.Get ("friends"));
    RefreshList ();
  }
  #endregion
  
  
  #region Refresh list
  /// <summary>
  /// Every existing row is ended before items_ is cleared, and new rows follow FriendManager's
  /// order. With no friends the grid stays empty and the no-data panel is shown.
  /// </summary>
  public virtual void RefreshList () {
    foreach (FriendListItemController item in items_) {
      item.End ();
    }
    
    items_.Clear ();
    
    foreach (FriendInfo item in FriendManager.GetInstance ().GetData ()) {
      FriendListItemController newController = FriendListItemController.Create (item, OnDeleteItem, uiGrid.gameObject);
      items_.Add (newController); 
    }
    
    RefreshCountLabel ();
    uiGrid.Reposition ();
    RefreshDataPanel ();
  }
  #endregion

  #region Action
  public virtual void OnDeleteItem (FriendListItemController item) {
    FriendManager.GetInstance ().Remove (item.GetData ());
    items_.Remove (item);
    item.End ();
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
  /// With 3 rows and a maximum of 50 the label reads "&lt;localized name&gt;: 3/50".
  /// </summary>
  public virtual void RefreshCountLabel () {
    NGUIUtility.SetLabelText (string.Format (COUNT_LABEL_FORMAT,
                                             LanguageManager.GetInstance ().GetText ("dialog_label_friends"),
                                             items_.Count, 
                                             PlayerInfo.GetInstance ().GetMaxFriendCount ()),
                              countLabelTrans); 
  }
  #endregion
  
  #region Clean
  public override void InActiveTab () {
    NGUITools.SetActive (gameObject, false);  
  }
  #endregion
}
