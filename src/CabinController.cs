/*
 * Shared base for cabin panels that show build progress and upgrade a cabin. Upgrade asks
 * CabinManager for permission and stops when the builder queue is full or the player's level is
 * too low. It then upgrades a non-living cabin directly, or asks a living cabin for confirmation
 * using the next level's coin cost. ConfirmUpgrade checks coins, sets isResponseLock_ and sends
 * the request. Both reply handlers clear the lock; on success the handler applies currency,
 * records the build end time and calls RefreshCabinState. End is ignored while the lock is set,
 * and it sets the lock after closing so that a second call does nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class CabinController : UIRootComponent {
	
	public Transform speedupBtnLabel_;
	public Transform speedUpBtnTrans_;
	public Transform upgradeBtnLabelTrans_;
	public Transform upgradeBtnTrans_;

	public Transform timeTxt_;
	public UISlider timeProgress_;
	public GameObject timeObj_;

	protected CabinInfo cabinInfo_;
	protected bool isBuilding_ = false;
	protected bool isResponseLock_ = false;
	
	public override void Start ()
	{
		base.Start ();

		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_speedup_btn"), speedupBtnLabel_);
	}

	protected virtual void UpdateTime() {
		// Remaining build time, clamped at 0: end 1300 and now 1000 give 300.
		int timeLeft = (int)(cabinInfo_.GetBuildEndTime() - GameManager.GetInstance().GetCurrentTime());
		timeLeft = Mathf.Max(timeLeft, 0);
		
		// Uses the next level's config, because buildTime_ belongs to the level under
		// construction; with buildTime_ 600 and 300 left, the slider shows 0.5, falling toward 0.
		CabinValueConfig config = CabinConfigManager.GetInstance().GetLevelValueConfig(cabinInfo_.GetCabinNameId(), cabinInfo_.GetLevel()+1);
		timeProgress_.sliderValue = timeLeft > 0 ? (UnityScript.Lang.UnityBuiltins.parseFloat(timeLeft) / UnityScript.Lang.UnityBuiltins.parseFloat(config.buildTime_)) : 0;
		
		// 300 seconds show as 00:05:00.
		NGUIUtility.SetLabelText(TimeSpan.FromSeconds(timeLeft).ToString(), timeTxt_);
	}

	// speed up button
	public virtual void OnShowSpeedUpDialog() {
		CabinSpeedupActivity activity = new CabinSpeedupActivity(cabinInfo_, CallableAdapter.Create(RefreshCabinState));
		activity.ShowSpeedUpDialog();
	}

	public virtual void Upgrade() {
		CabinManager.PermitInfo permitCode = (CabinManager.PermitInfo)CabinManager.GetInstance().PermitUpgrade(cabinInfo_);
		if( permitCode == CabinManager.PermitInfo.CABIN_QUEUE_FULL ) {
			WeakTipController.Create (LanguageManager.GetInstance().GetText("dialog_full_of_builder"));
			return;
		} else if( permitCode == CabinManager.PermitInfo.CABIN_NO_PERMIT ) {
			WeakTipController.Create (LanguageManager.GetInstance().GetText("basic_no_enough_player_level"));
			return;
		}

		if( !cabinInfo_.IsLivingCabin() ) {
			ConfirmUpgrade();
		} else {
			CabinValueConfig config = CabinConfigManager.GetInstance().GetLevelValueConfig(cabinInfo_.GetCabinNameId(), cabinInfo_.GetLevel()+1);
			int feeCoin = config.costCoin_;
			string comfirmStr = LanguageManager.GetInstance().GetText("dialog_upgradeCabin");
			// Confirming calls ConfirmUpgrade; during the guide the dialog is pushed to the
			// navigator.
			GameObject controller = UIConfirmController.CreateWithText(ConfirmUpgrade, null, string.Format(comfirmStr, HTUtility.GetFeeText(feeCoin, 0))).gameObject;
			if( GuideManager.GetInstance().IsWorking() )
				NavigatorManager.GetInstance().PushUI( controller );
		}
	}

	public virtual void ConfirmUpgrade() {
		// check coin
		CabinValueConfig config = CabinConfigManager.GetInstance().GetLevelValueConfig(cabinInfo_.GetCabinNameId(), cabinInfo_.GetLevel()+1);
		int feeCoin = config.costCoin_;
		if( !PlayerInfo.GetInstance().IsCoinEnough(feeCoin) ) {
			WeakTipController.Create (LanguageManager.GetInstance().GetText("basic_no_coin"));
			return;
		}

		isResponseLock_ = true;


		short requestCode = 2305;
		// Living cabins are sent with a different request code.
		if( cabinInfo_.IsLivingCabin() )
			requestCode = 2308;

		SocketNetCommand request = new SocketNetCommand(requestCode, new CallableMethod<JsonValue>(OnNetUpgrade), new CallableMethod<JsonValue>(OnNetUpgradeFail));
		request.AddField("index", cabinInfo_.GetIndex());
		SocketManager.GetInstance().Send(request);
	}

	public virtual void OnNetUpgrade(JsonValue json) {
		isResponseLock_ = false;	// unlock event: update view will send event

		NetUtility.ProcessCurrency (json, true);

		CabinValueConfig config = CabinConfigManager.GetInstance().GetLevelValueConfig(cabinInfo_.GetCabinNameId(), cabinInfo_.GetLevel()+1);
		int buildTime = json.Get("buildEndTime").GetInt();
		CabinManager.GetInstance().UpgradeCabin(cabinInfo_, buildTime);

		RefreshCabinState ();
	}

	public virtual void OnNetUpgradeFail(JsonValue json) {
		isResponseLock_ = false;
	}
	
	public virtual CabinInfo GetCabinInfo() {
		return cabinInfo_;
	}

	/// <summary>
	/// Subclasses override this; it is also the completion callback handed to the speed-up
	/// activity.
	/// </summary>
	protected virtual void RefreshCabinState(){}
	
	protected override void CloseMaskLayer() {
		UIManager.GetInstance().HideMaskLayer();
	}

	public override void End ()
	{
		// Blocks closing while an upgrade request is pending.
		if (!isResponseLock_) {
			base.End ();
			isResponseLock_ = true;
		}
	}
}
