/*
 * Runs the friend-request tab. It shows the player's own id, sends add-friend requests by typed
 * id, and lists incoming requests as rows. Loading starts in NextFrame, which sends the
 * request-list command. Its success handler rebuilds data_ from the "friends" array, and
 * RefreshList recreates one row per entry. Each row gets OnDeleteItem as its callback, which keeps
 * data_ and items_ in step as requests are handled and shows or hides the no-data panel as the row
 * count changes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class FriendRequestController : TabItemController {
	[NonSerialized]
	private const string GUI_PATH = "GUI/Friend/FriendRequestPanel";
	[NonSerialized]
	private const string LABEL_FORMAT = "{0}:";
	// view
	public Transform gpIdLabelTrans;
	public Transform gpIdTrans;
	public UIInput gpIdUIInput;
	public Transform addLabelTrans;
	public UIGrid uiGrid;
	// data
	private List<FriendInfo> data_ = new List<FriendInfo>();
	private List<FriendRequestListItemController> items_ = new List<FriendRequestListItemController>();

	public static FriendRequestController Create() {
		GameObject obj = (GameObject)GameObject.Instantiate(Resources.Load(GUI_PATH));
		FriendRequestController item = (FriendRequestController)obj.GetComponent(typeof(FriendRequestController));
		item.Init();
		return item;
	}

	public virtual void Init() {
		NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("dialog_label_your_player_id")), gpIdLabelTrans);
		NGUIUtility.SetLabelText(PlayerInfo.GetInstance().GetUserId().ToString(), gpIdTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_add_friend"), addLabelTrans);
		// The input starts out holding the hint text, which OnAdd treats as no input.
		ResetGpIdInput();
	}

	public virtual void ResetGpIdInput() {
		gpIdUIInput.label.text = LanguageManager.GetInstance().GetText("dialog_friend_add_input_notify");
		Color color = gpIdUIInput.label.color;
		// Alpha 0.8 marks the text as a hint; OnTouchInput restores full opacity.
		color.a = 0.8f;
		gpIdUIInput.label.color = color;
	}

	public virtual void OnTouchInput() {
		Color color = gpIdUIInput.label.color;
		color.a = 1.0f;
		gpIdUIInput.label.color = color;
	}

	public virtual void OnAdd() {
		// The id is read from the input label, so the hint text has to be filtered out before
		// anything is sent.
		string gpId = gpIdUIInput.label.text.Trim();
		if (LanguageManager.GetInstance().GetText("dialog_friend_add_input_notify").Equals(gpId)) {
			return;
		} else if (PlayerInfo.GetInstance().GetUserId().ToString().Equals(gpId)) {
			WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_friend_add_cant_add_self_notify"));
			return;
		}
		if (string.IsNullOrEmpty(gpId)) {
			return;
		}
		SocketNetCommand cmd = new SocketNetCommand(NetProtocol.ON_ADD_FRIEND, new CallableAction<JsonValue>(AddFriendSuccess), new CallableAction<JsonValue>(AddFriendFail));
		cmd.AddField("fGpId", gpId);
		SocketManager.GetInstance().Send(cmd);
	}

	private void AddFriendSuccess(JsonValue jsonData) {
		// The tip reads the input text when the answer arrives, then the input is reset to the
		// hint.
		WeakTipController.Create(string.Format(LanguageManager.GetInstance().GetText("dialog_friend_add_notify"), gpIdUIInput.label.text));
		ResetGpIdInput();
	}

	private void AddFriendFail(JsonValue jsonData) {
		int statusCode = NetUtility.GetStatusCode(jsonData);
		// Status 2001 is handled like success. Codes other than 2000, 2001, 2002 and 2004 show no
		// tip.
		if (statusCode == 2001) {
			AddFriendSuccess(jsonData);
		} else if (statusCode == 2000) {
			WeakTipController.Create(string.Format(LanguageManager.GetInstance().GetText("dialog_friend_add_has_been_friend_notify"), gpIdUIInput.label.text));
		} else if (statusCode == 2002) {
			WeakTipController.Create(string.Format(LanguageManager.GetInstance().GetText("dialog_friend_cant_find_notify"), gpIdUIInput.label.text));
		} else if (statusCode == 2004) {
			WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_friend_full_notify"));
		}
	}

	public override void ActiveTab() {
		NGUITools.SetActive(gameObject, true);
		base.ActiveTab();
	}

	public override void NextFrame() {
		LoadFriendRequests();
	}

	public virtual void LoadFriendRequests() {
		SocketNetCommand cmd = new SocketNetCommand(NetProtocol.ON_LOAD_FRIEND_REQUESTS, new CallableAction<JsonValue>(LoadFriendRequestsSuccess));
		SocketManager.GetInstance().Send(cmd);
		// The command is also registered with the tab through AddCommand.
		AddCommand(cmd);
	}

	public virtual void LoadFriendRequestsSuccess(JsonValue jsonData) {
		JsonValue friend = jsonData.Get("friends");
		// Clearing first makes each reply replace the list; a null "friends" leaves it empty.
		data_.Clear();
		if (!friend.IsNull()) {
			for (int i = 0; i < friend.GetLength(); ++i){
				FriendInfo info = new FriendInfo();
				info.Init(friend.Get(i));
				data_.Add(info);
			}
		}
		RefreshList();
	}

	public virtual void RefreshList() {
		// Old rows are ended before new ones are built, so repeated loads don't stack rows.
		foreach (FriendRequestListItemController item in items_) {
			item.End();
		}
		items_.Clear();
		foreach (FriendInfo data in data_) {
			FriendRequestListItemController item = FriendRequestListItemController.Create(data, new CallableAction<FriendRequestListItemController>(OnDeleteItem), uiGrid.gameObject);
		items_.Add(item);
		}
		// The grid is laid out once, after all rows are added.
		uiGrid.Reposition();

		RefreshDataPanel();
	}

	public virtual void OnDeleteItem(FriendRequestListItemController item) {
		// The row's FriendInfo is removed by reference from data_, the same object the row was
		// built from.
		data_.Remove(item.GetData());
		items_.Remove(item);
		item.End();
		uiGrid.Reposition();
		RefreshDataPanel();
	}

	private void RefreshDataPanel() {
		// Counts rows rather than data_, so the panel follows what is actually shown.
		if(items_.Count == 0) {
			AddNoDataPanel();
		} else {
			RemoveNoDataPanel();
		}
	}

	public override void InActiveTab() {
		NGUITools.SetActive(gameObject, false);
	}
}
