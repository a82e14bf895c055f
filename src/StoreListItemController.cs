/*
 * One row of the store list. Create instantiates the row prefab under the given parent, sets local
 * z to -1, and calls Init, which fills the name, price, currency icon, buy button and reward icon
 * from the StoreItem. OnBuy checks that the player can pay, then sends a buy request. On success
 * the new currency and store data are applied, the item is marked bought and the button is hidden.
 * Success and failure both run the callback.
 */
using System;

	public class StoreListItemController : ListItemController
	{
		#region
		
		private const string GUI_PATH = "GUI/Store/StoreListItem";
		
		/// <summary>
		/// The count follows an "x" inside a color tag, so name "Potion" with count 3 gives "Potion
		/// [34e23c]x3[-]".
		/// </summary>
		private const string NAME_FORMATE = "{0} [34e23c]x{1}[-]";
		
		private const short REQUEST_STORE_BUY = 2001;
		
		private const int STORE_USE_FAIL = 1048;
		#endregion
		
		public UnityEngine.Transform nameTrans;
		
		public UnityEngine.Transform moneyTrans;
		
		public UnityEngine.Transform priceTrans;
		
		public UnityEngine.Transform buyLabelTrans;
		
		public UnityEngine.GameObject buyButtonObj;
		
		public StoryRewardController iconController;
		
		private StoreItem item_;
		
		private SocketNetCommand loadCommand_;
		
		public static StoreListItemController Create (StoreItem item,Boo.Lang.ICallable callback, UnityEngine.GameObject parent)
		{
			UnityEngine.GameObject go = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (UnityEngine.Resources.Load (GUI_PATH));
			
			NGUIUtility.SetParent(go, parent);
			
			UnityEngine.Vector3 position = go.transform.localPosition;
			position.z = -1;
			go.transform.localPosition = position;
			
			StoreListItemController controller = (StoreListItemController)go.GetComponent (typeof (StoreListItemController));
			controller.Init (item,callback);
			
			return controller;
		}

		public virtual void Init (StoreItem item,Boo.Lang.ICallable callback)
		{
			item_ = item;
			callback_ = callback;
			
			NGUIUtility.SetLabelText(string.Format(NAME_FORMATE, item_.GetName(), item_.GetNum()), nameTrans);
			
			NGUIUtility.SetSprite(item_.GetCurrencyIcon(), moneyTrans, true);
			// Coin prices go through CurrencyUtility.CutDownNum, and other currencies show the raw
			// number.
			if( item_.IsCoinType() )
				NGUIUtility.SetLabelText(CurrencyUtility.CutDownNum(item_.GetCurrency()), priceTrans);
			else
				NGUIUtility.SetLabelText(item_.GetCurrency().ToString(), priceTrans);
			
			RefreshButton();
			
			iconController.Init( item_.GetItem() );
		}
		
		private void RefreshButton()
		{
			// A bought item shows the bought label and hides its buy button, so this row offers no
			// second purchase.
			if(item_.IsBuy()){
				NGUIUtility.SetLabelText( LanguageManager.GetInstance().GetText("dialog_label_has_bought") , buyLabelTrans);
				NGUITools.SetActive(buyButtonObj, false);
			}else{
				NGUIUtility.SetLabelText( LanguageManager.GetInstance().GetText("dialog_button_buy") , buyLabelTrans);
				NGUITools.SetActive(buyButtonObj, true);
			}
		}

		public virtual void OnBuy()
		{
			// Without enough of the item's currency a tip is shown and no request is sent.
			if( !MoneyTypeHelper.CheckEnough(item_.GetCurrencyType(), item_.GetCurrency()) ){
				WeakTipController.Create( MoneyTypeHelper.GetMoneyTypeNoEnough(item_.GetCurrencyType())  );
				return;
			}
			
			loadCommand_ = new SocketNetCommand (REQUEST_STORE_BUY, 
			                                     new CallableAction(BuySuccess), 
			                                     new CallableAction(BuyFail));
			
			// Sends the store entry id, the wrapped item's id as "type", and the item's data.
			loadCommand_.AddField ("id", item_.GetID ());
			
			loadCommand_.AddField ("type", item_.GetItem().GetID());
			
			loadCommand_.AddField ("data", item_.GetItem().GetData());
			
			SocketManager.GetInstance ().Send (loadCommand_);
		}
		
		private void BuySuccess (JsonValue jsonData)
		{
			NetUtility.ProcessCurrency(jsonData, true);
			
			StoreManager.GetInstance().Load(jsonData);
			
			item_.Buy();
			
			RefreshButton();
			
			if(callback_ != null){
				callback_.Call(new object[0]);
			}
		}
		
		
		private void BuyFail (JsonValue jsonData)
		{
			int status = NetUtility.GetStatusCode(jsonData);
			// Only the STORE_USE_FAIL status shows a tip; every failure still runs the callback.
			if(status == STORE_USE_FAIL){
				WeakTipController.Create( LanguageManager.GetInstance().GetText("dialog_store_refresh_buy_fail_notify") );
			}
			
			if(callback_ != null){
				callback_.Call(new object[0]);
			}
		}

		public virtual StoreItem GetItem ()
		{
			return item_;
		}
		
		public override void End()
		{
			// The pending request is marked for destruction before the row itself is ended.
			if(loadCommand_ != null){
				loadCommand_.SetDestroy(true);
			}
			
			base.End();
		}
	}
