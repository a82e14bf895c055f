/*
 * Applies server reward and cost payloads to the local player, and builds or reads the common
 * fields of socket messages. ProcessCurrency parses a reply into a RewardInfo and deducts costs
 * before adding gains. For each coin, money or repute change it sends the old value and the signed
 * delta to the base UI panel, and it can also queue weak tips. The physical power dialog offers
 * one of three things: claim the daily power task, buy power, or a refusal tip. Its callbacks send
 * socket commands whose success handlers run ProcessCurrency with tips on. SocketManager.Send
 * calls FilterCommand on each command before sending it.
 */
using UnityEngine;

using System;

[Serializable]
public class NetUtility
{
	/// <summary>
	/// JSON field names for the identity fields that are stamped onto outgoing commands.
	/// </summary>
	[NonSerialized]
	public const string GAME_PROFILE_ID = "gpId";
	[NonSerialized]
	public const string MAC_ADDRESS = "mac";
	[NonSerialized]
	public const string OPID = "opId";

	[NonSerialized]
	public const string COIN = "coin";
	[NonSerialized]
	public const string MONEY = "money";
	[NonSerialized]
	public const string REPUTE = "repute";
	[NonSerialized]
	public const string EXP = "exp";
	[NonSerialized]
	public const string PP = "pp";

	[NonSerialized]
	public const string ADD_COIN = "addCoin";
	[NonSerialized]
	public const string ADD_MONEY = "addMoney";
	[NonSerialized]
	public const string ADD_REPUTE = "addRepute";
	[NonSerialized]
	public const string ADD_PP = "addPp";

	[NonSerialized]
	public const string COST_COIN = "costCoin";
	[NonSerialized]
	public const string COST_MONEY = "costMoney";
	[NonSerialized]
	public const string COST_REPUTE = "costRepute";
	[NonSerialized]
	public const string COST_PP = "costPp";

	[NonSerialized]
	public const string ADD_EXP = "addExp";

	[NonSerialized]
	public const string REWARD_INFO = "rewardInfo";
	[NonSerialized]
	public const string COST_INFO = "costInfo";

	/// <summary>
	/// Same as the two-argument overload, but no weak tips are queued.
	/// </summary>
	public static RewardInfo ProcessCurrency(JsonValue json)
	{
		return ProcessCurrency(json, false);
	}

