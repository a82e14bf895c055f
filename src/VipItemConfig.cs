/// <summary>
/// Describes one VIP entry parsed from JSON: a level, a type, a value, an extra string and a
/// display flag. Display-only entries feed the level list through GetLocalName. Reward types become
/// knapsack items through ToKnapsackItem. The Is methods let callers test the type.
/// </summary>
[System.Serializable]
public class VipItemConfig
{
	[System.Serializable]
	public enum VipType
	{
		None = 0,
		BuildingCount = 1,
		BarRefreshCount = 2,
		SkillResetCount = 3,
		BuyEngCount = 4,
		MoneyToCoinCount = 5,
		CollectAllCoinOnce = 6,
		SkillSlot = 7,
		PrisonCapacity = 8,
		VipDailyMoney = 9,
		VipSailorTokenSwitch = 10,
		/// <summary>
		/// Values from 10001 up are reward types; the values below describe privileges and never
		/// produce a knapsack item.
		/// </summary>
		RewardRepute = 10001,
		RewardCoin = 10002,
		RewardSmallBook = 10003,
		RewardMediumBook = 10004,
		RewardLargeBook = 10005,
		RewardSailorToken = 10006
	}
	
	private int id_;
	private string name_;
	private int level_;
	private VipType type_;
	private int value_;
	private string ext_;
	private bool isDisplay_;
	
	public virtual void Init(JsonValue jsonData)
	{
		id_ = jsonData.Get("itemId").GetInt();
		name_ = jsonData.Get("name").GetString();
		level_ = jsonData.Get("level").GetInt();
		type_ = (VipType)jsonData.Get("type").GetInt();
		value_ = jsonData.Get("value").GetInt();
		ext_ = jsonData.Get("ext1").GetString();
		// Any positive number counts as displayed.
		isDisplay_ = jsonData.Get("isDisplay").GetInt() > 0;
	}
	
	public virtual int GetID()
	{
		return id_;
	}
	
	public virtual string GetLocalName()
	{
		// The text found for name_ is used as a format string, with value_ as its argument.
		return string.Format(LanguageManager.GetInstance().GetText(name_), value_);
	}
	
	public virtual int GetLevel()
	{
		return level_;
	}
	
	public virtual bool IsBuyEngCount()
	{
		return type_ == VipType.BuyEngCount;
	}
	
	public virtual bool IsMoneyToCoinCount()
	{
		return type_ == VipType.MoneyToCoinCount;
	}
	
	public virtual bool IsBarRefreshCount()
	{
		return type_ == VipType.BarRefreshCount;
	}
	
	public virtual bool IsSkillResetCount()
	{
		return type_ == VipType.SkillResetCount;
	}
	
	public virtual bool IsDisplay()
	{
		return isDisplay_;
	}
	
	public virtual KnapsackItem ToKnapsackItem()
	{
		KnapsackItem item = null;
		
		// Only five reward types map to an item. Any other type, including RewardMediumBook,
		// returns null, and callers skip it.
		switch (type_)
		{
		case VipType.RewardRepute:
			item = KnapsackItem.Create(KnapsackType.Repute, GetNum());
			break;
		
		case VipType.RewardCoin:
			item = KnapsackItem.Create(KnapsackType.Coin, GetNum());
			break;
		
		case VipType.RewardSmallBook:
			item = KnapsackItem.Create(KnapsackType.ExpBook1, GetNum());
			break;
		
		case VipType.RewardLargeBook:
			item = KnapsackItem.Create(KnapsackType.ExpBook3, GetNum());
			break;
		
		case VipType.RewardSailorToken:
			item = KnapsackItem.Create(KnapsackType.SailorToken, GetNum());
			// Sailor tokens also carry ext_, read from the ext1 field.
			item.SetData(ext_);
			break;
		}
		
		return item;
	}
	
//	奖励类型
	public virtual bool IsRewardRepute()
	{
		return type_ == VipType.RewardRepute;
	}
	
	public virtual bool IsRewardCoin()
	{
		return type_ == VipType.RewardCoin;
	}
	
	public virtual bool IsRewardSmallBook()
	{
		return type_ == VipType.RewardSmallBook;
	}
	
	public virtual bool IsRewardLargeBook()
	{
		return type_ == VipType.RewardLargeBook;
	}
	
	public virtual bool IsSailorToken()
	{
		return type_ == VipType.RewardSailorToken;
	}
	
	public virtual int GetNum()
	{
		// The amount handed to the knapsack item and to GetLocalName's format.
		return value_;
	}
	
	public virtual string GetExt()
	{
		return ext_;
	}
}
