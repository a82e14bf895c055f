/*
 * Runs the dialog for a business or military cabin: Init wires the sailor slot and localized
 * labels, RefreshCabinState switches between build and working layouts, and RefreshUI fills the
 * title, the assigned sailor's stat bonuses and the next upgrade's cost. While a build is running,
 * Update advances the countdown until the cabin reports working, then refreshes. Paging replaces
 * this dialog with a new one for the neighbouring cabin of the same type, wrapping at either end.
 */
using UnityEngine;
using System;

[System.Serializable]
public class WorkCabinController : CabinController {
	public WorkCabinController() {
	}

	[NonSerialized]
	protected const string LABEL_FORMAT = "{0}: ";

	[NonSerialized]
	protected const string TITLE_NAME_FORMAT = "{0} LV{1}";

	[NonSerialized]
	protected const string ADD_VALUE_FORMAT = "+{0}";

	[NonSerialized]
	protected const string REQUIREMENT_FORMAT = "{0}{1}, {2}{3}";

	public Transform titleTrans;

	public Transform closeButtonTrans;

	public Transform sailorPoint_;

	public Transform cabinLabelTrans;

	public Transform sailorLabelTrans;

	public GameObject sailorAttrObj;

	public Transform sailorAttrLabelTrans;

	public Transform hpLabelTrans;

	public Transform attackLabelTrans;

	public Transform armorLabelTrans;

	public Transform motionLabelTrans;

	public Transform criLabelTrans;

	public Transform tenacityLabelTrans;

	public Transform hitLabelTrans;

	public Transform dodgeLabelTrans;

	public Transform hpTrans;

	public Transform attackTrans;

	public Transform armorTrans;

	public Transform motionTrans;

	public Transform criTrans;

	public Transform tenacityTrans;

	public Transform hitTrans;

	public Transform dodgeTrans;

	public GameObject nextLeveltInfoObj;

	public Transform upgradeRequirementLabelTrans;

	public Transform upgradeRequirementTrans;

	/// <summary>
	/// Sailor slot created in Init; its tap callback leads to HireSailor and its refresh callback
	/// to RefreshUI.
	/// </summary>
	protected CabinSailorItemController sailorItem_;

	/// <summary>
	/// Guards OnPrePage and OnNextPage against re-entry while a page turn is in progress.
	/// </summary>
	protected bool lockTurnPage_;

