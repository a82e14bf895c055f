/*
 * Builds one incoming friend-request row from a FriendInfo. It shows the player's name, level,
 * icon, ranks and combat attributes under localized labels. Agree and reject each send a command
 * keyed by the request's id. On success a tip names the player and the row goes to the callback
 * given to Create, which the parent uses to drop it. Both commands share RequestFail: for three
 * status codes it shows a tip and keeps the row, and for any other code it hands the row to the
 * callback as well.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class FriendRequestListItemController : ListItemController {
	[NonSerialized]
	private const string GUI_PATH = "GUI/Friend/FriendRequestListItem";
	[NonSerialized]
	private const string LABEL_FORMAT = "{0}:";
	// view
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
	public Transform enterLabelTrans;
	public Transform deleteLabelTrans;
	// data
	private FriendInfo data_;
	private ICallable finalCallback_;

	public static FriendRequestListItemController Create(FriendInfo data, ICallable callback, GameObject parent) {
		GameObject obj = (GameObject)GameObject.Instantiate(Resources.Load(GUI_PATH));
		NGUIUtility.SetParent(obj, parent);
		Vector3 objPos = obj.transform.localPosition;
		// Only z changes, to -1; x and y keep what parenting left.
		float objPosZ = objPos.z = -1;
		obj.transform.localPosition = objPos;
		FriendRequestListItemController item = (FriendRequestListItemController)obj.GetComponent(typeof(FriendRequestListItemController));
		item.Init(data, callback);
		return item;
	}

	/// <summary>
	/// Must run before any button handler, because they all read data_ and finalCallback_.
	/// </summary>
	public virtual void Init(FriendInfo data, ICallable callback) {
		data_ = data;
		finalCallback_ = callback;
		// naem
		NameIconHelper.GetInstance().SetName(data_.GetName(), data_.GetNobility(), nameTrans, false);
		// level
		NGUIUtility.SetLabelText(data_.GetLevel().ToString(), levelTrans);
		// icon
		NGUIUtility.SetSprite(GlobalConfig.GetPhotoNameById(data_.GetIcon()), iconTrans);
		// lable
		NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("arena_rank_name")), arenaLabelTrans);
		NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("rob_rank_name")), robLabelTrans);
		NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("user_attr_hp")), hpLabelTrans);
		NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("user_attr_armor")), armorLabelTrans);
		NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("user_attr_motion")), motionLabelTrans);
		NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("user_attr_attack")), attackLabelTrans);
		// data
		NGUIUtility.SetLabelText(data_.GetArenaRank().ToString(), arenaTrans);
		// The rob field shows the pillage rank.
		NGUIUtility.SetLabelText(data_.GetPillageRank().ToString(), robTrans);
		NGUIUtility.SetLabelText(data_.GetHp().ToString(), hpTrans);
		NGUIUtility.SetLabelText(data_.GetArmor().ToString(), armorTrans);
		NGUIUtility.SetLabelText(data_.GetMotion().ToString(), motionTrans);
		NGUIUtility.SetLabelText(data_.GetAttack().ToString(), attackTrans);
		// button
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_agree"), enterLabelTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_delete"), deleteLabelTrans);
	}

	public virtual void OnEnter() {
		// Agree and reject send the same "id" field; they differ only in protocol and success
		// handler.
		SocketNetCommand cmd = new SocketNetCommand(NetProtocol.ON_FRIEND_AGREE, new CallableAction<JsonValue>(RequestAgreeSuccess), new CallableAction<JsonValue>(RequestFail));
		cmd.AddField("id", data_.GetID());
		SocketManager.GetInstance().Send(cmd);
	}

	public virtual void RequestAgreeSuccess(JsonValue jsonData) {
		WeakTipController.Create(string.Format(LanguageManager.GetInstance().GetText("dialog_friend_agree_notify"), data_.GetName()));
		// The callback gets this row as its only argument, so the parent can remove both the row
		// and its data.
		finalCallback_.Call(new object[] { this });
	}

	public virtual void OnDelete() {
		SocketNetCommand cmd = new SocketNetCommand(NetProtocol.ON_FRIEND_REJECT, new CallableAction<JsonValue>(RequestRejectSuccess), new CallableAction<JsonValue>(RequestFail));
		cmd.AddField("id", data_.GetID());
		SocketManager.GetInstance().Send(cmd);
	}

	public virtual void RequestRejectSuccess(JsonValue jsonData) {
		WeakTipController.Create(string.Format(LanguageManager.GetInstance().GetText("dialog_friend_reject_notify"), data_.GetName()));
		// Rejecting also ends the row through the callback, just like agreeing.
		finalCallback_.Call(new object[] { this });
	}

	public virtual void RequestFail(JsonValue jsonData) {
		int statusCode = NetUtility.GetStatusCode(jsonData);
		// For 2000, 2002 and 2004 the row stays, so the player can still act on it; any other
		// failure code removes it.
		if (statusCode == 2000) {
			WeakTipController.Create(string.Format(LanguageManager.GetInstance().GetText("dialog_friend_add_has_been_friend_notify"), data_.GetName()));
		} else if (statusCode == 2002) {
			WeakTipController.Create(string.Format(LanguageManager.GetInstance().GetText("dialog_friend_cant_find_notify"), data_.GetName()));
		} else if (statusCode == 2004) {
			WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_friend_full_notify"));
		} else {
			// Unknown failures remove the row without a tip.
			finalCallback_.Call(new object[] { this });
		}
	}

	public virtual FriendInfo GetData() {
		return data_;
	}
}