	public static RewardInfo ProcessCurrency(JsonValue json, bool isTip)
	{
		RewardInfo rewardInfo = new RewardInfo();
		rewardInfo.Init(json);

		// prevMoney is reused for each currency, and the delta is read back from PlayerInfo after
		// the change. For example, with 500 coins and a cost of 120 that is fully subtracted, the
		// panel gets CurrencyPack(Coin, 500, -120).
		int prevMoney = 0;
		// Costs are applied before rewards. A branch runs only for a positive amount, so zero or
		// negative values in the payload change nothing.
		if (rewardInfo.GetCostCoin() > 0) {
			prevMoney = PlayerInfo.GetInstance().GetCoin();
			PlayerInfo.GetInstance().CostCoin(rewardInfo.GetCostCoin());
			SendCurrencyMessage(new CurrencyPack(MoneyType.Coin, prevMoney, PlayerInfo.GetInstance().GetCoin() - prevMoney));
			if (isTip)
				WeakTipManager.GetInstance().DecCoin(rewardInfo.GetCostCoin());
		}
		if (rewardInfo.GetCostMoney() > 0) {
			prevMoney = PlayerInfo.GetInstance().GetMoney();
			PlayerInfo.GetInstance().CostMoney(rewardInfo.GetCostMoney());
			SendCurrencyMessage(new CurrencyPack(MoneyType.Diamond, prevMoney, PlayerInfo.GetInstance().GetMoney() - prevMoney));
			if (isTip)
				WeakTipManager.GetInstance().DecMoney(rewardInfo.GetCostMoney());
		}
		if (rewardInfo.GetCostRepute() > 0) {
			prevMoney = PlayerInfo.GetInstance().GetRepute();
			PlayerInfo.GetInstance().CostRepute(rewardInfo.GetCostRepute());
			SendCurrencyMessage(new CurrencyPack(MoneyType.Repute, prevMoney, PlayerInfo.GetInstance().GetRepute() - prevMoney));
			if (isTip)
				WeakTipManager.GetInstance().DecRepute(rewardInfo.GetCostRepute());
		}
		// Physical power updates PlayerInfo and tips but sends no CurrencyPack to the base panel.
		if (rewardInfo.GetCostPp() > 0) {
			PlayerInfo.GetInstance().CostPhysicalPower(rewardInfo.GetCostPp());
			if (isTip)
				WeakTipManager.GetInstance().DecPhysicalPower(rewardInfo.GetCostPp());
		}

		if (rewardInfo.GetCoin() > 0) {
			prevMoney = PlayerInfo.GetInstance().GetCoin();
			PlayerInfo.GetInstance().AddCoin(rewardInfo.GetCoin());
			SendCurrencyMessage(new CurrencyPack(MoneyType.Coin, prevMoney, PlayerInfo.GetInstance().GetCoin() - prevMoney));
			if (isTip)
				WeakTipManager.GetInstance().AddCoin(rewardInfo.GetCoin());
		}
		if (rewardInfo.GetMoney() > 0) {
			prevMoney = PlayerInfo.GetInstance().GetMoney();
			PlayerInfo.GetInstance().AddMoney(rewardInfo.GetMoney());
			SendCurrencyMessage(new CurrencyPack(MoneyType.Diamond, prevMoney, PlayerInfo.GetInstance().GetMoney() - prevMoney));
			if (isTip)
				WeakTipManager.GetInstance().AddMoney(rewardInfo.GetMoney());
		}
		if (rewardInfo.GetRepute() > 0) {
			prevMoney = PlayerInfo.GetInstance().GetRepute();
			PlayerInfo.GetInstance().AddRepute(rewardInfo.GetRepute());
			SendCurrencyMessage(new CurrencyPack(MoneyType.Repute, prevMoney, PlayerInfo.GetInstance().GetRepute() - prevMoney));
			if (isTip)
				WeakTipManager.GetInstance().AddRepute(rewardInfo.GetRepute());
		}
		if (rewardInfo.GetPhysicalPower() > 0) {
			PlayerInfo.GetInstance().AddPhysicalPower(rewardInfo.GetPhysicalPower());
			if (isTip)
				WeakTipManager.GetInstance().AddPhysicalPower(rewardInfo.GetPhysicalPower());
		}

		// Experience only produces a tip item here; this branch does not change PlayerInfo.
		if (rewardInfo.GetExp() > 0) {
			if (isTip)
				WeakTipManager.GetInstance().AddKnapsackItem(KnapsackItem.Create(KnapsackType.Exp, rewardInfo.GetExp()));
		}

		// Reward items are added to the knapsack first, and cost items are taken out afterwards.
		foreach (KnapsackItem item in rewardInfo.GetItems()) {
			KnapsackManager.GetInstance().Add(item);
			if (isTip)
				WeakTipManager.GetInstance().AddKnapsackItem(item);
		}

		foreach (KnapsackItem item in rewardInfo.GetCostItems()) {
			KnapsackManager.GetInstance().Cost(item);
			if (isTip)
				WeakTipManager.GetInstance().DecKnapsackItem(item);
		}

		return rewardInfo;
	}
	
