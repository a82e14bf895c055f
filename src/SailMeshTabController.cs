/*
 * Lists the sail mesh choices for the current ship and applies the player's pick. The list has a
 * "no mesh" item at index 0 and then one item per candidate part, and a marker shows the chosen
 * colour in the palette. Picking an item or a colour edits only the tab's copy of the suit info
 * and restyles the ship. Confirming either saves and writes the suit as JSON in editor mode, or
 * sends a socket command whose success reply stores the suit. The tab is set up through Create and
 * Init, and each ActiveTab or ship change then rebuilds the items.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

[System.Serializable]
public class SailMeshTabController : SailPartTabController {
	public GameObject preMeshItem_;
	
	private SailMeshItemController selectMeshItem_;
	private List<SailPartType> meshCandidates_;
	private List<SailMeshItemController> meshItems_;
	
	public SailMeshTabController(){
		meshItems_ = new List<SailMeshItemController>();
	}
	
	/// <summary>
	/// The object must carry this component, because Init is called on whatever GetComponent
	/// returns.
	/// </summary>
	public static SailMeshTabController Create(GameObject containObj, SuitPanelController suitPanel){
		var tabController = containObj.GetComponent("SailMeshTabController") as SailMeshTabController;
		tabController.Init(suitPanel);
		return tabController;
	}
	
	protected override void Init(SuitPanelController suitPanel){
		base.Init(suitPanel);
		SetLabelText("dialog_ship_tab_mesh_name", tabLabelTrans_);
	}
	
	public override void ActiveTab(){
		// The base call has to run first, because it creates shipController_ and curSuitInfo_, and
		// OnChangeShip reads both.
		base.ActiveTab();
		OnChangeShip();
	}
	
	public virtual IEnumerator MoveToCurrent(){
		// Yielding a plain value waits one frame, so the grid layout from OnChangeShip takes
		// effect before the item position is read.
		yield return 2;
		// Scrolls only when meshId_ is above 5. Negating the selected item's x moves that item to
		// the panel origin, so selectMeshItem_ must already be set by OnChangeShip.
		if(curSuitInfo_.meshId_ > 5){
			int destPosX = (int) -selectMeshItem_.transform.localPosition.x;
			HOTween.To(dragPanel, TIME_MOVE, new TweenParms().Prop("Move", new Vector3(destPosX, 0, 0))).Play();
		}
	}
	
	public override void Unactive(){
		base.Unactive();
		// Ends every item and empties the list, so the next activation rebuilds from nothing.
		foreach(SailMeshItemController sailMeshItem in meshItems_){
			sailMeshItem.End();
		}
		meshItems_.Clear();
		Destroy(selectColorFlag_);
	}
	
	public virtual void OnSelectColor(GameObject colorBtnObject){
		Debug.Log("select color btn " + colorBtnObject.name);
		var idContainer = (IdContainer) colorBtnObject.GetComponent("IdContainer");
		// Picking the colour already in use returns early, so the marker is not rebuilt for
		// nothing.
		if(curSuitInfo_.meshColor_ == idContainer.id) return;
		curSuitInfo_.meshColor_ = idContainer.id;
		Destroy(selectColorFlag_);
		// The new marker becomes a child of the chosen button, which places it on that button.
		selectColorFlag_ = HTUtility.BuildPrefab(suitPanel_.GetPreColorUseFlag(), idContainer.transform);
		UpdateShipLook();
	}
	
	public override void OnConfirm(GameObject useBtn){	
		// In editor mode the suit is stored locally, shown as JSON in a top-layer dialog and
		// written to editorShip.txt, and no network command is sent.
		if(suitPanel_.isForEditor_){
			PlayerInfo.GetInstance().SetSuitInfo(curSuitInfo_);
			var jsonStr = JsonUtility.ToString(curSuitInfo_.ToJson());
			var confirm = UIConfirmController.CreateWithText((DefaultFunc)null, null, jsonStr);
			confirm.SetFinalDepth(UIManager.TOP_LAYER_Z);
			HTUtility.WriteJsonToFile(curSuitInfo_.ToJson(), "editorShip.txt");
			return ;
		}
		
		// The player's stored suit is updated only in the success callback, so a failed send
		// leaves it unchanged.
		var netCommand = new SocketNetCommand(NetProtocol.ON_USE_SAIL_MESH, OnResponseUseSailMesh, OnUseSailMeshFail);
		netCommand.AddField("mesh", curSuitInfo_.meshId_);
		netCommand.AddField("color", curSuitInfo_.meshColor_);
		netCommand.AddField("suitId", curSuitInfo_.id_);
		SocketManager.GetInstance().Send(netCommand);
			
	}
	
	public override void OnChangeShip(){
		// Clears the selection before rebuilding, so OnItemSelect never deselects an item that has
		// been ended.
		selectMeshItem_ = null;
		foreach(SailMeshItemController oldItem in meshItems_){
			oldItem.End();
		}
		meshItems_.Clear();
		
		var ship = shipController_.GetEquipType(EquipType.sail) as SailEquipModelType;
		meshCandidates_ = SailFactory.GetInstance().GetMeshParts(ship);
		
		var curIndex = 0;
		// The item at index 0 has a null part and stands for "no mesh". It is selected when
		// meshId_ is 0.
		var meshItem = SailMeshItemController.Create(preMeshItem_, container_.gameObject, curIndex, null, CallableAdapter.Create<SailMeshItemController>(OnItemSelect));
		if(curSuitInfo_.meshId_ == 0){
			meshItem.SelectItem(true);
			selectMeshItem_ = meshItem;
		}
		meshItems_.Add(meshItem);
		curIndex ++;
		
		// Candidates get indices 1 to n, so each item's index is its position in meshCandidates_
		// plus one.
		foreach(SailPartType sailType in meshCandidates_){
			meshItem = SailMeshItemController.Create(preMeshItem_, 
										container_.gameObject, 
										curIndex++, 
										sailType,
										CallableAdapter.Create<SailMeshItemController>(OnItemSelect));
										
			meshItems_.Add(meshItem);
			if(sailType.id_ == curSuitInfo_.meshId_){
				meshItem.SelectItem(true);
				selectMeshItem_ = meshItem;
			}
		}
		
		// The grid is laid out here, before MoveToCurrent reads item positions.
		container_.Reposition();
		if(selectColorFlag_ != null)
			Destroy(selectColorFlag_);
		// The palette falls back to its first button for an unknown colour id, so the marker
		// always has a parent.
		var selectColor = palette_.GetColorContainer(curSuitInfo_.meshColor_);
		selectColorFlag_ = HTUtility.BuildPrefab(suitPanel_.GetPreColorUseFlag(), selectColor.transform);
		StartCoroutine(MoveToCurrent());
	}
	
	public void OnUseSailMeshFail(JsonValue json){
		UIConfirmController.CreateWithText((DefaultFunc)null, null, 
				LanguageManager.GetInstance().GetText("net_unknow_error"));
	}
	
	public void OnResponseUseSailMesh(JsonValue json){
		PlayerInfo.GetInstance().SetSuitInfo(curSuitInfo_);
		WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_suit_confirm_use"));
	}
	
	private void OnItemSelect(SailMeshItemController sailMeshItem){
		var index = sailMeshItem.GetIndex();
		// Turns an item index back into a mesh id with the same offset used in OnChangeShip. For
		// example, index 2 gives meshCandidates_[1].id_, and index 0 gives 0.
		if(index == 0)
			curSuitInfo_.meshId_ = 0;
		else
			curSuitInfo_.meshId_ = meshCandidates_[index - 1].id_;
		UpdateShipLook();
		// The previous item is deselected before the new one is marked, so only one item shows as
		// selected.
		if(selectMeshItem_ != null)
			selectMeshItem_.SelectItem(false);
		selectMeshItem_ = meshItems_[index];
		selectMeshItem_.SelectItem(true);
	}
}
