	/// <summary>
	/// One trade message: the "name" field plus a KnapsackItem initialized from the same JSON
	/// object, whose name GetItemName returns.
	/// </summary>
	public class StoreTradeInfo
	{
		private string name_;
		
		private KnapsackItem item_;
				
		public virtual void Init(JsonValue jsonData)
		{
			
			name_ = jsonData.Get("name").GetString();
			
			item_ = new KnapsackItem();
			item_.Init(jsonData);
		}
		
		public virtual string GetName()
		{
			return name_;
		}
		
		public virtual KnapsackItem GetItem()
		{
			return item_;
		}
		
		public virtual string GetItemName()
		{
			return item_.GetName();
		}
	}
