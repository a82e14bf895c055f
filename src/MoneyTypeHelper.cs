/// <summary>
/// Per-currency lookups for prices given as a MoneyType and an amount: the player's balance check,
/// the currency's name, its "not enough" tip, its icon, and the deduction after a purchase.
/// MoneyType.None costs nothing and has no name.
/// </summary>
[System.Serializable]
public class MoneyTypeHelper
{
	public static bool CheckEnough(MoneyType type, int count)
	{
		switch (type)
		{
		case MoneyType.Coin:
			return PlayerInfo.GetInstance().IsCoinEnough(count);
		case MoneyType.Diamond:
			return PlayerInfo.GetInstance().IsMoneyEnough(count);
		case MoneyType.Repute:
			return PlayerInfo.GetInstance().IsReputeEnough(count);
		}
		return true;
	}

	public static string GetMoneyTypeName(MoneyType type)
	{
		switch (type)
		{
		case MoneyType.Coin:
			return LanguageManager.GetInstance().GetText(LanguageConstant.BASIC_COIN);
		case MoneyType.Diamond:
			return LanguageManager.GetInstance().GetText(LanguageConstant.BASIC_MONEY);
		case MoneyType.Repute:
			return LanguageManager.GetInstance().GetText(LanguageConstant.BASIC_REPUTE);
		}
		return string.Empty;
	}

	public static string GetMoneyTypeNoEnough(MoneyType type)
	{
		switch (type)
		{
		case MoneyType.Coin:
			return LanguageManager.GetInstance().GetText(LanguageConstant.NO_ENOUGH_COIN);
		case MoneyType.Diamond:
			return LanguageManager.GetInstance().GetText(LanguageConstant.NO_ENOUGH_MONEY);
		case MoneyType.Repute:
			return LanguageManager.GetInstance().GetText(LanguageConstant.NO_ENOUGH_REPUTE);
		}
		return string.Empty;
	}

	public static string GetCurrencyIconName(MoneyType type)
	{
		return CurrencyUtility.GetIcon(type);
	}

	/// <summary>
	/// Deducts the amount as NetUtility.ProcessCurrency does for a cost: the HUD gets the currency
	/// message, and with isTip the weak tip shows the loss.
	/// </summary>
	public static void CutDown(MoneyType type, int count, bool isTip)
	{
		PlayerInfo player = PlayerInfo.GetInstance();
		int prev;
		switch (type)
		{
		case MoneyType.Coin:
			prev = player.GetCoin();
			player.CostCoin(count);
			NetUtility.SendCurrencyMessage(new CurrencyPack(type, prev, player.GetCoin() - prev));
			if (isTip)
				WeakTipManager.GetInstance().DecCoin(count);
			break;
		case MoneyType.Diamond:
			prev = player.GetMoney();
			player.CostMoney(count);
			NetUtility.SendCurrencyMessage(new CurrencyPack(type, prev, player.GetMoney() - prev));
			if (isTip)
				WeakTipManager.GetInstance().DecMoney(count);
			break;
		case MoneyType.Repute:
			prev = player.GetRepute();
			player.CostRepute(count);
			NetUtility.SendCurrencyMessage(new CurrencyPack(type, prev, player.GetRepute() - prev));
			if (isTip)
				WeakTipManager.GetInstance().DecRepute(count);
			break;
		}
	}
}
