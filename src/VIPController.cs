/*
 * Drives the VIP panel. Create loads the prefab, and Init fills the titles, the level label and
 * the experience bar. The per-frame hooks then fill the reward slots, build one list entry per VIP
 * level and scroll to the player's level. RefreshUI stores the lowest unclaimed level in
 * rewardVipLevel_, which OnReward and OnGetRewardSuccess later read. Claiming runs as a chain of
 * socket callbacks: the reward request, then a login request that reloads the player's basic data,
 * after which the slots are cleared and rebuilt.
 */
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;
using UnityScript.Lang;

[System.Serializable]
public class VIPController : UIRootComponent
{
	[System.NonSerialized]
	private const string GUI_PATH = "GUI/User/VIPPanel";
	//Vip奖励数量
	[System.NonSerialized]
	private const int MAX_SLOT = 6;
	[System.NonSerialized]
	private const string VIP_LABEL_FORMAT = "LV.{0}";
	public Transform titleTrans;
	public Transform closeButtonTrans;
	
	//领取按钮
	public GameObject rewardButtonObj;
	public Transform rewardButtonTrans;
	public Transform vipLabelTrans;
	public Transform vipProgressLabelTrans;
	public UISlider vipProgress;
	public UIGrid uiGrid;
	public Transform rewardVIPLabel;
	
	//奖励物品
	public GameObject[] slotObjs = new GameObject[MAX_SLOT];
	
	/// <summary>
	/// Controllers currently placed in slotObjs. ClearAllRewardSlot ends them all and resets
	/// currentSloatIndex_, which always equals the count placed, at most MAX_SLOT.
	/// </summary>
	private List<StoryRewardController> rewardItems_ = new List<StoryRewardController>();
	private int currentSloatIndex_;
	/// <summary>
	/// Lowest VIP level whose reward is still unclaimed, or 0 when none; only RefreshUI sets it.
	/// </summary>
	private int rewardVipLevel_;
	
	/// <summary>
	/// Adapts an Action to Boo's ICallable so it can be handed to SocketNetCommand; Call passes the
	/// first argument on as a JsonValue and returns null.
	/// </summary>
	private class JsonCallback : Boo.Lang.ICallable
	{
		private System.Action<JsonValue> action_;
		
		public JsonCallback(System.Action<JsonValue> action)
		{
			action_ = action;
		}
		
		public object Call(object[] args)
		{
			action_((JsonValue)args[0]);
			return null;
		}
	}
	
	public static VIPController Create()
	{
		GameObject go = (GameObject)Instantiate(Resources.Load(GUI_PATH));
		VIPController controller = (VIPController)go.GetComponent(typeof(VIPController));
		controller.Init();
		return controller;
	}
	
	public virtual void Init()
	{
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_vip_title"), titleTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_close"), closeButtonTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_get_reward"), rewardButtonTrans);
		NGUIUtility.SetLabelText(string.Format(VIP_LABEL_FORMAT, PlayerInfo.GetInstance().GetVipLevel()), vipLabelTrans);
		
		NGUITools.SetActive(rewardButtonObj, false);
		
		// An end experience of zero or less marks the top level: the label shows "Max" and the bar
		// stays at 0.
		if (PlayerInfo.GetInstance().GetVipEndExp() <= 0)
			NGUIUtility.SetLabelText(PlayerInfo.GetInstance().GetVipScore() + "/Max", vipProgressLabelTrans);
		else
			NGUIUtility.SetLabelText(PlayerInfo.GetInstance().GetVipScore() + "/" + PlayerInfo.GetInstance().GetVipEndExp(), vipProgressLabelTrans);
		// The bar shows progress within the current level: with start 100, end 300 and score 200
		// it is (200-100)/(300-100) = 0.5. Converting to float first avoids integer division.
		vipProgress.sliderValue = PlayerInfo.GetInstance().GetVipEndExp() > 0 ? 
									UnityBuiltins.parseFloat(PlayerInfo.GetInstance().GetVipScore() - PlayerInfo.GetInstance().GetVipStartExp()) / UnityBuiltins.parseFloat(PlayerInfo.GetInstance().GetVipEndExp() - PlayerInfo.GetInstance().GetVipStartExp())
									:
									0;
		
