/*
 * Lazily created singleton holding the latest store data: sale items, trade messages and the
 * refresh interval. Load rebuilds each part only when the response carries it. A missing or empty
 * "data" or "info" array keeps the previous list, and a missing "refreshTime" keeps the old value.
 * StoreController and StoreListItemController both feed responses into it.
 */
using System.Collections.Generic;

	public class StoreManager
	{
		
		private List<StoreItem> items_ = new List<StoreItem>();
		
		private List<StoreTradeInfo> msg_ = new List<StoreTradeInfo>();
		
		private long refreshTime_;

		
		private static StoreManager instance;

		static  public StoreManager GetInstance()
		{
			if (null == instance)
				instance = new StoreManager ();
			return instance;
		}


		public virtual void Load(JsonValue jsonData)
		{
			JsonValue jsonItems = jsonData.Get("data");
			if(!jsonItems.IsNull() && jsonItems.GetLength() > 0){
				items_.Clear();
				
				for(int i=0,c=jsonItems.GetLength(); i<c; i++)
				{
					StoreItem item = new StoreItem();
					item.Init( jsonItems.Get(i) );
					items_.Add(item);
				}
			}
			
			JsonValue jsonMsg = jsonData.Get("info");
			if(!jsonMsg.IsNull() && jsonMsg.GetLength() > 0){
				msg_.Clear();
				
				for(int i=0,c=jsonMsg.GetLength(); i<c; i++)
				{
					StoreTradeInfo item = new StoreTradeInfo();
					item.Init( jsonMsg.Get(i) );
					msg_.Add(item);
				}
			}
			
			if(!jsonData.Get("refreshTime").IsNull()){
				// StoreController adds this value to the current time to schedule its next
				// request.
				refreshTime_ = jsonData.Get("refreshTime").GetLong();
			}
		}
		
		public virtual List<StoreItem> GetItems()
		{
			return items_;
		}
		
		public virtual List<StoreTradeInfo> GetMsgs()
		{
			return msg_;
		}
		
		public virtual long GetRefreshTime()
		{
			return refreshTime_;
		}
	}
