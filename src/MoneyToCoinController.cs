/*
 * Shows the dialog that exchanges money for coins. Create loads the panel prefab and calls Init,
 * which sets localized labels, starts the shine tween and fills the numbers through RefreshUI.
 * OnEnter checks the coin cap and the current price, then sends ON_BUY_COIN. The reply reaches
 * BuyCoinSuccess, which updates player state and refreshes the labels.
 */
using UnityEngine;
using Holoville.HOTween;
#pragma warning disable 0219
#pragma warning disable 0162
#pragma warning disable 0168
#pragma warning disable 0618
#pragma warning disable 0169
public  class MoneyToCoinController : UIRootComponent 
{
	[System.NonSerialized]
	private  const string GUI_PATH="GUI/MoneyToCoinPanel";

	public  Transform titleLabelTrans;

	public  Transform enterLabelTrans;

	public  Transform closeLabelTrans;

	public  Transform totalMoneyLabelTrans;

	public  Transform coinLabelTrans;

	public  Transform consumeLabelTrans;

	public  Transform consumeValueTrans;

	public  Transform gainLabelTrans;

	public  Transform gainValueTrans;

	public  UISprite shineSprite;
	
	public static new MoneyToCoinController Create()
	{
		GameObject go=((GameObject)Object.Instantiate(Resources.Load(GUI_PATH)));
		MoneyToCoinController c=((MoneyToCoinController)go.GetComponent(typeof(MoneyToCoinController)));
		c.Init();
		return c;
	}
	
	public virtual  void  Init()
	{
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_money_to_coin_title"),titleLabelTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_close"),closeLabelTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_exchange"),enterLabelTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_label_consume"),consumeLabelTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_label_gain"),gainLabelTrans);
		// Fades the shine sprite toward half alpha over two seconds and back, looping without end
		// (-1 loops, yoyo).
		Holoville.HOTween.HOTween.To(shineSprite,2,new TweenParms().Prop("color",new Color(1,1,1,0.5f)).Loops(-1,LoopType.Yoyo)).Play();
		RefreshUI();
	}
	
	public virtual  void  RefreshUI()
	{
		NGUIUtility.SetLabelText(PlayerInfo.GetInstance().GetMoney().ToString(),totalMoneyLabelTrans);
		NGUIUtility.SetLabelText(PlayerInfo.GetInstance().GetCoin().ToString(),coinLabelTrans);
		// The price depends on how many exchanges have already been made, so it can change after
		// each purchase, while the coin gain is one fixed amount.
		NGUIUtility.SetLabelText(GlobalConfigManager.GetDeltaNumOfExchangeDiamond(PlayerInfo.GetInstance().GetDeltaExchangeDiamondCount()).ToString(),consumeValueTrans);
		NGUIUtility.SetLabelText(GlobalConfigManager.DeltaNumOfExchangeCoin.ToString(),gainValueTrans);
	}
	
	public virtual  void  OnEnter()
	{
		// The full-coin check comes before the money check, so its tip wins when both apply;
		// nothing is sent unless both checks pass.
		if(PlayerInfo.GetInstance().IsCoinFull())
		WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_coin_full_notify"));
		else
		if(!PlayerInfo.GetInstance().IsMoneyEnough(GlobalConfigManager.GetDeltaNumOfExchangeDiamond(PlayerInfo.GetInstance().GetDeltaExchangeDiamondCount())))
		WeakTipController.Create(LanguageManager.GetInstance().GetText("basic_no_enough_money"));
		else
		{
			SocketNetCommand socketCommand=new SocketNetCommand(NetProtocol.ON_BUY_COIN,new CallableAdapter(delegate(object[] args)
			{
				BuyCoinSuccess((JsonValue)args[0]);
			}));
			SocketManager.GetInstance().Send(socketCommand);
		}
	}
	
	private  void  BuyCoinSuccess(JsonValue jsonData)
	{
		NetUtility.ProcessCurrency(jsonData,true);
		// The coin total is taken from the reply's coin field rather than added locally.
		PlayerInfo.GetInstance().SetCoin(jsonData.Get("coin").GetInt());
		WeakTipManager.GetInstance().AddCoin(GlobalConfigManager.DeltaNumOfExchangeCoin);
		// The count rises before RefreshUI so the cost label shows the price of the next exchange.
		PlayerInfo.GetInstance().IncDeltaExchangeDiamondCount();
		RefreshUI();
	}
	
	public virtual  void  OnClose()
	{
		End();
	}
}