	/// <summary>
	/// Notifies the base panel through Unity SendMessage. With DontRequireReceiver, a panel that
	/// has no AddCurrency method raises no error. A missing UIManager or panel silently drops the
	/// update.
	/// </summary>
	public static void SendCurrencyMessage(CurrencyPack pack)
	{
		if (UIManager.GetInstance() == null)	return;
		UIComponent component = UIManager.GetInstance().GetBasePanel();

		if (component == null)	return;
		component.gameObject.SendMessage("AddCurrency", pack, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// ProcessAllTask runs before the checks below read the daily task flag and the purchase count.
	/// The dialog is chosen in this order: an unclaimed daily power task offers the claim;
	/// otherwise, remaining purchases offer a purchase priced by GlobalConfigManager; otherwise, a
	/// refusal tip is shown.
	/// </summary>
	public static void ShowBuyPhysicalPowerDialog()
	{
		TaskManager.GetInstance().ProcessAllTask();
		if (!PlayerInfo.GetInstance().IsGetDailyPpTask())
			UIConfirmController.CreateWithText(GetPhysicalPowerTaskCallback, null, 
			                                   string.Format(LanguageManager.GetInstance().GetText("dialog_can_get_physical_power_task_notify"), 
			                                                 PlayerInfo.GetInstance().GetPhysicalPower()));
		else if (PlayerInfo.GetInstance().GetBuyPpTimes() > 0)
			UIConfirmController.CreateWithText(BuyPhysicalPowerCallback, null, 
			                                   string.Format(LanguageManager.GetInstance().GetText("dialog_can_buy_physical_power_notify"), 
			                              GlobalConfigManager.GetBuyPhysicalPowerMoney(PlayerInfo.GetInstance()), 
											  PlayerInfo.GetInstance().GetBuyPpTimes(), 
											  PlayerInfo.GetInstance().GetPhysicalPower()));
		else
			WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_cant_buy_physical_power_notify"));
	}

	private static void GetPhysicalPowerTaskCallback()
	{
		// Asks for the reward of the task returned by GetPpTask. The reply goes to the success
		// handler or the fail handler below.
		SocketNetCommand cmd = new SocketNetCommand(NetProtocol.ON_RECEIVE_REWARD, GetPhysicalPowerTaskSuccess, GetPhysicalPowerTaskFail);
		cmd.AddField("taskId", TaskManager.GetInstance().GetPpTask().GetID());
		SocketManager.GetInstance().Send(cmd);
	}

	private static void GetPhysicalPowerTaskSuccess(JsonValue jsonData)
	{
		ProcessCurrency(jsonData, true);
		// Marks the daily power task as claimed, so the next dialog call goes on to the purchase
		// branch.
		PlayerInfo.GetInstance().SetGetDailyPpTask(true);
		PlayerInfo.GetInstance().AddFinishedDailyTaskType((int)TaskManager.GetInstance().GetPpTask().GetTaskType());
	}
	
	private static void GetPhysicalPowerTaskFail(JsonValue jsonData)
	{
		// On status code 1023 the task is still marked claimed and its type recorded as finished,
		// but no reward is applied.
		if (GetStatusCode(jsonData) == 1023) {
			PlayerInfo.GetInstance().SetGetDailyPpTask(true);
			PlayerInfo.GetInstance().AddFinishedDailyTaskType((int)TaskManager.GetInstance().GetPpTask().GetTaskType());
		}
	}

	private static void BuyPhysicalPowerCallback()
	{
		// Only a success handler is registered for the purchase.
		SocketNetCommand cmd = new SocketNetCommand(NetProtocol.ON_BUY_PHYSICAL_POWER, BuyPhysicalPowerSuccess);
		SocketManager.GetInstance().Send(cmd);
	}
	
	private static void BuyPhysicalPowerSuccess(JsonValue jsonData)
	{
		ProcessCurrency(jsonData, true);
		// The tip shows MaxPhysicalPower. SetPhysicalPower then overwrites the stored power with
		// the reply's pp field, replacing any power change ProcessCurrency made. The remaining
		// purchase count comes from the buyTimes field.
		WeakTipManager.GetInstance().AddPhysicalPower(GlobalConfigManager.MaxPhysicalPower);
		PlayerInfo.GetInstance().SetPhysicalPower(jsonData.Get(PP).GetInt());
		PlayerInfo.GetInstance().SetBuyPpTimes(jsonData.Get("buyTimes").GetInt());
	}

	/// <summary>
	/// gpId is added only when the command asks for it, and mac likewise. opId is added every time,
	/// as a newly generated GUID on each call.
	/// </summary>
	public static void FilterCommand(SocketNetCommand command)
	{
		if (command.IsAddGID())
			command.AddField(GAME_PROFILE_ID, PlayerInfo.GetInstance().GetUserId());
		if (command.IsAddMac())
			AddMacAddress(command);
		command.AddField(OPID, PlatformUtility.GenerateGUID());
	}
	
	public static void SetGameProfileId(JsonValue jsonData, string userId)
	{
		jsonData.Add(GAME_PROFILE_ID, userId);
	}

	public static void SetGameProfileId(SocketNetCommand command, string userId)
	{
		command.AddField(GAME_PROFILE_ID, userId);
	}
	
	public static string GetGameProfileId(JsonValue jsonData)
	{
		return jsonData.Get(GAME_PROFILE_ID).GetString();
	}
	
	/// <summary>
	/// Success is status code 0, read by GetStatusCode from the integer at sc.
	/// </summary>
	public static bool IsSuccess(JsonValue jsonData)
	{
		return GetStatusCode(jsonData) == 0;
	}

	public static bool IsDataNew(JsonValue jsonData)
	{
		return GetStatusCode(jsonData) == 1003;
	}
	
	public static int GetStatusCode(JsonValue jsonData)
	{
		return jsonData.Get("sc").GetInt();
	}

	/// <summary>
	/// Writes a success status and the current time into a JSON object built locally, so that
	/// IsSuccess reports true for it.
	/// </summary>
	public static void FakeStatusAssign(JsonValue json)
	{
		json.Add("sc", 0);
		json.Add("timeNow", HTUtility.GetStandardFileTime());
	}

	public static void AddMacAddress(SocketNetCommand command)
	{
		command.AddField(MAC_ADDRESS, SessionManager.GetInstance().GetMacAddr());
	}

}
