/*
 * Base for the suit part tabs. On activation it builds the list of usable ship ids, creates the
 * ship for the panel's current index and takes a copy of that ship's suit info, so edits stay
 * local until a subclass commits them. Paging walks the config indices past unusable ships and
 * starts a replace animation. Its midpoint callback swaps in the new ship and suit info and then
 * calls OnChangeShip so the subclass can rebuild. Its end callback unlocks the tabs and refreshes
 * the page indicator. Update turns the gear transforms in step with the drag panel's horizontal
 * movement, and Unactive hides the tab and writes the index back to the panel.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using System;

[System.Serializable]
public class SailPartTabController : TabItemController {
	public UIGrid container_;
	public Transform tabLabelTrans_;
	// 作为container集合，激活可见
	public GameObject tabActiveObject_;
	
	public SailPaletteController palette_;
	
	public Transform[] gears_;
	/// <summary>
	/// Degrees of gear rotation per unit of drag panel x movement. For example, a move of 10 units
	/// turns each gear by 30 degrees.
	/// </summary>
	public float disToRotAngle_ = 3;
	
	protected SuitPanelController suitPanel_;
	
	protected ShipController shipController_;
	
	// 存放船的容器
	protected UIShipArea shipArea_;
	
	/// <summary>
	/// A copy of the stored suit, so edits do not reach PlayerInfo until a subclass stores it.
	/// </summary>
	protected SuitInfo curSuitInfo_;
	
	protected Vector3 lastDragPanelPos_;
	
	// 临时存放index.  关闭时候设置suitPaenl_index_
	protected int curIndex_;
	/// <summary>
	/// Set while the replace animation runs so that paging is ignored. It is cleared again in
	/// RefreshShipContent.
	/// </summary>
	protected bool isAnim_;
	
	// 当前所选颜色的标记
	protected GameObject selectColorFlag_;
	
	protected RequireConfigHelper requireConfigHelper_ = new RequireConfigHelper();
	/// <summary>
	/// Ids of usable ships, in config order. It drives the page indicator.
	/// </summary>
	protected List<int> availableShipList_ = new List<int>();
	
	
	
	protected virtual void Init(SuitPanelController suitPanel){
		suitPanel_ = suitPanel;
		shipArea_ = suitPanel_.shipArea_;
	}
	
	protected virtual void SetLabelText(string key, Transform label){
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText(key), label);
	}
	
	protected virtual void UpdateShipLook(){
		SuitManager.GetInstance().UpdateShipLook(shipController_, curSuitInfo_);
	}
	
	public override void ActiveTab() {
		base.ActiveTab();
		// The usable list has to be built before CalCurAvailableShipIndex reads it a few lines
		// below.
		CalAvailableShip();
		curIndex_ = suitPanel_.GetCurShipIndex();
		Debug.Log("index is " + CalCurAvailableShipIndex() + " total is " + availableShipList_.Count);
		shipArea_.InitForShow();
		shipController_ = suitPanel_.CreateShipController(curIndex_);
		shipArea_.gameObject.SetActive(true);
		shipArea_.SetCenterShip(shipController_);
		shipArea_.SetCurShipPoint(CalCurAvailableShipIndex(), availableShipList_.Count());
		// Copy keeps the stored suit untouched while the tab edits it.
		curSuitInfo_ = PlayerInfo.GetInstance().GetSuitInfo(suitPanel_.GetSuitId(curIndex_)).Copy();
		
		RefreshShipContent();
		dragPanel.gameObject.SetActive(true);
		tabActiveObject_.SetActive(true);
		palette_.gameObject.SetActive(true);
		
		suitPanel_.ActiveMasks(false);
		
		// Records the start position, so the first Update sees no movement and the gears do not
		// jump.
		lastDragPanelPos_ = dragPanel.transform.localPosition;
	}
	
	public override void NextFrame(){
		DetectDragPanelMove();
	}
	
	public override void Unactive(){
		tabActiveObject_.SetActive(false);
		container_.Reposition();
		shipArea_.DestroyShips();
		palette_.gameObject.SetActive(false);
		dragPanel.gameObject.SetActive(false);
		suitPanel_.ActiveMasks(true);
		// Hands the shown ship's index back, so the panel keeps it after the tab closes.
		suitPanel_.SetCurShipIndex(curIndex_);
	}
	
	public override void OnNextPage() {
		if(isAnim_) return;
		// FindNextAvailableSuit returns curIndex_ when no other usable ship is found, and nothing
		// animates then.
		var nextIndex = FindNextAvailableSuit(-1);
		if(nextIndex == curIndex_)
			return ;
		// Tabs stay locked until OnPageAnimFinish, so another tab cannot start during the swap.
		isAnim_ = true;
		curIndex_ = nextIndex;
		Debug.Log("index is " + CalCurAvailableShipIndex() + " total is " + availableShipList_.Count);
		suitPanel_.SetTabLock(true);
		shipArea_.PlayReplaceAction(OnDisappearLastShip, OnPageAnimFinish);
	}
	
	public override void OnPrePage() {
		if(isAnim_) return;
		var nextIndex = FindNextAvailableSuit(1);
		if(nextIndex == curIndex_)
			return ;
		
		curIndex_ = nextIndex;
		Debug.Log("index is " + CalCurAvailableShipIndex() + " total is " + availableShipList_.Count);
		
		isAnim_ = true;
		suitPanel_.SetTabLock(true);
		shipArea_.PlayReplaceAction(OnDisappearLastShip, OnPageAnimFinish);
	}
	
	private int CalAvailableShip(){
	 	availableShipList_.Clear();
		for(int i = 0; i < suitPanel_.GetConfigCount(); i ++){
			var config = suitPanel_.GetShipConfig(i);
			// A ship is usable if its config requirements are met or the player already has a suit
			// for it.
			if(requireConfigHelper_.IsPermitUse(config) || PlayerInfo.GetInstance().IsInSuits(config.id_))
				availableShipList_.Add(config.id_);
		}
		return 0;
	}
	
	/// <summary>
	/// Finds where the current ship's id sits in availableShipList_, or 0 if it is absent. For
	/// example, with the list [4, 7, 9] and the current ship id 7, the result is 1.
	/// </summary>
	private int CalCurAvailableShipIndex(){
		var shipId = suitPanel_.GetShipConfig(curIndex_).id_;
		for(int i = 0; i < availableShipList_.Count; i++){
			var curShipId = availableShipList_[i];
			if(shipId == curShipId){
				return i;
			}
		}
		return 0;
	}
	
	public virtual int FindNextAvailableSuit(int dir){
		// Steps by dir through indices passed through AdjustSuitIndex and returns the first usable
		// one. Once the adjusted index equals curIndex_ again, the loop ends and curIndex_ is
		// returned.
		var nextIndex = suitPanel_.AdjustSuitIndex(dir + curIndex_);
		while(nextIndex != curIndex_){
			var config = suitPanel_.GetShipConfig(nextIndex);
			if(requireConfigHelper_.IsPermitUse(config) || PlayerInfo.GetInstance().IsInSuits(config.id_)){
				return nextIndex;
			}
			nextIndex = suitPanel_.AdjustSuitIndex(dir + nextIndex);
		}
		return curIndex_;
	}
	
	
	
	private void OnDisappearLastShip(){
		// Runs partway through the replace animation: the new ship is built before the old centre
		// ship is destroyed and replaced.
		shipController_ = suitPanel_.CreateShipController(curIndex_);
		shipArea_.GetCenterShip().DestroyShip();
		shipArea_.SetCenterShip(shipController_);
		
		var config = suitPanel_.GetShipConfig(curIndex_);
		// An owned ship's suit is copied. Otherwise a new SuitInfo for the ship id is made and
		// stored in PlayerInfo at once.
		if(PlayerInfo.GetInstance().IsInSuits(config.id_))
			curSuitInfo_ = PlayerInfo.GetInstance().GetSuitInfo(config.id_).Copy();
		else{
			curSuitInfo_ = new SuitInfo();
			curSuitInfo_.id_ = config.id_;
			PlayerInfo.GetInstance().SetSuitInfo(curSuitInfo_);
		}
		// The new ship starts at zero scale, and OnChangeShip then lets the subclass rebuild its
		// items for it.
		shipController_.transform.localScale = new Vector3(0, 0, 0);
		OnChangeShip();
	}
	
	public virtual void OnChangeShip(){}
	
	public virtual void OnPageAnimFinish(){
		suitPanel_.SetTabLock(false);
		RefreshShipContent();
		// The page indicator is updated only after the animation ends.
		shipArea_.SetCurShipPoint(CalCurAvailableShipIndex(), availableShipList_.Count());
	}
	
	public virtual void RefreshShipContent(){
		suitPanel_.OnSwitchShip(curIndex_);
		isAnim_ = false;
	}
	
	public virtual void Update(){
		// Movement since the last frame. Its x, times disToRotAngle_, is added to each gear's z
		// angle.
		var deltaPos = dragPanel.transform.localPosition - lastDragPanelPos_;
		lastDragPanelPos_ = dragPanel.transform.localPosition;
		foreach(Transform gear in gears_){
			var newZ = gear.localEulerAngles.z + deltaPos.x * disToRotAngle_;
			var euler = gear.localEulerAngles;
			euler.z = newZ;
			gear.localEulerAngles = euler;
		}
	}
}
