/*
 * Hosts the message, friend-list and request tabs and switches between them through their button
 * objects. Init creates the message tab at once and the other two in two chained coroutines, one
 * frame apart. isFriend_ decides which tab opens first: messages right away, or the friend list
 * once it exists. Each added tab starts inactive, and ActiveTab deactivates the rest and swaps the
 * button sprites.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class FriendTabController : UIRootComponent {
	public GameObject msgObj;
	public GameObject friendObj;
	public GameObject requestObj;
	public Transform closeTrans;
	// data
	private bool isFriend_;
	private Dictionary<GameObject, TabItemController> tabs_ = new Dictionary<GameObject, TabItemController>();
	private TabItemController currentTab_;

	[NonSerialized]
	private static string GUI_PATH = "GUI/Friend/FriendTabPanel";

	public static FriendTabController Create(bool isFriend) {
		GameObject obj = (GameObject)GameObject.Instantiate(Resources.Load(GUI_PATH));
		FriendTabController item = (FriendTabController)obj.GetComponent(typeof(FriendTabController));
		item.Init(isFriend);
		return item;
	}

	public virtual void Init(bool isFriend) {
		isFriend_ = isFriend;
		// lable
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_friend_msg_title"), msgObj.transform.FindChild("Label"));
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_friend_list_title"), friendObj.transform.FindChild("Label"));
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_friend_request_title"), requestObj.transform.FindChild("Label"));
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_close"), closeTrans);
		// tab
		AddTab(msgObj, FriendMsgController.Create());
		// The friend and request tabs are created on later frames, so they are absent right after
		// Init returns.
		StartCoroutine(LoadStep());
		if (!isFriend_) {
			ActiveTab(msgObj);
		}
	}

	public virtual System.Collections.IEnumerator LoadStep() {
		// Yielding a plain value such as 5 resumes on the next frame; it is not a frame count.
		yield return 5;
		AddTab(friendObj, FriendController.Create());
		if (isFriend_) {
			ActiveTab(friendObj);
		}
		StartCoroutine(LoadSecStep());
	}

	public virtual System.Collections.IEnumerator LoadSecStep() {
		yield return 5;
		AddTab(requestObj, FriendRequestController.Create());
	}

	public virtual void OnTab(GameObject target) {
		ActiveTab(target);
	}

	public virtual void OnClose(GameObject target) {
		foreach (TabItemController tab in tabs_.Values) {
			// Each tab is told Unactive before the panel ends.
			tab.Unactive();
		}
		End();
	}

	public override void OnResume() {
		base.OnResume();
		currentTab_.OnResume();
	}

	private void ActiveTab(GameObject tabObj) {
		// For an object not yet added, e.g. the request tab before LoadSecStep, no tab is switched
		// and currentTab_ becomes null.
		if (tabs_.TryGetValue(tabObj, out currentTab_)) {
			foreach(KeyValuePair<GameObject, TabItemController> kv in tabs_) {
				if (kv.Key != tabObj) {
					kv.Value.InActiveTab();
					SelectTab(kv.Key, false);
				}
			}
			currentTab_.ActiveTab();
			SelectTab(tabObj, true);
		}
	}

	private void AddTab(GameObject tabObj, TabItemController tabItem) {
		// Dictionary.Add throws on a duplicate key, so each tab object can be added only once.
		tabs_.Add(tabObj, tabItem);
		NGUIUtility.SetParent(tabItem.gameObject, gameObject);
		Vector3 localPosObj = tabItem.transform.localPosition;
		float posZ = localPosObj.z = -1;
		tabItem.transform.localPosition = localPosObj;
		// New tabs start hidden, so they show only when ActiveTab selects them.
		tabItem.InActiveTab();
	}

	private void SelectTab(GameObject tabObj, bool isSelect) {
		UISprite sprite = tabObj.GetComponentInChildren<UISprite>();
		if (sprite != null) {
			// The friend tab uses the mid sprites; the other two use the tab_enge sprites.
			if (tabObj == friendObj) {
				sprite.spriteName = isSelect ? "tab_selected_mid" : "tab_normal_mid";
			} else {
				sprite.spriteName = isSelect ? "tab_enge_pressed" : "tab_enge_normal";
			}
		}
	}
}
