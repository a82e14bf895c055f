/*
 * A purchase panel for one sail logo. OnBuy checks the player's money for the configured currency
 * and amount. It either shows a shortfall tip or sends a buy request, whose reply updates the
 * player's owned logos and currency, calls the caller's success callback and closes the panel.
 */
using System;
using UnityEngine;

[Serializable]
public class SailLogoItemBuyPanel : RequireBuyPanel
{
	public UISprite logoSprite;

	private SailPartType sailPartType_;

	private Boo.Lang.ICallable successCallback_;

	public static SailLogoItemBuyPanel Create(GameObject prePanel, RequireConfig sailLogoRequireConfig, SailPartType sailPartType, Boo.Lang.ICallable successCallback)
	{
		GameObject gameObject = (GameObject)Instantiate(prePanel);
		SailLogoItemBuyPanel component = (SailLogoItemBuyPanel)gameObject.GetComponent(typeof(SailLogoItemBuyPanel));
		component.Init(sailLogoRequireConfig, sailPartType, successCallback);
		return component;
	}

	public virtual void Init(RequireConfig sailLogoRequireConfig, SailPartType sailPartType, Boo.Lang.ICallable successCallback)
	{
		base.Init(sailLogoRequireConfig);
		NGUIUtility.SetSprite(sailPartType.id_.ToString(), logoSprite.transform, false);
		sailPartType_ = sailPartType;
		successCallback_ = successCallback;
	}

	public virtual void OnBuy()
	{
		if (!MoneyTypeHelper.CheckEnough(requireConfig_.moneyType_, requireConfig_.moneyCount_))
		{
			// The shortfall tip is drawn 10 below the top layer depth.
			WeakTipController weakTipController = WeakTipController.Create(MoneyTypeHelper.GetMoneyTypeNoEnough(requireConfig_.moneyType_));
			weakTipController.SetFinalDepth(UIManager.TOP_LAYER_Z - 10);
		}
		else
		{
			SocketNetCommand socketNetCommand = new SocketNetCommand(NetProtocol.ON_BUY_SUIT_SAIL, new CallableAdapter<JsonValue>(OnBuySuccess));
			// The request names the config id, not the sail part id.
			socketNetCommand.AddField("sailLogo", requireConfig_.id_);
			SocketManager.GetInstance().Send(socketNetCommand);
		}
	}

	public virtual void OnBuySuccess(JsonValue json)
	{
		// Owned logos are refreshed before the callback runs, so the callback's IsInSailLogos
		// check already sees the new logo.
		PlayerInfo.GetInstance().SetSailLogos(json.Get("sailLogos"));
		// The amount deducted and its currency come from the server reply, not from the local
		// config.
		MoneyTypeHelper.CutDown((MoneyType)json.Get("currencyType").GetInt(), json.Get("costCurrency").GetInt(), true);
		if (successCallback_ != null)
		{
			successCallback_.Call(new object[] { json });
		}
		End();
	}

	protected override string GetProductName()
	{
		return LanguageManager.GetInstance().GetText("dialog_sail_logo_name");
	}
}
