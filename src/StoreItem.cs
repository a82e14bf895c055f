	/// <summary>
	/// One item for sale, parsed from a store response entry. The same JSON object also initializes
	/// the wrapped KnapsackItem, which supplies the icon, name and count. Price and currency type
	/// come from "currency" and "currencyType", and the bought flag is true when "isBuy" is above
	/// 0. Buy only sets that flag locally, and the coin and diamond checks compare the stored
	/// currency type.
	/// </summary>
	public class StoreItem
	{
		private int id_;
		
		private KnapsackItem item_;
		
		private int currency_;
		
		private MoneyType currencyType_;
		
		private bool isBuy_;
				
		public virtual void Init(JsonValue jsonData)
		{
			
			id_ = jsonData.Get("id").GetInt();
			
			item_ = new KnapsackItem();
			item_.Init(jsonData);
			
			currency_ = jsonData.Get("currency").GetInt();
			
			currencyType_ = (MoneyType)jsonData.Get("currencyType").GetInt();
			
			isBuy_ = jsonData.Get("isBuy").GetInt() > 0;
		}
		
		
		public virtual int GetID()
		{
			return id_;
		}
		
		public virtual KnapsackItem GetItem()
		{
			return item_;
		}
		
		public virtual string GetIcon()
		{
			return item_.GetRewardIcon();
		}
		
		public virtual string GetName()
		{
			return item_.GetName();
		}
		
		public virtual int GetNum()
		{
			return item_.GetNum();
		}
		
		public virtual int GetCurrency()
		{
			return currency_;
		}
		
		public virtual bool IsCoinType()
		{
			return MoneyType.Coin == currencyType_;
		}
		
		public virtual bool IsDiamondType()
		{
			return MoneyType.Diamond == currencyType_;
		}
		
		public virtual string GetCurrencyIcon()
		{
			return CurrencyUtility.GetIcon(currencyType_);
		}
		
		public virtual MoneyType GetCurrencyType()
		{
			return currencyType_;
		}
		
		public virtual void Buy()
		{
			isBuy_ = true;
		}
		
		public virtual bool IsBuy()
		{
			return isBuy_;
		}
	}
