/*
 * Purchase panel for a ship suit. It is built from a prefab, checks the player's currency and asks
 * the server to buy the suit. When the reply arrives, it updates the selected suit, the owned
 * suits and the currency, then closes.
 */
using UnityEngine;

public class SuitBuyPanel : RequireBuyPanel
{
	public static SuitBuyPanel Create(GameObject prePanel, RequireConfig suitConfig)
	{
		GameObject curPanel = (GameObject)GameObject.Instantiate(prePanel);
		SuitBuyPanel panel = (SuitBuyPanel)curPanel.GetComponent(typeof(SuitBuyPanel));
		panel.Init(suitConfig);
		return panel;
	}

	public override void Init(RequireConfig suitConfig)
	{
		base.Init(suitConfig);
	}

	public virtual void OnBuy()
	{
		if (!MoneyTypeHelper.CheckEnough(requireConfig_.moneyType_, requireConfig_.moneyCount_))
		{
			WeakTipController.Create(MoneyTypeHelper.GetMoneyTypeNoEnough(requireConfig_.moneyType_));
		}
		else
		{
			// OnBuySuccess runs only when the server replies, so nothing changes locally before
			// then.
			SocketNetCommand request = new SocketNetCommand(NetProtocol.ON_BUY_SUIT, OnBuySuccess);
			request.AddField("suit", requireConfig_.id_);
			SocketManager.GetInstance().Send(request);
		}
	}

	public virtual void OnBuySuccess(JsonValue json)
	{
		PlayerInfo.GetInstance().SetSelectSuit(json.Get("suit").GetInt());
		PlayerInfo.GetInstance().SetSuits(json.Get("suits"));
		// The currency type and amount come from the reply, not from the config.
		MoneyTypeHelper.CutDown((MoneyType)json.Get("currencyType").GetInt(), json.Get("costCurrency").GetInt(), true);
		End();
	}

	protected override string GetProductName()
	{
		return LanguageManager.GetInstance().GetText("dialog_ship_suit_name");
	}
}
