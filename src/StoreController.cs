/*
 * Store screen that lists items for sale and recent trade messages, and refreshes the list on a
 * server-given timer. Init sets the labels, shows the current currency and messages, then sends
 * the store request. While a request is outstanding state_ is Refresh. Either response rebuilds
 * both lists from StoreManager and switches to Timing, after which Update shows a countdown and
 * sends a new request once it reaches zero. Item rows call RefreshUI after each purchase attempt.
 */
using System;
using System.Collections.Generic;
using UnityScript.Lang;

	public class StoreController : UIRootComponent
	{
		#region
		
		private const string GUI_PATH = "GUI/Store/StorePanel";
		
		private const short REQUEST_STORE = 2000;
		
		#endregion
		
		public UnityEngine.Transform titleTrans;
		
		public UnityEngine.Transform closeLabelTrans;
		
		public UnityEngine.Transform timeLabelTrans;
		
		public UITable uiStoreTable;
		
		public UITable uiTradeTable;
		
		public UnityEngine.Transform totalCoinLabelTrans;
		
		public UnityEngine.Transform totalMoneyLabelTrans;
		
		private List<StoreListItemController> items_ = new List<StoreListItemController>();
		
		private List<StoreTradeListItemController> tradeItems_ = new List<StoreTradeListItemController>();
		
		/// <summary>
		/// Defaults to Timing, the enum's first member, but Init calls RequestStore, which sets
		/// Refresh before any Update runs.
		/// </summary>
		private State state_;
		
		/// <summary>
		/// Absolute time at which the next request is sent, compared with GameManager's current
		/// time as seconds.
		/// </summary>
		private long nextRefreshTime_;
		
		private SocketNetCommand loadCommand_;
				
		public static StoreController Create ()
		{
			UnityEngine.GameObject go = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (UnityEngine.Resources.Load (GUI_PATH));
			
			StoreController controller = (StoreController)go.GetComponent (typeof (StoreController));
			controller.Init ();
			
			return controller;
		}

		public virtual void Init ()
		{
			NGUIUtility.SetLabelText( LanguageManager.GetInstance().GetText("dialog_store_title") , titleTrans);
			NGUIUtility.SetLabelText( LanguageManager.GetInstance().GetText("dialog_button_close") , closeLabelTrans);

			RefreshUI();
			
			RequestStore();
		}

		public virtual void Update ()
		{
			UpdateTime();
		}
		
		private void UpdateTime()
		{
			if(State.Timing != state_){
				return;
			}
			
			// With nextRefreshTime_ at 4600, time 4599 gives 1 and the label shows 00:00:01, while
			// time 4600 gives 0 and sends a request.
			int second = (int)(nextRefreshTime_ - GameManager.GetInstance().GetCurrentTime());
			if(second <= 0){
				
				// RequestStore switches to Refresh, so only one request goes out until a response
				// arrives.
				RequestStore();
			}else{
				
				TimeSpan timeSpan = TimeSpan.FromSeconds(second);
				NGUIUtility.SetLabelText(string.Format(LanguageManager.GetInstance().GetText("dialog_store_refresh_time_notify"), timeSpan.ToString() ), timeLabelTrans);
			}
		}
		
		private void UpdateState(State state)
		{
			state_ = state;
		}
		
		private void RequestStore()
		{
			UpdateState(State.Refresh);
			
			loadCommand_ = new SocketNetCommand (REQUEST_STORE, 
			                                                 new CallableAction(RequestStoreSuccess), 
			                                                 new CallableAction(RequestStoreFail));
			
			loadCommand_.UseSign ();
			SocketManager.GetInstance ().Send (loadCommand_);
		}
		
		private void RequestStoreSuccess(JsonValue jsonData)
		{
			StoreManager.GetInstance().Load(jsonData);
			
			RefreshData();
			
			RefreshMsgData();
			
			// The server's refreshTime counts from now. A refreshTime of 3600 received at time
			// 1000 schedules the next request for 4600.
			nextRefreshTime_ = StoreManager.GetInstance().GetRefreshTime() + GameManager.GetInstance().GetCurrentTime();
			
			UpdateState(State.Timing);
		}
		
		private void RequestStoreFail(JsonValue jsonData)
		{
			// nextRefreshTime_ stays unchanged, so if that moment has already passed, the next
			// Update sends another request.
			RefreshData();
			
			RefreshMsgData();
			
			UpdateState(State.Timing);
		}

		private void RefreshData()
		{
			// Old rows are ended before the list is cleared and rebuilt from StoreManager, and
			// each new row gets RefreshUI as its callback.
			foreach(StoreListItemController item in items_){
				item.End();
			}
			items_.Clear();
			
			foreach(StoreItem item in StoreManager.GetInstance().GetItems()){
				
				items_.Add( StoreListItemController.Create(item, new CallableAction(RefreshUI), uiStoreTable.gameObject ) );
			}
			
			uiStoreTable.Reposition();
		}
		
		private void RefreshMsgData()
		{
			foreach(StoreTradeListItemController item in tradeItems_){
				item.End();
			}
			tradeItems_.Clear();
			
			foreach(StoreTradeInfo item in StoreManager.GetInstance().GetMsgs()){
				
				tradeItems_.Add( StoreTradeListItemController.Create(item , uiTradeTable.gameObject) );
			}
			
			uiTradeTable.Reposition();
		}

		public virtual void RefreshUI()
		{
			NGUIUtility.SetLabelText(PlayerInfo.GetInstance().GetCoin().ToString(), totalCoinLabelTrans);
			NGUIUtility.SetLabelText(PlayerInfo.GetInstance().GetMoney().ToString(), totalMoneyLabelTrans);
			
			// Also rebuilds the trade messages, so every purchase callback refreshes both the
			// currency totals and the messages.
			RefreshMsgData();
		}

		public virtual void OnClose ()
		{
			if(loadCommand_ != null){
				loadCommand_.SetDestroy(true);
			}
			
			End();
		}
		
		public enum State{
			Timing,
			Refresh,
		}
	}
