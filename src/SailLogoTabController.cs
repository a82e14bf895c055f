/*
 * Drives the sail logo tab of the suit panel: it builds one list entry per logo that fits the
 * current sail model, marks the entry matching the suit's logoId_ and lets the player pick a logo
 * and a logo colour. Each pick writes into curSuitInfo_ and refreshes the ship preview. Confirming
 * either stores the suit locally in editor mode or sends a use request to the server. OnChangeShip
 * rebuilds the list and must run whenever the ship or tab changes, because entry indices are
 * positions in logoItems_.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SailLogoTabController : SailPartTabController
{
	public GameObject preLogoItem_;

	public GameObject preDefaultLogoItem_;

	public Transform equipBtnLabel_;

	private List<SailLogoBaseItemController> logoItems_;

	private SailLogoBaseItemController selectLogoItem_;

	public static SailLogoTabController Create(GameObject containObj, SuitPanelController suitPanel)
	{
		SailLogoTabController component = containObj.GetComponent<SailLogoTabController>();
		component.Init(suitPanel);
		return component;
	}

	public SailLogoTabController()
	{
		logoItems_ = new List<SailLogoBaseItemController>();
	}

	protected override void Init(SuitPanelController suitPanel)
	{
		base.Init(suitPanel);
		SetLabelText("dialog_suit_button_equip", equipBtnLabel_);
		SetLabelText("dialog_ship_tab_logo_name", tabLabelTrans_);
	}

	public override void ActiveTab()
	{
		base.ActiveTab();
		OnChangeShip();
	}

	public virtual IEnumerator MoveToCurrent()
	{
		// In a Unity coroutine, yielding a plain value waits one frame, letting the list layout
		// settle before the entry position is read.
		yield return 2;
		// The list is scrolled only for logo ids above 5; the target x is the negated local x of
		// the selected entry, which brings it to the panel's origin.
		if (curSuitInfo_.logoId_ > 5)
		{
			int destPosX = (int)(0f - selectLogoItem_.transform.localPosition.x);
			Debug.Log("destPos x is " + destPosX);
			Holoville.HOTween.HOTween.To(dragPanel, TIME_MOVE, new Holoville.HOTween.TweenParms().Prop("Move", new Vector3(destPosX, 0f, 0f))).Play();
		}
	}

	public override void Unactive()
	{
		base.Unactive();
		foreach (SailLogoBaseItemController sailLogoBaseItemController in logoItems_)
		{
			sailLogoBaseItemController.End();
		}
		logoItems_.Clear();
		UnityEngine.Object.Destroy(selectColorFlag_);
	}

	public override void OnConfirm(GameObject useBtn)
	{
		if (suitPanel_.isForEditor_)
		{
			PlayerInfo.GetInstance().SetSuitInfo(curSuitInfo_);
			// In editor mode the suit JSON is shown in a dialog and also written to
			// editorShip.txt; no request is sent.
			string text = JsonUtility.ToString(curSuitInfo_.ToJson());
			UIConfirmController uIConfirmController = UIConfirmController.CreateWithText((DefaultFunc)null, null, text);
			uIConfirmController.SetFinalDepth(UIManager.TOP_LAYER_Z);
			HTUtility.WriteJsonToFile(curSuitInfo_.ToJson(), "editorShip.txt");
		}
		else
		{
			SocketNetCommand socketNetCommand = new SocketNetCommand(NetProtocol.ON_USE_SUIT_SAIL, new CallableAdapter<JsonValue>(OnResponseUseSailLogo), new CallableAdapter<JsonValue>(OnUseSailLogoFail));
			socketNetCommand.AddField("sailLogo", curSuitInfo_.logoId_);
			socketNetCommand.AddField("color", curSuitInfo_.logoColor_);
			socketNetCommand.AddField("suitId", curSuitInfo_.id_);
			SocketManager.GetInstance().Send(socketNetCommand);
		}
	}

	public virtual void OnUseSailLogoFail(JsonValue json)
	{
		string text = LanguageManager.GetInstance().GetText("net_unknow_error");
		UIConfirmController.CreateWithText((DefaultFunc)null, null, text);
	}

	public virtual void OnResponseUseSailLogo(JsonValue json)
	{
		PlayerInfo.GetInstance().SetSuitInfo(curSuitInfo_);
		WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_suit_confirm_use"));
	}

	public virtual void OnSelectColor(GameObject colorBtnObject)
	{
		Debug.Log("select color btn " + colorBtnObject.name);
		IdContainer component = colorBtnObject.GetComponent<IdContainer>();
		// Picking the colour already in use does nothing; otherwise the use-marker prefab is
		// rebuilt under the chosen button.
		if (curSuitInfo_.logoColor_ != component.id)
		{
			curSuitInfo_.logoColor_ = component.id;
			UnityEngine.Object.Destroy(selectColorFlag_);
			selectColorFlag_ = HTUtility.BuildPrefab(suitPanel_.GetPreColorUseFlag(), component.transform);
			UpdateShipLook();
		}
	}

	public override void OnChangeShip()
	{
		// The selection is cleared first, so if no entry matches logoId_ selectLogoItem_ stays
		// null.
		selectLogoItem_ = null;
		foreach (SailLogoBaseItemController sailLogoBaseItemController in logoItems_)
		{
			sailLogoBaseItemController.End();
		}
		logoItems_.Clear();
		SailEquipModelType sailEquipModelType = (SailEquipModelType)shipController_.GetEquipType(EquipType.sail);
		// Only logo parts that the sail model does not exclude are listed.
		List<SailPartType> logoParts = SailFactory.GetInstance().GetLogoParts(sailEquipModelType);
		int nextIndex = 0;
		// The default no-logo entry always takes index 0 and is selected when logoId_ is 0.
		SailLogoBaseItemController item = SailLogoBaseItemController.Create(preDefaultLogoItem_, container_.gameObject, nextIndex, new CallableAdapter<SailLogoBaseItemController>(OnItemSelect));
		if (curSuitInfo_.logoId_ == 0)
		{
			item.SelectItem(true);
			selectLogoItem_ = item;
		}
		logoItems_.Add(item);
		nextIndex++;
		RequireConfig[] sailLogoConfigArray = SuitManager.GetInstance().GetSailLogoConfigArray();
		// Array.Sort needs RequireConfig to be comparable; it orders the entries by that
		// comparison.
		Array.Sort(sailLogoConfigArray);
		int configIndex = 0;
		RequireConfig[] array = sailLogoConfigArray;
		for (int length = array.Length; configIndex < length; configIndex++)
		{
			// Configs with no fitting logo part are skipped without using up an index.
			SailPartType sailPartType = FindList(logoParts, array[configIndex].id_);
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(sailPartType, null))
			{
				continue;
			}
			GameObject preLogoItem = preLogoItem_;
			GameObject parent = container_.gameObject;
			int index = nextIndex;
			// The index rises only for entries that are created, so each index equals the entry's
			// position in logoItems_: configs 3, 1, 2 with parts only for 1 and 3 give default 0,
			// id 1 at 1, id 3 at 2.
			nextIndex = index + 1;
			SailLogoItemController sailLogoItemController = SailLogoItemController.Create(preLogoItem, parent, index, sailPartType, array[configIndex], new CallableAdapter<SailLogoBaseItemController>(OnItemSelect));
			sailLogoItemController.SetForEditor(suitPanel_.isForEditor_);
			logoItems_.Add(sailLogoItemController);
			if (sailPartType.id_ == curSuitInfo_.logoId_)
			{
				sailLogoItemController.SelectItem(true);
				selectLogoItem_ = sailLogoItemController;
			}
		}
		container_.Reposition();
		if (selectColorFlag_ != null)
		{
			UnityEngine.Object.Destroy(selectColorFlag_);
		}
		// The colour marker is placed on the palette button for the suit's current logo colour.
		IdContainer colorContainer = palette_.GetColorContainer(curSuitInfo_.logoColor_);
		selectColorFlag_ = HTUtility.BuildPrefab(suitPanel_.GetPreColorUseFlag(), colorContainer.transform);
		StartCoroutine(MoveToCurrent());
	}

	private SailPartType FindList(List<SailPartType> logoCandidates, int id)
	{
		foreach (SailPartType sailPartType in logoCandidates)
		{
			if (sailPartType.id_ == id)
			{
				return sailPartType;
			}
		}
		return null;
	}

	private void OnItemSelect(SailLogoBaseItemController sailLogoItem)
	{
		int index = sailLogoItem.GetIndex();
		curSuitInfo_.logoId_ = sailLogoItem.GetId();
		UpdateShipLook();
		// OnChangeShip sets selectLogoItem_ to null, so before anything is selected there is no
		// old entry to clear.
		if (selectLogoItem_ != null)
		{
			selectLogoItem_.SelectItem(false);
		}
		// Relies on the index equalling the list position set in OnChangeShip.
		selectLogoItem_ = logoItems_[index];
		selectLogoItem_.SelectItem(true);
	}
}