		ResetShineAnchor();
	}
	
	public override void NextFrame()
	{
		RefreshUI();
		RefreshVIPDetailUI();
		MoveToCurrentVIP();
	}
	
	public override void NextSecFrame()
	{
		PlayAnchorAction();
	}
	
	public virtual void RefreshUI()
	{
		rewardVipLevel_ = 0;
		// Scans levels 1 up to the player's level in order, so the earliest unclaimed one wins: at
		// level 3 with only level 1 claimed, rewardVipLevel_ becomes 2.
		for (int i = 1; i <= PlayerInfo.GetInstance().GetVipLevel(); ++i)
		{
			if (!PlayerInfo.GetInstance().ContainsVipReward(i))
			{
				rewardVipLevel_ = i;
				break;
			}
		}
		
		// With nothing to claim, this previews the next level's rewards with the button hidden.
		if (rewardVipLevel_ > 0 && rewardVipLevel_ <= PlayerManager.GetInstance().GetMaxVipLevel())
			DisplayReward(rewardVipLevel_, true);
		else
			DisplayReward(PlayerInfo.GetInstance().GetVipLevel() + 1, false);
	}
	
	public virtual void DisplayReward(int vipLevel, bool canGetReward)
	{
		List<VipItemConfig> itemConfigs = PlayerManager.GetInstance().GetVipItemConfigs(vipLevel);
		if (itemConfigs == null)
		{
			NGUIUtility.SetLabelText(string.Empty, rewardVIPLabel);
			NGUITools.SetActive(rewardButtonObj, false);
			return;
		}
		
		// Display-only configs are skipped here because the level list shows them instead;
		// non-item types return null from ToKnapsackItem and add no slot.
		foreach (VipItemConfig itemConfig in itemConfigs)
		{
			if (itemConfig.IsDisplay())
				continue;
			
			KnapsackItem item = itemConfig.ToKnapsackItem();
			if (item != null)
				AddRewardSlot(item);
		}
		
		if (itemConfigs.Count > 0)
			NGUIUtility.SetLabelText("VIP " + vipLevel, rewardVIPLabel);
		else
			NGUIUtility.SetLabelText(string.Empty, rewardVIPLabel);
		NGUITools.SetActive(rewardButtonObj, canGetReward);
	}
	
	public virtual void RefreshVIPDetailUI()
	{
		for (int i = 1; i <= PlayerManager.GetInstance().GetMaxVipLevel(); ++i)
		{
			VIPListItemController.Create(i, 
									 	PlayerManager.GetInstance().GetVipItemConfigs(i),
										uiGrid.gameObject);
		}
		
		uiGrid.Reposition();
	}
	
	public virtual void MoveToCurrentVIP()
	{
		if (PlayerInfo.GetInstance().GetVipLevel() > 0)
		{
			// The offset is one item width per level above 1: at level 3 with a width of 200, the
			// panel tweens to x = -400 over 0.5 seconds.
			int pageSize = pageItemWidth * (PlayerInfo.GetInstance().GetVipLevel() - 1);
			HOTween.To(dragPanel, 0.5f, new TweenParms().Prop("Move", new Vector3(-pageSize, 0, 0))).Play();
		}
	}
	
	public virtual void OnClose(GameObject target)
	{
		End();
	}
	
	public virtual void OnCharge(GameObject target)
	{
		ShopController.Create();
		EndWithMask();
	}
	
	public virtual void OnReward(GameObject target)
	{
		if (rewardVipLevel_ <= 0)
			return;
		
		List<VipItemConfig> itemConfigs = PlayerManager.GetInstance().GetVipItemConfigs(rewardVipLevel_);
		// Any coin reward while coins are full aborts the claim before a request is sent.
		foreach (VipItemConfig config in itemConfigs)
		{
			if (config.IsRewardCoin() && PlayerInfo.GetInstance().IsCoinFull())
			{
				WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_coin_full_notify"));
				return;
			}
		}
		
		SocketNetCommand command = new SocketNetCommand(NetProtocol.ON_GET_VIP_REWARD, new JsonCallback(OnGetRewardSuccess));
		command.AddField("vipLevel", rewardVipLevel_);
		SocketManager.GetInstance().Send(command);
	}
	
	private void OnGetRewardSuccess(JsonValue jsonData)
	{
		if (rewardVipLevel_ > 0)
		{
			List<VipItemConfig> itemConfigs = PlayerManager.GetInstance().GetVipItemConfigs(rewardVipLevel_);
			
			foreach (VipItemConfig itemConfig in itemConfigs)
			{
				if (itemConfig.IsDisplay())
					continue;
				
				KnapsackItem item = itemConfig.ToKnapsackItem();
				if (item != null)
					AddTipMessage(item);
			}
		}
		
		// Requests the login data again so that OnSyncBasicData can reload the player's basic data
		// and redraw.
		SocketNetCommand command = new SocketNetCommand(NetProtocol.ON_LOGIN, new JsonCallback(OnSyncBasicData));
		SocketManager.GetInstance().Send(command);
	}
	
	private void OnSyncBasicData(JsonValue json)
	{
		PlayerInfo.GetInstance().LoadBasic(json);
		PlayerInfo.GetInstance().LoadedPostInit();
		// Clearing first matters: RefreshUI adds slots without removing old ones, and
		// AddRewardSlot stops at MAX_SLOT.
		ClearAllRewardSlot();
		RefreshUI();
	}
	
	private void AddTipMessage(KnapsackItem item)
	{
		KnapsackType type = item.GetItemType();
		
		if (type == KnapsackType.Coin)
			WeakTipManager.GetInstance().AddCoin(item.GetNum());
		else if (type == KnapsackType.Repute)
			WeakTipManager.GetInstance().AddRepute(item.GetNum());
		else if (type == KnapsackType.ExpBook1)
			WeakTipManager.GetInstance().AddKnapsackItem(item);
		else if (type == KnapsackType.ExpBook3)
			WeakTipManager.GetInstance().AddKnapsackItem(item);
		else if (type == KnapsackType.SailorToken)
			WeakTipManager.GetInstance().AddKnapsackItem(item);
	}
	
	private void AddRewardSlot(KnapsackItem k)
	{
		// Items beyond MAX_SLOT are dropped without error.
		if (currentSloatIndex_ >= MAX_SLOT)
			return;
		
		StoryRewardController controller = StoryRewardController.Create(k);
		NGUIUtility.SetParent(controller.gameObject, slotObjs[currentSloatIndex_]);
		rewardItems_.Add(controller);
		++currentSloatIndex_;
	}
	
	private void ClearAllRewardSlot()
	{
		foreach (StoryRewardController controller in rewardItems_)
			controller.End();
		rewardItems_.Clear();
		currentSloatIndex_ = 0;
	}
}
