/*
 * Presents the first pending Eng gift and claims these gifts one at a time, showing each one's
 * title, description and the physical power it grants. Init labels the buttons, starts the shine
 * pulse and takes GiftManager's top Eng gift. OnEnter refuses with a tip when physical power is
 * already full, and otherwise sends the claim. On success the gift is removed and the panel moves
 * to the next Eng gift or closes.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Holoville.HOTween;

[Serializable]
public class GiftEngController : UIRootComponent
{
	const string GUI_PATH = "GUI/Gift/GiftEngPanel";
	const string VALUE_FORMAT = "+ {0}";
		
	public Transform enterLabelTrans;
	public Transform closeLabelTrans;
	public Transform titleLabelTrans;
	public Transform descLabelTrans;
	public Transform engValueTrans;

	public UISprite shineSprite;

	private GiftInfo currentGift_;
		
	public GiftEngController()
	{
		
	}
		
	public static GiftEngController Create()
	{
		GameObject go = (GameObject)GameObject.Instantiate(Resources.Load(GUI_PATH));
		GiftEngController com = (GiftEngController)go.GetComponent(typeof(GiftEngController));
		com.Init();
		return com;
	}
		
	public virtual void Init()
	{
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_close"), closeLabelTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_get_reward"), enterLabelTrans);
		
		HOTween.To(shineSprite, 2.0f, new TweenParms().Prop("color", new Color(1.0f, 1.0f, 1.0f, 0.5f)).Loops(-1, LoopType.Yoyo)).Play();
								 
		currentGift_ = GiftManager.GetInstance().GetTopEngGift();

		RefreshUI ();
	}
		
	public virtual void RefreshUI()
	{
		NGUIUtility.SetLabelText(currentGift_.GetTitle(), titleLabelTrans);
		NGUIUtility.SetLabelText(currentGift_.GetDesc(), descLabelTrans);
		
		// A gift granting 20 physical power shows "+ 20".
		NGUIUtility.SetLabelText(String.Format(VALUE_FORMAT, currentGift_.GetPhysicalPower()), engValueTrans);
	}
		
	public virtual void OnEnter()
	{
		// No confirmation is offered here: a full physical-power bar stops the claim, and no
		// request is sent.
		if(PlayerInfo.GetInstance().IsPhysicalPowerFull())
		{
			WeakTipController.Create(LanguageManager.GetInstance().GetText("full_of_physical_power"));
			return;
		}

		SocketNetCommand comm = new SocketNetCommand(1301, new JsonCallable(GetGiftSuccess));

		comm.AddField("giftId", currentGift_.GetID());			
		
		SocketManager.GetInstance().Send(comm);
	}
		
	void GetGiftSuccess(JsonValue jsonData)
	{
		NetUtility.ProcessCurrency(jsonData, true);
		
		// Removing before HasEngGift keeps the list in step with the claim, so the next top gift
		// is a different one.
		GiftManager.GetInstance().Remove(currentGift_);

		if(!GiftManager.GetInstance().HasEngGift())
		{
			OnClose ();
		}
		else
		{
			currentGift_ = GiftManager.GetInstance().GetTopEngGift();
			RefreshUI();
		}
	}
		
	public virtual void OnClose()
	{
		End();
	}
}
