/*
 * List of cabin types to build or rebuild. Init stores the target level, payment type and
 * callback, then sets the build title for Coin or the rebuild title for any other type.
 * RefreshList creates one item per military value config at level_, leaving out the config whose
 * id equals originCabinId_. Selecting an item checks money for Money items, hands the item's
 * config to the callback and closes the panel: Coin lists close with End, the others with
 * EndWithMask.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class CabinBuildListController : UIRootComponent {
	[NonSerialized]
	static string LIST_PATH = "GUI/Cabin/CabinBuildListPanel";

	public Transform titleTrans;
	public UIGrid uiGrid;
	public Transform closeTrans;
	
	protected List<CabinBuildListItemController> items_ = new List<CabinBuildListItemController>();
	
	private CabinBuildListItemController currentItem_;
	private int level_;
	private KnapsackType type_;

	private Boo.Lang.ICallable callback_;
	private int originCabinId_;
	
	public static CabinBuildListController Create(int level, KnapsackType type, Boo.Lang.ICallable callback) {
		// -1 means no cabin is excluded, matching the check in RefreshList.
		return Create (-1, level, type, callback);
	}
	
	public static CabinBuildListController Create(int cabinId, int level, KnapsackType type, Boo.Lang.ICallable callback) {

		GameObject child = (GameObject)Instantiate(Resources.Load(LIST_PATH));
		CabinBuildListController controller = (CabinBuildListController)child.GetComponent(typeof(CabinBuildListController));
		controller.Init(cabinId, level, type, callback);
		
		return controller;
	}
	
	public virtual void Init (int cabibId, int level, KnapsackType type, Boo.Lang.ICallable callback) {
		originCabinId_ = cabibId;
		level_ = level;
		type_ = type;
		callback_ = callback;
		
		// 文字
		if( type_ == KnapsackType.Coin )
			NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_cabin_list_title"), titleTrans);
		else
			NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_cabin_rebuild_list_title"), titleTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_close"), closeTrans);
		
		RefreshList ();
	}

	public override void NextFrame() {
		ResetShineAnchor ();
		DetectDragPanelMove();
	}

	public virtual void OnBuildFirst()
	{
		// Needs at least one item in items_.
		OnSelectItem (items_ [0]);
	}
	
	/// <summary>
	/// Only Money items are checked; an item that its own Init switched to CabinChangeCard skips
	/// the money check.
	/// </summary>
	public virtual void OnSelectItem (CabinBuildListItemController item) {

		// check enough Dollar
		if ( item.GetItemType() == KnapsackType.Money && !PlayerInfo.GetInstance().IsMoneyEnough(item.RebuildCostMoney()) ) {
			WeakTipController.Create (LanguageManager.GetInstance().GetText ("basic_no_enough_money"));
			return;
		}

		// The callback receives the config as its only argument.
		callback_.Call(new object[] { item.GetConfig () });
		if( type_ == KnapsackType.Coin )
			End ();
		else
			EndWithMask ();
	}

	private void RefreshList (){
		// Setcabin data
		List<CabinValueConfig> milValues = CabinConfigManager.GetInstance ().GetMilitaryValues ();

		// Excludes the original cabin, so rebuilding cannot select the same cabin again.
		foreach (CabinValueConfig config in milValues) {
			if( originCabinId_ != -1 && originCabinId_ == config.id_ )
				continue;

			// Each list entry shows its type's values at the requested level, not the values of
			// the config being iterated.
			CabinValueConfig displayConfig = CabinConfigManager.GetInstance ().GetLevelValueConfigByType (config.type_, level_);
			
			CabinBuildListItemController item = CabinBuildListItemController.Create(type_, displayConfig, new CallableMethod<CabinBuildListItemController>(OnSelectItem), uiGrid.gameObject);
			items_.Add(item);
		}
		
		uiGrid.Reposition ();
	}
	
	public virtual void OnClose(GameObject target) {
		if( type_ == KnapsackType.Coin )
			End ();
		else
			EndWithMask ();
	}

	public virtual void OnKnapsack()
	{
		KnapsackDetailController.Create (KnapsackGroupType.Card);
	}
}
