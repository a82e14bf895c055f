/*
 * Presents the first pending bag gift and claims gifts one at a time until none remain. Init
 * labels the buttons, starts an endless shine pulse and loads GiftManager's top bag gift into
 * currentGift_, which RefreshUI renders as a title, a description and a grid of reward items.
 * OnEnter may ask for confirmation before EnterCallback sends the claim. On success the gift is
 * removed from the manager, and the panel either shows the next top bag gift or closes.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Holoville.HOTween;

[Serializable]
public class GiftController : UIRootComponent
{
	const string GUI_PATH = "GUI/Gift/GiftPanel";

	public Transform enterLabelTrans;
	public Transform closeLabelTrans;
	public Transform titleLabelTrans;
	public Transform descLabelTrans;

	public UIGrid uiGrid;

	public UISprite shineSprite;

	private GiftInfo currentGift_;

	/// <summary>
	/// Item views currently in the grid; they are ended and rebuilt on every refresh.
	/// </summary>
	private List<GiftItemController> items_;

	public GiftController()
	{
		items_ = new List<GiftItemController>();
	}

	public static GiftController Create()
	{
		GameObject go = (GameObject)GameObject.Instantiate(Resources.Load(GUI_PATH));
		GiftController com = (GiftController)go.GetComponent(typeof(GiftController));
		com.Init();
		return com;
	}
		
	public virtual void Init()
	{
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_close"), closeLabelTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_get_reward"), enterLabelTrans);

		// Loops(-1) with Yoyo repeats forever, swinging the shine colour every 2 seconds between
		// its starting colour and half-transparent white.
		HOTween.To(shineSprite, 2.0f, new TweenParms().Prop("color", new Color(1.0f, 1.0f, 1.0f, 0.5f)).Loops(-1, LoopType.Yoyo)).Play();
												
		currentGift_ = GiftManager.GetInstance().GetTopBagGift();

		RefreshUI ();
	}
		
	public virtual void RefreshUI()
	{
		NGUIUtility.SetLabelText(currentGift_.GetTitle(), titleLabelTrans);
		NGUIUtility.SetLabelText(currentGift_.GetDesc(), descLabelTrans);
		
		// Old items are ended before the list is cleared, so a refresh after a claim does not
		// stack the previous gift's rewards under the new ones.
		foreach(GiftItemController i in items_)
		{
			i.End();
		}

		items_.Clear();
		
		// Coin, money and repute get an item only when above zero. Every extra reward item
		// follows, and then the grid lays them all out.
		if(currentGift_.GetCoin() > 0) AddItem(KnapsackItem.Create(KnapsackType.Coin, currentGift_.GetCoin()));
		if(currentGift_.GetMoney() > 0) AddItem(KnapsackItem.Create(KnapsackType.Money, currentGift_.GetMoney()));
		if(currentGift_.GetRepute() > 0) AddItem(KnapsackItem.Create(KnapsackType.Repute, currentGift_.GetRepute()));
		
		foreach(KnapsackItem k in currentGift_.GetReward().GetItems())
		{
			AddItem(k);
		}
												
		uiGrid.Reposition();
	}
									
	public virtual void OnEnter()
	{
		// Claiming coins while the coin balance is full goes through a confirmation dialog whose
		// confirm action is EnterCallback; any other case claims straight away.
		if(currentGift_.GetCoin() > 0 && PlayerInfo.GetInstance().IsCoinFull())
		{
			UIConfirmController.CreateWithText(EnterCallback, null, LanguageManager.GetInstance().GetText("dialog_gift_coin_full_confirm_notify"));
		}
		else EnterCallback(null);
	}
		
	public virtual void EnterCallback(GameObject target)
	{
		// Command 1301 carries the gift id, and GetGiftSuccess runs only when a reply arrives.
		SocketNetCommand comm = new SocketNetCommand(1301, new JsonCallable(GetGiftSuccess));

		comm.AddField("giftId", currentGift_.GetID());			
		
		SocketManager.GetInstance().Send(comm);
	}
		
	void GetGiftSuccess(JsonValue jsonData)
	{
		// Currencies from the reply are applied first. Removal must come before HasBagGift so that
		// the claimed gift is not picked again as the top gift.
		NetUtility.ProcessCurrency(jsonData, true);
		
		GiftManager.GetInstance().Remove(currentGift_);
		
		if(!GiftManager.GetInstance().HasBagGift())
		{
			OnClose ();
		}
		else
		{
			currentGift_ = GiftManager.GetInstance().GetTopBagGift();
			RefreshUI();
		}
	}
	
	void AddItem(KnapsackItem k)
	{
		items_.Add(GiftItemController.Create(k, uiGrid.gameObject));
	}
		
	public virtual void OnClose()
	{
		End();
	}
}
