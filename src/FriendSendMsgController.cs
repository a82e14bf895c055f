/*
 * Shows a masked dialog for writing a message to one friend and sends it over the socket. Init
 * fills the labels, puts a dimmed hint in the input, and starts a coroutine that every half second
 * rewrites a tip with the count of characters still allowed. OnSend refuses the hint text or text
 * over the limit, escapes the content and sends it. The dialog closes on success or through
 * OnClose.
 */
using System;
using UnityEngine;

[Serializable]
public class FriendSendMsgController : UIMaskComponent {
	[NonSerialized]
	private const string GUI_PATH = "GUI/Friend/FriendSendMsgPanel";
	[NonSerialized]
	private const string RECEIVER_FORMAT = "{0}: {1}";
	// view
	public Transform titleTrans;
	public Transform sendLabelTrans;
	public UIInput contentUIInput;
	public Transform tipLabelTrans;
	// data
	private FriendInfo friend_;

	public static FriendSendMsgController Create(FriendInfo friend) {
		GameObject obj = (GameObject)GameObject.Instantiate(Resources.Load(GUI_PATH));
		FriendSendMsgController item = (FriendSendMsgController)obj.GetComponent(typeof(FriendSendMsgController));
		item.Init(friend);
		return item;
	}

	public virtual void Init(FriendInfo friend) {
		friend_ = friend;
		// label
		NGUIUtility.SetLabelText(string.Format(RECEIVER_FORMAT, LanguageManager.GetInstance().GetText("dialog_label_receiver"), friend_.GetName()), titleTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_label_send"), sendLabelTrans);
		// content
		contentUIInput.label.text = LanguageManager.GetInstance().GetText("dialog_friend_send_msg_input_notify");
		Color color = contentUIInput.label.color;
		color.a = 0.8f;
		contentUIInput.label.color = color;
		// tip
		NGUIUtility.SetLabelText(string.Empty, tipLabelTrans);
		JudgeWordCount();
	}

	public virtual void JudgeWordCount() {
		// Each pass starts the next one, so the tip keeps updating while the coroutine can run.
		StartCoroutine(JudgeWordCountStep());
	}

	public virtual System.Collections.IEnumerator JudgeWordCountStep() {
		yield return new WaitForSeconds(0.5f);
		// While the hint shows, the full limit is reported. Otherwise it is limit minus length,
		// e.g. a limit of 100 with 30 characters shows 70; too long text shows a negative count.
		if (LanguageManager.GetInstance().GetText("dialog_friend_send_msg_input_notify").Equals(contentUIInput.label.text)) {
			NGUIUtility.SetLabelText(string.Format(LanguageManager.GetInstance().GetText("dialog_friend_send_msg_input_tip_notify"), GlobalConfigManager.MsgContentMaxCount), tipLabelTrans);
		} else {
			NGUIUtility.SetLabelText(string.Format(LanguageManager.GetInstance().GetText("dialog_friend_send_msg_input_tip_notify"), GlobalConfigManager.MsgContentMaxCount - contentUIInput.label.text.Length), tipLabelTrans);
		}
		JudgeWordCount();
	}

	public virtual void OnSend() {
		if (LanguageManager.GetInstance().GetText("dialog_friend_send_msg_input_notify").Equals(contentUIInput.label.text)) {
			return;
		} else if ((GlobalConfigManager.MsgContentMaxCount - contentUIInput.label.text.Length) < 0) {
			WeakTipController.Create(string.Format(LanguageManager.GetInstance().GetText("dialog_friend_send_msg_full_word_notify"), GlobalConfigManager.MsgContentMaxCount));
			return;
		}
		SocketNetCommand cmd = new SocketNetCommand(NetProtocol.ON_FRIEND_SEND_MSG, new CallableAction<JsonValue>(SendMsgSuccess), new CallableAction<JsonValue>(SendMsgFail));
		cmd.AddField("toGpId", friend_.GetGpID());
		cmd.AddField("toName", friend_.GetName());
		// The content is escaped as a JavaScript string before it goes into the command.
		cmd.AddField("content", JsonUtility.EscapeJavascriptString(contentUIInput.label.text));
		SocketManager.GetInstance().Send(cmd);
	}

	public virtual void SendMsgSuccess(JsonValue jsonData) {
		WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_friend_send_msg_notify"));
		// The dialog closes only on success, so on failure the text stays for another try.
		EndWithMask();
	}

	public virtual void SendMsgFail(JsonValue jsonData) {
		int statusCode = NetUtility.GetStatusCode(jsonData);
		// Only status 2003 shows a tip; on any failure the dialog stays open.
		if (statusCode == 2003) {
			WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_friend_send_msg_sensitive_notify"));
		}
	}

	public virtual void OnTouchInput() {
		Color color = contentUIInput.label.color;
		color.a = 1.0f;
		contentUIInput.label.color = color;
	}

	public virtual void OnClose() {
		EndWithMask();
	}
}
