/*
 * Drives the suit screen, a panel loaded from resources with three tabs (ship suits, sail patterns
 * and sail logos), one of which is active at a time. Create instantiates the prefab and runs Init.
 * Init snapshots the suit configs, finds the index of the player's selected suit, wires the tab
 * buttons to their controllers and shows the ship tab. Button handlers forward page, confirm,
 * color and resume events to the active tab. The tab controllers call back for suit ids, index
 * wrapping, ship previews and the equipped flag.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Serializable pair of a row object and its label, so it can be filled in the inspector. SetValue
/// writes the number as text, and SetActive shows or hides the whole row.
/// </summary>
[System.Serializable]
public class RequireContent
{
	public Transform trans_;

	public Transform valueTxt_;

	public virtual void SetValue(int value)
	{
		NGUIUtility.SetLabelText(value.ToString(), valueTxt_);
	}

	public virtual void SetActive(bool isActive)
	{
		trans_.gameObject.SetActive(isActive);
	}
}



public class SuitPanelController : UIRootComponent
{
	[System.NonSerialized]
	private const string SUIT_PANEL_PATH = "GUI/Suit/SuitPanel";

	public Transform closeBtnLabel_;

	public GameObject preSailContent_;

	public GameObject suitTabContainer_;

	public GameObject sailMeshTabContainer_;

	public GameObject sailLogoTabContainer_;

	public RobBtnAnimation frameAnim_;

	public TabItemBtn[] tabItemBtns_ = new TabItemBtn[3];

	public UIWidget[] maskWidgets_;

	public Transform equipBtnLabel_;

	public GameObject equipedBtnObj_;

	public Transform equipedFlag_;

	public Transform shipNameTxt_;

	public UIShipArea shipArea_;

	public GameObject preColorUseFlag_;

	public bool isForEditor_;

	public Color tabUnactiveColor_;

	public Color tabActiveColor_;

	private TabItemController activeTab_;

	private Dictionary<int, TabItemController> tabItemMap_;

	private SuitShipTabController suitTabController_;

	private SailMeshTabController sailMeshTabController_;

	private SailLogoTabController sailLogoTabController_;

	private int curIndex_;

	private bool isTabLock_;

	/// <summary>
	/// Snapshot taken in Init; the index-based methods below all refer to positions in this array.
	/// </summary>
	private RequireConfig[] suitCandidates_;

	public SuitPanelController()
	{
		tabItemMap_ = new Dictionary<int, TabItemController>();
	}

	/// <summary>
	/// The inspector's defaults: the three tab buttons open the ship, sail pattern and sail logo tabs
	/// of their containers, with ids in that order.
	/// </summary>
	public virtual void Reset()
	{
		TabItemController[] tabs = {suitTabContainer_.GetComponent<SuitShipTabController>(),
			sailMeshTabContainer_.GetComponent<SailMeshTabController>(), sailLogoTabContainer_.GetComponent<SailLogoTabController>()};
		for (int i = 0; i < tabItemBtns_.Length; i++)
		{
			tabItemBtns_[i].id_ = i;
			tabItemBtns_[i].tabItemController_ = tabs[i];
		}
	}

	public static SuitPanelController Create()
	{
		GameObject curPanel = (GameObject)Instantiate(Resources.Load(SUIT_PANEL_PATH));
		SuitPanelController panel = curPanel.GetComponent<SuitPanelController>();
		panel.Init();
		return panel;
	}

	private void Init()
	{
		suitCandidates_ = SuitManager.GetInstance().GetSuitConfigArray();
		curIndex_ = GetSuitConfigIndex(PlayerInfo.GetInstance().GetSelectSuit());

		// The map is filled and every tab is hidden and greyed before the ship tab is shown and
		// highlighted, so the ship tab starts as the active one.
		foreach (TabItemBtn btn in tabItemBtns_)
		{
			tabItemMap_[btn.id_] = btn.tabItemController_;
			btn.tabItemController_.gameObject.SetActive(false);
			btn.tabLabel_.color = tabUnactiveColor_;
		}

		suitTabController_ = SuitShipTabController.Create(suitTabContainer_, this);
		activeTab_ = suitTabController_;
		activeTab_.gameObject.SetActive(true);
		tabItemBtns_[0].tabLabel_.color = tabActiveColor_;

		sailMeshTabController_ = SailMeshTabController.Create(sailMeshTabContainer_, this);
		sailLogoTabController_ = SailLogoTabController.Create(sailLogoTabContainer_, this);

		InitUI();
		StartCoroutine_Auto(frameAnim_.PlayAnimation());
	}

	private void InitUI()
	{
		SetLabelText("dialog_button_close", closeBtnLabel_);
		SetLabelText("dialog_suit_button_equip", equipBtnLabel_);
	}

	public override void PostStart()
	{
		ResetShineAnchor();
		PlayAnchorAction();
	}

	public virtual void SetCurShipIndex(int index)
	{
		curIndex_ = index;
	}

	public virtual int GetCurShipIndex()
	{
		return curIndex_;
	}

	public override void NextFrame()
	{
		activeTab_.ActiveTab();
	}

	public virtual void OnLeft(GameObject btnObject)
	{
		activeTab_.OnPrePage();
	}

	public virtual void OnRight(GameObject btnObject)
	{
		activeTab_.OnNextPage();
	}

	public virtual void ActiveMasks(bool isEnable)
	{
		foreach (UIWidget widget in maskWidgets_)
			widget.gameObject.SetActive(isEnable);
	}

	/// <summary>
	/// True while the frame animation runs; OnTab ignores clicks until it finishes.
	/// </summary>
	public virtual bool IsAniming()
	{
		return !frameAnim_.IsFinish();
	}

	public override void OnResume()
	{
		base.OnResume();
		activeTab_.OnResume();
	}

	public virtual void OnClose(GameObject closeBtn)
	{
		End();
	}

	public virtual void OnEquip(GameObject btnObject)
	{
		activeTab_.OnConfirm(btnObject);
	}

	/// <summary>
	/// Clicks are ignored during the frame animation, while SetTabLock holds the lock, or on the
	/// tab already open. The old tab is told to deactivate before it is hidden, and activeTab_
	/// changes only after the new tab has been activated.
	/// </summary>
	public virtual void OnTab(GameObject btnObject)
	{
		if (IsAniming())
			return;
		if (isTabLock_)
			return;
		TabItemBtn tab = btnObject.GetComponent<TabItemBtn>();
		TabItemController targetTab = tabItemMap_[tab.id_];
		if (activeTab_ == targetTab)
			return;
		activeTab_.Unactive();
		activeTab_.gameObject.SetActive(false);
		foreach (TabItemBtn tabBtn in tabItemBtns_)
			tabBtn.tabLabel_.color = tabUnactiveColor_;
		targetTab.gameObject.SetActive(true);
		tab.tabLabel_.color = tabActiveColor_;
		targetTab.ActiveTab();
		activeTab_ = targetTab;
	}

	public virtual void OnSelectColor(GameObject colorBtn)
	{
		// DontRequireReceiver lets tabs without an OnSelectColor handler ignore the click.
		activeTab_.gameObject.SendMessage("OnSelectColor", colorBtn, SendMessageOptions.DontRequireReceiver);
	}

	private void SetLabelText(string key, Transform label)
	{
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText(key), label);
	}

	public virtual GameObject GetPreColorUseFlag()
	{
		return preColorUseFlag_;
	}

	public virtual RequireConfig GetShipConfig(int index)
	{
		return suitCandidates_[index];
	}

	public virtual int GetConfigCount()
	{
		return suitCandidates_.Count();
	}

	/// <summary>
	/// A suitId of 0 maps to the first entry; otherwise the result is the position of the matching
	/// config in suitCandidates_.
	/// </summary>
	public virtual int GetSuitConfigIndex(int suitId)
	{
		int index = 0;
		if (suitId == 0)
			return 0;

		foreach (RequireConfig config in suitCandidates_)
		{
			if (suitId == config.id_)
				return index;
			index++;
		}

		return index;
	}

	public virtual void SetTabLock(bool isLock)
	{
		isTabLock_ = isLock;
	}

	public virtual int GetSuitId(int index)
	{
		return suitCandidates_[index].id_;
	}

	/// <summary>
	/// Wraps an index onto suitCandidates_ for paging in both directions. With 5 candidates, 7
	/// gives 2, and -1 gives 5 + (-1 % 5) = 4, since the C# remainder keeps the sign of the
	/// dividend.
	/// </summary>
	public virtual int AdjustSuitIndex(int index)
	{
		if (index >= 0)
			return index % suitCandidates_.Length;
		return suitCandidates_.Length + index % suitCandidates_.Length;
	}

	public virtual ShipController CreateShipController(int index)
	{
		ShipController shipController = SuitManager.GetInstance().BuildShipExhibitObject(GetSuitId(index));
		StartCoroutine(OnChangeLayerImpl(shipController));
		return shipController;
	}

	/// <summary>
	/// Any yielded value other than a special Unity instruction resumes on a later frame, so the
	/// preview moves into the gui layer after creation rather than at once.
	/// </summary>
	public virtual IEnumerator OnChangeLayerImpl(ShipController ship)
	{
		yield return 2;
		HTUtility.ChangeLayer(ship.gameObject, "gui", true);
	}

	public virtual void OnSwitchShip(int index)
	{
		int suitId = GetSuitId(index);
		// Shows the equipped flag only when the suit at this index is the player's selected one.
		equipedFlag_.gameObject.SetActive(suitId == PlayerInfo.GetInstance().GetSelectSuit());
		SetLabelText(LanguageManager.GetInstance().GetText(GlobalConfig.GetSuitName(suitId)), shipNameTxt_);
	}
}
