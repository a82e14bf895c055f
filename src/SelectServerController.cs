/*
 * Shows the server-selection panel. Create instantiates the prefab, and Init fills the labels and
 * sends a request for the server list. When the reply arrives, GetServerSuccess stores the sign,
 * notice and area list in SessionManager and settles on a current server. It then calls
 * RefreshData, which rebuilds one list item per server and highlights the current one. The
 * selection lives in currentItem_ and reaches SessionManager only when OnSave runs; OnClose drops
 * it. OnRestoreLastServer selects the last-login server and scrolls the list to it.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class SelectServerController : UIRootComponent
{
	[NonSerialized]
	const string LIST_PATH = "GUI/Init/SelectServerPanel";
	[NonSerialized]
	const int LIST_ITEM_HEIGHT = 90;
	[NonSerialized]
	const float TIME_MOVE = 0.5f;

	public Transform titleTrans;
	public UIGrid uiGrid;
	public Transform enterTrans;
	public Transform closeTrans;

	public GameObject restoreData;
	public Transform restoreTrans;
	public Transform restoreLabelTrans;

	// Data
	protected List<SelectServerListItemController> items_ = new List<SelectServerListItemController>();
	private SelectServerListItemController currentItem_;
	
	public static SelectServerController Create()
	{
		GameObject ui = (GameObject)GameObject.Instantiate(Resources.Load(LIST_PATH));
		SelectServerController obj = (SelectServerController)ui.GetComponent(typeof(SelectServerController));
		obj.Init();
		return obj;
	}
	
	public virtual void Init()
	{
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_select_server"), titleTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_enter"), enterTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_close"), closeTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_select_server_last_login_label"), restoreLabelTrans);
		
		GetServerList();
	}
	
	private void RefreshData()
	{
		// clean up
		foreach(SelectServerListItemController item in items_)
		{
			// Old rows are ended before the list is cleared, so a rebuild starts from an empty
			// grid.
			item.End();
		}
		
		currentItem_ = null;
		items_.Clear();
		
		foreach(AreaServerInfo info in SessionManager.GetInstance().GetServers())
		{
			// Each item calls OnSelectItem when picked, so currentItem_ always tracks the latest
			// pick.
			SelectServerListItemController item = SelectServerListItemController.Create(info, CallableAdapter.Create<SelectServerListItemController>(OnSelectItem), uiGrid.gameObject);
			
			// The item matching the current server is highlighted as it is created.
			if(SessionManager.GetInstance().GetCurrentServer() == info) OnSelectItem(item);
			
			items_.Add(item);
		}
		
		AreaServerInfo lastLoginServer = SessionManager.GetInstance().GetLastLoginServer();
		
		if(null != lastLoginServer)
			NGUIUtility.SetLabelText(lastLoginServer.GetName(), restoreTrans);
		else
			NGUIUtility.SetLabelText(string.Empty, restoreTrans);
		
		uiGrid.Reposition();
	}
	
	public virtual void OnRestoreLastServer(GameObject target)
	{
		AreaServerInfo lastLoginServer = SessionManager.GetInstance().GetLastLoginServer();
		
		if(null == lastLoginServer) return;
		
		for(int i = 0; i < items_.Count; i++)
		{
			if(items_[i].GetServer() == lastLoginServer)
			{
				OnSelectItem(items_[i]);
				// Rows are LIST_ITEM_HEIGHT (90) apart, so for the fourth item (i = 3) dragPanel's
				// Move is tweened to (0, 270, 0) over TIME_MOVE seconds.
				int height = LIST_ITEM_HEIGHT * i;
				Holoville.HOTween.HOTween.To(dragPanel, TIME_MOVE, new Holoville.HOTween.TweenParms().Prop("Move", new Vector3(0, height, 0))).Play();
				
				break;
			}
		}
	}
	
	public virtual void OnSave(GameObject target)
	{
		// With nothing selected, saving only closes the panel and leaves the current server as it
		// was.
		if(currentItem_ != null)
		{
			AreaServerInfo server = currentItem_.GetServer();
			SessionManager.GetInstance().SetCurrentServer(server);
			
			LoginManager.GetInstance().RefreshServerName();
		}
		
		End();
	}
	
	public virtual void OnClose(GameObject target)
	{
		End();
	}
	
	/// <summary>
	/// Clears the previous highlight first, so only one item shows as selected. The item must not
	/// be null, because SetSelect is called on it directly.
	/// </summary>
	public virtual void OnSelectItem(SelectServerListItemController item)
	{
		if(null != currentItem_) currentItem_.SetSelect(false);
		
		currentItem_ = item;
		currentItem_.SetSelect(true);
	}
	
	private void GetServerList()
	{
		// The reply arrives later through GetServerSuccess; the list stays empty until then.
		SocketNetCommand cmd = new SocketNetCommand(NetProtocol.ON_GET_SERVERS, GetServerSuccess);
		
		cmd.SetHost ("203.0.113.10");
		cmd.SetPort(2234);
		cmd.UnAddGID();
		
		cmd.AddField ("nSign", SessionManager.GetInstance().GetSign());
		cmd.AddField ("lang" , LanguageManager.GetInstance().GetLanguage());
		cmd.AddField ("version", "1.5");
		
		SocketManager.GetInstance ().Send (cmd);
	}
	
	private void GetServerSuccess (JsonValue jsonData)
	{
		// A maintenance reply shows a tip and leaves the sign, the list and the current server
		// untouched.
		if(NetUtility.GetStatusCode(jsonData) == NetStatusCode.UNKNOW_ERROR)
		{
			WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_server_maintain"));
			return;
		}
		
		// nSign and notice are optional in the reply; when either is null, SessionManager keeps
		// the value it already has.
		if(!jsonData.Get("nSign").IsNull())
			SessionManager.GetInstance().SetSign(jsonData.Get("nSign").GetString());

		if(!jsonData.Get("notice").IsNull())
			SessionManager.GetInstance().SetNotice(jsonData.Get("notice").GetString());

		SessionManager.GetInstance().SetServers(jsonData.Get ("areaList"));
		
		AreaServerInfo server = SessionManager.GetInstance().GetCurrentServer();
		
		// 如果已经记录了区服，则使用记录的，防止服务器改了Name导致不匹配
		if(null != server)
			server = SessionManager.GetInstance().GetServer(server.GetID());

		// The fallback order is the stored server found again by ID, then the last-login server,
		// then the first in the list. SetCurrentServer can still receive null if all three come
		// back empty.
		if(null == server)
			server = SessionManager.GetInstance().GetLastLoginServer();

		if(null == server)
			server = SessionManager.GetInstance().GetFirstServer();

		SessionManager.GetInstance().SetCurrentServer(server);

		// Runs after SetCurrentServer so the refresh sees the server just chosen.
		LoginManager.GetInstance().RefreshServerName();

		RefreshData();
	}
}
