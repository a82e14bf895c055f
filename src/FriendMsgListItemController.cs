/*
 * Builds one row of the friend message list from a FriendMsgInfo and hands the row back through
 * the callback given at creation once it should go away. Create loads the prefab, parents it and
 * calls Init, which fills the labels and shows the reply button only for friend-type messages.
 * Reply opens a FriendSendMsgController addressed to the sender. Delete removes a non-friend
 * message at once. For a friend message it first asks for confirmation and then sends a delete
 * command; the success and failure handlers both pass the row to the callback.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class FriendMsgListItemController : ListItemController {
	[NonSerialized]
	private const string GUI_PATH = "GUI/Friend/FriendMsgListItem";
	[NonSerialized]
	private const string LABEL_FORMAT = "{0}: ";

	// view
	public Transform nameLabelTrans;
	public Transform nameTrans;
	public Transform timeTrans;
	public Transform contentTrans;
	public GameObject replyObj;
	public Transform replyLabelTrans;
	public Transform deleteLabelTrans;

	// data
	private FriendMsgInfo data_;
	private ICallable finalCallback_;

	public static FriendMsgListItemController Create(FriendMsgInfo data, ICallable callback, GameObject parent) {
		GameObject obj = (GameObject)GameObject.Instantiate(Resources.Load(GUI_PATH));
		NGUIUtility.SetParent(obj, parent);
		Vector3 objPos = obj.transform.localPosition;
		// Only z changes, to -1; x and y keep what parenting left.
		float objPosZ = objPos.z = -1;
		obj.transform.localPosition = objPos;
		FriendMsgListItemController item = (FriendMsgListItemController)obj.GetComponent(typeof(FriendMsgListItemController));
		item.Init(data, callback);
		return item;
	}

	public virtual void Init(FriendMsgInfo data, ICallable callback) {
		data_ = data;
		finalCallback_ = callback;
		// label
		NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("dialog_label_from")), nameLabelTrans);
		// head icon & name
		NameIconHelper.GetInstance().SetName(data_.GetName(), data_.GetNobility(), nameTrans, false);
		// time
		NGUIUtility.SetLabelText(data_.GetTimeStr(), timeTrans);
		// content
		NGUIUtility.SetLabelText(data_.GetContent(), contentTrans);
		// button
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_reply") , replyLabelTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_delete") , deleteLabelTrans);
		// Reply is offered only for friend-type messages, the same split OnDelete uses.
		NGUITools.SetActive(replyObj, data_.IsFriendType());
	}

	public virtual void OnReply() {
		FriendInfo friend = new FriendInfo();
		// The reply target is built from the message's sender id and name alone.
		friend.SetGpID(data_.GetGpID());
		friend.SetName(data_.GetName());
		FriendSendMsgController.Create(friend);
	}

	public virtual void OnDelete() {
		if (!data_.IsFriendType()) {
			// Non-friend messages are dropped without a server call; the callback receives this
			// row as its only argument.
			finalCallback_.Call(new object[] { this });
		} else {
			UIConfirmController.CreateWithText(OnDeleteConfirm, null, LanguageManager.GetInstance().GetText("dialog_friend_delete_msg_confirm_notify"));
		}
	}

	public virtual void OnDeleteConfirm(GameObject target) {
		SocketNetCommand cmd = new SocketNetCommand(NetProtocol.ON_FRIEND_DELETE_MSG, new CallableAction<JsonValue>(DeleteMsgSuccess), new CallableAction<JsonValue>(DeleteMsgFail));
		// The server deletes by the message's own id, not the sender's.
		cmd.AddField("id", data_.GetID());
		SocketManager.GetInstance().Send(cmd);
	}

	public virtual void DeleteMsgSuccess(JsonValue jsonData) {
		finalCallback_.Call(new object[] { this });
	}

	/// <summary>
	/// A failed delete also hands the row back, so the list drops it whatever the server answered.
	/// </summary>
	public virtual void DeleteMsgFail(JsonValue jsonData) {
		finalCallback_.Call(new object[] { this });
	}

	public virtual FriendMsgInfo GetData() {
		return data_;
	}
}
