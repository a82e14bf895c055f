/// <summary>
/// Static money-display helpers: shorten an amount to whole ten-thousands, and map a money type to
/// a knapsack icon.
/// </summary>
[System.Serializable]
public class CurrencyUtility
{
	[System.NonSerialized]
	private const string TEN_THOUSAND_FORMAT = "{0}w";
	
	public static string CutDownNum(int val)
	{
		// Integer division truncates, so 25999 gives "2w".
		return string.Format(TEN_THOUSAND_FORMAT, val / 10000);
	}
	
	public static string GetIcon(MoneyType type)
	{
		string icon = null;
		
		switch (type)
		{
		case MoneyType.Coin:
			icon = KnapsackManager.GetInstance().GetIcon(KnapsackType.Coin);
			break;
		
		case MoneyType.Diamond:
			icon = KnapsackManager.GetInstance().GetIcon(KnapsackType.Money);
			break;
		
		case MoneyType.Repute:
			break;
		}
		
		return icon;
	}
}