	/// <summary>
	/// Must run before RefreshUI, ShowSailorInfo or OnResume, which read cabinInfo_ and
	/// sailorItem_. The lambdas adapt the item's ICallable callbacks, casting the first argument to
	/// the item.
	/// </summary>
	public virtual void Init(CabinBehavior activeCabin) {
		cabinInfo_ = activeCabin.GetInformationSource();
		sailorItem_ = CabinSailorItemController.Create(gameObject, sailorPoint_.localPosition);
		sailorItem_.SetCallback(new CallableFunc(args => { this.HireSailor((CabinSailorItemController)args[0]); return null; }));
		sailorItem_.SetRefreshCallback(new CallableFunc(args => { this.RefreshUI(); return null; }));
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_cabin_upgrade"), upgradeBtnLabelTrans_);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_close"), closeButtonTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_label_cabin_attr"), cabinLabelTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_label_cabin_sailor_ability_addition"), sailorLabelTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_label_cabin_sailor_attr_addition"), sailorAttrLabelTrans);
		// Stat captions take the "Name: " form from LABEL_FORMAT; the matching values are written
		// by ShowSailorInfo.
		NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("user_attr_hp")), hpLabelTrans);
		NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("user_attr_armor")), armorLabelTrans);
		NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("user_attr_motion")), motionLabelTrans);
		NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("user_attr_attack")), attackLabelTrans);
		NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("user_attr_hit")), hitLabelTrans);
		NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("user_attr_dodge")), dodgeLabelTrans);
		NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("user_attr_crit")), criLabelTrans);
		NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("user_attr_tenacity")), tenacityLabelTrans);
		// Sets the build or working layout, which in turn fills the rest of the dialog through
		// RefreshUI.
		RefreshCabinState();
		PlayAnchorAction();
	}

	public virtual void OnUpgrade() {
		// A cabin cannot exceed the player's level; at equal level a tip is shown and nothing is
		// sent. The response lock is checked after, so the tip shows even while a request is
		// pending.
		if (cabinInfo_.GetLevel() >= (PlayerInfo.GetInstance().GetLevel() / 1)) {
			WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_cabin_upgrade_level_limit"));
			return;
		}
		if (isResponseLock_) return;
		Upgrade();
	}

	public virtual void HireSailor(CabinSailorItemController item) {
		// Hiring needs at least one sailor on the current ship, otherwise a tip is shown.
		if (PlayerInfo.GetInstance().GetCurShip().GetSailorCount() == 0) {
			WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_cabin_no_sailor_hire"));
			return;
		}
		if (isResponseLock_) return;

		this.OnHireSailor();
	}

	public virtual void OnHireSailor() {
		// Opens the sailor list only for an empty cabin; the list is pushed onto the navigator
		// stack only while the guide is running.
		if (cabinInfo_.GetSailors().Length <= 0) {
			GameObject sailorListObj = CabinSailorListController.Create(cabinInfo_).gameObject;
			if (GuideManager.GetInstance().IsWorking()) {
				NavigatorManager.GetInstance().PushUI(sailorListObj);
			}
		}
	}

	public virtual void RefreshUI() {
		NGUIUtility.SetLabelText(string.Format(TITLE_NAME_FORMAT, cabinInfo_.GetNameText(), cabinInfo_.GetLevel()), titleTrans);
		ShowSailorInfo();
		// The requirement row is shown only below the max player level, using the config of the
		// next level.
		if (cabinInfo_.GetLevel() < (PlayerManager.GetInstance().GetMaxLevel() / 1)) {
			NGUITools.SetActive(nextLeveltInfoObj, true);
			NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("cabin_upgrade_requirement")), upgradeRequirementLabelTrans);
			CabinValueConfig valueConfig = CabinConfigManager.GetInstance().GetLevelValueConfig(cabinInfo_.GetCabinNameId(), (cabinInfo_.GetLevel() + 1));
			// Build time is in seconds and shown as whole minutes when at least one: 150 gives 2
			// minutes, dropping the remainder, while 45 gives 0 minutes and is shown as 45 seconds
			// instead.
			int minute = UnityScript.Lang.UnityBuiltins.parseInt((valueConfig.buildTime_ / 60));
			if (minute > 0) {
				NGUIUtility.SetLabelText(string.Format(REQUIREMENT_FORMAT, valueConfig.costCoin_, LanguageManager.GetInstance().GetText("basic_coin"), minute, LanguageManager.GetInstance().GetText("dialog_time_min")), upgradeRequirementTrans);
			}
			else {
				NGUIUtility.SetLabelText(string.Format(REQUIREMENT_FORMAT, valueConfig.costCoin_, LanguageManager.GetInstance().GetText("basic_coin"), valueConfig.buildTime_, LanguageManager.GetInstance().GetText("dialog_time_sec")), upgradeRequirementTrans);
			}
		}
		else {
			NGUITools.SetActive(nextLeveltInfoObj, false);
		}
	}

	public virtual void Update() {
		// While building, a cabin that has become working flips the layout back, clearing
		// isBuilding_; otherwise the countdown is advanced.
		if (isBuilding_) {
			if (cabinInfo_.IsWorking()) {
				RefreshCabinState();
			}
			else {
				UpdateTime();
			}
		}
	}

	public override void OnResume() {
		base.OnResume();
		RefreshUI();
	}

	public virtual void ShowSailorInfo() {
		// Only the first sailor in the cabin is shown; its stats appear as "+value" bonuses.
		if (cabinInfo_.GetSailors().Length <= 0) {
			sailorItem_.SetNoData();
			NGUITools.SetActive(sailorAttrObj, false);
		}
		else {
			SailorInfo sailor = PlayerInfo.GetInstance().GetCurShip().GetSailor(cabinInfo_.GetSailors()[0]);
			sailorItem_.SetSailor(sailor);
			sailorItem_.SetHasData();
			NGUITools.SetActive(sailorAttrObj, true);
			NGUIUtility.SetLabelText(string.Format(ADD_VALUE_FORMAT, sailor.GetHp()), hpTrans);
			NGUIUtility.SetLabelText(string.Format(ADD_VALUE_FORMAT, sailor.GetAttack()), attackTrans);
			NGUIUtility.SetLabelText(string.Format(ADD_VALUE_FORMAT, sailor.GetArmor()), armorTrans);
			NGUIUtility.SetLabelText(string.Format(ADD_VALUE_FORMAT, sailor.GetMotion()), motionTrans);
			NGUIUtility.SetLabelText(string.Format(ADD_VALUE_FORMAT, sailor.GetCri()), criTrans);
			NGUIUtility.SetLabelText(string.Format(ADD_VALUE_FORMAT, sailor.GetTenacity()), tenacityTrans);
			NGUIUtility.SetLabelText(string.Format(ADD_VALUE_FORMAT, sailor.GetHit()), hitTrans);
			NGUIUtility.SetLabelText(string.Format(ADD_VALUE_FORMAT, sailor.GetDodge()), dodgeTrans);
		}
	}

	protected override void RefreshCabinState() {
		// Not working means a build is underway: upgrade is hidden, timer and speed-up shown and
		// enabled, and isBuilding_ set so Update polls for completion.
		if (!cabinInfo_.IsWorking()) {
			upgradeBtnTrans_.gameObject.SetActive(false);
			timeObj_.SetActive(true);
			speedUpBtnTrans_.gameObject.SetActive(true);
			HTUtility.EnableCollider(speedUpBtnTrans_);
			isBuilding_ = true;
		}
		else {
			upgradeBtnTrans_.gameObject.SetActive(true);
			speedUpBtnTrans_.gameObject.SetActive(false);
			timeObj_.SetActive(false);
			HTUtility.EnableCollider(upgradeBtnTrans_);
			isBuilding_ = false;
		}
		RefreshUI();
	}

	public virtual void OnClose(GameObject target) {
		End();
	}

	/// <summary>
	/// Falls back to the last cabin of the same type when there is no previous one, so paging
	/// wraps. The new dialog is created before this one ends behind a mask with no close animation;
	/// if no cabin is found nothing changes.
	/// </summary>
	public override void OnPrePage() {
		if (lockTurnPage_) return;
		lockTurnPage_ = true;
		CabinBehavior cabin = CabinManager.GetInstance().GetPrevCabin(cabinInfo_);
		if (cabin == null) {
			cabin = CabinManager.GetInstance().GetLastCabinByType(cabinInfo_.GetCabinType());
		}

		if (cabin != null) {
			CreateUI(cabin);
			RemoveCloseAnimation();
			EndWithMask();
		}

		lockTurnPage_ = false;
	}

	/// <summary>
	/// Mirror of OnPrePage, wrapping to the first cabin of the same type.
	/// </summary>
	public override void OnNextPage() {
		if (lockTurnPage_) return;
		lockTurnPage_ = true;
		CabinBehavior cabin = CabinManager.GetInstance().GetNextCabin(cabinInfo_);
		if (cabin == null) {
			cabin = CabinManager.GetInstance().GetFirstCabinByType(cabinInfo_.GetCabinType());
		}

		if (cabin != null) {
			CreateUI(cabin);
			RemoveCloseAnimation();
			EndWithMask();
		}

		lockTurnPage_ = false;
	}

	/// <summary>
	/// Builds the dialog subclass matching the cabin type and clears its openAnimName; returns null
	/// for any other type.
	/// </summary>
	protected virtual WorkCabinController CreateUI(CabinBehavior cabin) {
		WorkCabinController result = null;
		if (cabin.GetInformationSource().GetCabinType() == CabinType.business) {
			result = BusinessCabinController.Create(cabin);
			result.openAnimName = string.Empty;
		}
		else if (cabin.GetInformationSource().GetCabinType() == CabinType.military) {
			result = MilitaryCabinController.Create(cabin);
			result.openAnimName = string.Empty;
		}

		return result;
	}
}
