/*
 * Runs a cabin's crystal inlay panel: four slots above and a list of owned crystals below. The
 * player changes slots by dragging a crystal from the list onto a slot, or by dragging a slotted
 * crystal out. On press, OnPress records the cell under the touch, the first OnDrag turns it into
 * a floating copy, and on release OnPress raycasts for the drop target. HandleSelectObject then
 * applies the type rules and calls RemoveSelected or ReplaceSelected. Both write the slots back
 * into the cabin's crystal map, redraw the attribute rows and send the slot ids to the server;
 * either reply refreshes the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CrystalInlayController: TabItemController {
    [NonSerialized()]
    private const string GUI_PATH = "GUI/Crystal/CrystalInlayPanel";
    [NonSerialized()]
    private const string DRAG_ITEM_PATH = "GUI/Crystal/CrystalInlayDragListItem";
    [NonSerialized()]
    private const string LABEL_NAME = "Label";
    [NonSerialized()]
    private const string VALUE_NAME = "Value";
    [NonSerialized()]
    private const string ADD_FORMAT = "+{0}";
    /// <summary>
    /// Slot i shows data_ key i + 1, and its index is set to i in Init.
    /// </summary>
    public CrystalInlayListItemController[] selectedItems = new CrystalInlayListItemController[4];  // 已嵌入的物品
    public GameObject[] attrItems = new GameObject[4];  // 属性控件
    public UITable uiTable;

    private CabinInfo cabin_;
    /// <summary>
    /// The cabin's crystals keyed by slot number 1 to 4; a null value marks an empty slot.
    /// </summary>
    private Dictionary<int, CrystalItem> data_;
    private List<CrystalInlayListItemController> items_;    // 背包里面的饰品列表

    private UnityEngine.Camera uiCamera_;
    /// <summary>
    /// The cell pressed but not yet dragged; OnDrag and OnClick both clear it.
    /// </summary>
    private GameObject currentHitObject_;
    /// <summary>
    /// The floating copy, which exists only from the first drag event until release.
    /// </summary>
    private GameObject currentDragObject_;

    // 操作之前需要保存到服务器的值
    private int addCrystalId_;
    private int removeCrystalId_;

    public CrystalInlayController()
    {
        items_ = new List<CrystalInlayListItemController>();
    }

    public static CrystalInlayController Create(CabinInfo cabin)
    {
        // The prefab must carry this component; Init then binds it to the cabin.
        GameObject uiPrefabObj = UnityEngine.Object.Instantiate(Resources.Load(GUI_PATH)) as GameObject;
        CrystalInlayController controller = uiPrefabObj.GetComponent(typeof(CrystalInlayController)) as CrystalInlayController;
        controller.Init(cabin);
        return controller;
    }

    public virtual void Init(CabinInfo cabin)
    {
        cabin_ = cabin;
        data_ = cabin_.GetCrystals();
        uiCamera_ = UIManager.GetInstance().GetUICamera().camera;

        // Example: an unlock count of 2 leaves slots 0 and 1 open and locks 2 and 3, since i + 1 >
        // 2.
        int unlockNum = GlobalConfigManager.GetCrystalSlotUnlockNum(cabin_.GetLevel());

        // 显示已嵌入物品，未嵌入物品
        for (int i = 0; i < 4; i++) {
            // The dictionary indexer throws KeyNotFoundException if any key from 1 to 4 is absent.
            selectedItems[i].SetItem(data_[i + 1]);
            selectedItems[i].SetLock(i + 1 > unlockNum);
            // The selected flag marks slot cells, so drag logic can tell a slot from a list entry.
            selectedItems[i].SetSelected(true);
            selectedItems[i].SetIndex(i);
            selectedItems[i].Refresh();
        }

        // 显示已嵌入物品属性
        RefreshAttrs();
    }

    public virtual void OnPress(bool isDown)
    {
        if (UICamera.lastTouchPosition == null || uiCamera_ == null) {
            return;
        }
        bool isSelected = false;
        Ray ray = uiCamera_.ScreenPointToRay(UICamera.lastTouchPosition);
        // Only colliders on the "gui" layer are hit; the first hit in the array that has a cell
        // controller and is not the panel itself is used.
        RaycastHit[] hits = Physics.RaycastAll(ray, Mathf.Infinity, 1 << LayerMask.NameToLayer("gui"));
        foreach (RaycastHit hit in hits) {
            var target = hit.collider.gameObject;
            if (target != gameObject && target.GetComponent<CrystalInlayListItemController>()) {
                if (isDown) {
                    SelectObject(target);
                }
                else {
                    HandleSelectObject(target);
                }
                isSelected = true;
                break;
            }
        }
        if (!isSelected) {
            // On release over no cell, a crystal dragged from a slot is removed. On press, no copy
            // exists yet, so this does nothing.
            HandleNoHitSelectObject();
        }
        if (!isDown) {
            // The copy is destroyed only after the drop has been applied, because the handlers
            // read its item and index.
            ClearCurrentSelect();  
        }
    }

    public virtual void OnDrag(Vector2 delta)
    {
        if (currentHitObject_ != null) {
            // The first drag event converts the pressed cell into a copy, and clearing the hit
            // stops OnClick from treating the gesture as a tap.
            CreateDragObject(currentHitObject_);
            currentHitObject_ = null;
        }
        if (null != currentDragObject_) {
            Vector3 objPosition = uiCamera_.ScreenToWorldPoint(UICamera.lastTouchPosition);
            currentDragObject_.transform.position = objPosition;

            Vector3 localPosition = currentDragObject_.transform.localPosition;
            // The copy gets local z -10; list cells are placed at local z -1.
            localPosition.z = -10;
            currentDragObject_.transform.localPosition = localPosition;
        }
    }

    public virtual void OnClick()
    {
        if (currentHitObject_ != null) {
            // A tap with no drag on a locked slot shows the level needed to unlock it.
            ShowUnlockSlotConfirm(currentHitObject_);
        }
        currentHitObject_ = null;
    }

    public virtual void SelectObject(GameObject target)
    {
        currentHitObject_ = target;
    }

    private void CreateDragObject(GameObject target)
    {
        ClearCurrentSelect();
        var listItemTarget = target.GetComponent<CrystalInlayListItemController>();
        // An empty cell, or an item with a count of 0 or less, starts no drag.
        if (!listItemTarget.HasItem() || listItemTarget.GetItem().GetNum() <= 0)
        {
            return;
        }
        currentDragObject_ = UnityEngine.Object.Instantiate(Resources.Load(DRAG_ITEM_PATH)) as GameObject;
        // The scale is saved before reparenting and put back after, because setting
        // transform.parent keeps the world scale and so alters localScale.
        var objScale = currentDragObject_.transform.localScale;
        currentDragObject_.transform.parent = transform;
        Vector3 objPosition = uiCamera_.ScreenToWorldPoint(UICamera.lastTouchPosition);
        currentDragObject_.transform.position = objPosition;

        Vector3 localPosition = currentDragObject_.transform.localPosition;
        localPosition.z = -10;
        currentDragObject_.transform.localPosition = localPosition;
        currentDragObject_.transform.localScale = objScale;

        var item = currentDragObject_.GetComponent<CrystalInlayListItemController>();
        item.SetItem(listItemTarget.GetItem());
        // The copy takes the selected flag and index, so the drop code knows whether it came from
        // a slot and from which one.
        item.SetSelected(listItemTarget.IsSelected());
        item.SetIndex(listItemTarget.GetIndex());
        item.Refresh();

        AudioManager.GetInstance().PlaySound(AudioManager.SoundType.Drag);
    }

    public virtual void HandleSelectObject(GameObject target)
    {
        if (null == currentDragObject_) {
            return;
        }
        var listItemTarget = target.GetComponent<CrystalInlayListItemController>();
        if (listItemTarget == null) {
            return;
        }
        var item = currentDragObject_.GetComponent<CrystalInlayListItemController>();
        if (item.IsSelected()) {
            // 选中物品外拉出，放置到未选中区域
            if (!listItemTarget.IsSelected()) {
                RemoveSelected(item);
            }
        }
        else {
            // 选中物品里的饰品只能有一个
            if (listItemTarget.HasItem()) {
                // Dropping a crystal onto a slot that already holds the same id changes nothing.
                if (listItemTarget.GetItem().GetID() == item.GetItem().GetID()) {
                    return;
                }
                else if (listItemTarget.GetItem().GetItemType() != item.GetItem().GetItemType() && HasSelectedCrystalType(item)) {
                    // 同一个饰品，在进阶的时候可以替换
                    ShowSameTypeNotify();
                    return;
                }
                else if (listItemTarget.GetItem().GetItemType() == item.GetItem().GetItemType() && GetSelectedCrystalTypeCount(item) > 1) {
                    ShowSameTypeNotify();
                    return;
                }
            }
            else if (HasSelectedCrystalType(item)) {
                // 选中物品里面已经嵌入相同类型的饰品
                ShowSameTypeNotify();
                return;
            }

            // A list entry as target is neither locked nor selected, so a drop there does nothing.
            if (listItemTarget.IsLock()) {
                // 选择未解锁物品
                ShowUnlockSlotConfirm(listItemTarget.gameObject);
            }
            else if (listItemTarget.IsSelected()) {
                // 已选中物品替换
                ReplaceSelected(item, listItemTarget);
            }
        }
    }

    // 选中拉出区域，dragobj销毁
    public virtual void HandleNoHitSelectObject()
    {
        if (null == currentDragObject_) {
            return;
        }
        var item = currentDragObject_.GetComponent<CrystalInlayListItemController>();
        // 选中物品外拉出，放置到未选中区域
        if (item.IsSelected()) {
            RemoveSelected(item);
        }
    }

    // 选择未解锁物品
    private void ShowUnlockSlotConfirm(GameObject target)
    {
        var item = target.GetComponent<CrystalInlayListItemController>();
        if (!item.IsLock()) {
            return;
        }

        // The position of the matching slot selects its unlock level from
        // CabinCrystalSlotUnlockLevels.
        for (int i = 0; i < selectedItems.Length; i++) {
            if (selectedItems[i].gameObject == target) {
                WeakTipController.Create(string.Format(LanguageManager.GetInstance().GetText("dialog_unlock_level_notify"), GlobalConfigManager.CabinCrystalSlotUnlockLevels[i]));
                break;
            }
        }
    }

    private void ShowSameTypeNotify()
    {
        WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_crystal_same_type_limit_notify"));
    }

    // 删除currentDragObject
    private void ClearCurrentSelect()
    {
        // The drop sound plays only when a copy really existed.
        if (null != currentDragObject_) {
            UnityEngine.Object.Destroy(currentDragObject_);
            currentDragObject_ = null;

            AudioManager.GetInstance().PlaySound(AudioManager.SoundType.Drop);
        }
    }

    private bool HasSelectedCrystalType(CrystalInlayListItemController item)
    {
        return GetSelectedCrystalTypeCount(item) > 0;
    }

    private int GetSelectedCrystalTypeCount(CrystalInlayListItemController item)
    {
        int count = 0;
        // The dragged cell must hold an item, or GetItem().GetItemType() throws.
        foreach (CrystalInlayListItemController ui in selectedItems) {
            if (ui.HasItem() && ui.GetItem().GetItemType() == item.GetItem().GetItemType()) {
                count++;
            }
        }
        return count;
    }

    override public void ActiveTab()
    {
        NGUITools.SetActive(gameObject, true);
        base.ActiveTab();
    }

    public override void NextFrame()
    {
        base.NextFrame();
        // The list is built on the first NextFrame call and only refreshed after that.
        RefreshItems();
    }

    override public void InActiveTab()
    {
        base.InActiveTab();
        NGUITools.SetActive(gameObject, false);
    }

    //
    // 程序实现
    //
    // 刷新背包列表
    private void RefreshItems()
    {
        // The list cells are built once, one per crystal knapsack type, and later calls redraw
        // their counts.
        if (items_.Count == 0) {
            List<KnapsackType> types = KnapsackManager.GetInstance().GetKnapTypesByGroup(KnapsackGroupType.Crystal);
            foreach (KnapsackType type in types) {
                items_.Add(CrystalInlayListItemController.Create(CrystalManager.GetInstance().Get((int)type), uiTable.gameObject));
            }
            uiTable.Reposition();
        }
        else {
            foreach (CrystalInlayListItemController ui in items_) {
                ui.Refresh();
            }
        }
    }

    // 不选择拖拽物品，删除选中物品
    private void RemoveSelected(CrystalInlayListItemController dragItem)
    {
        // The copy's index is the slot index taken from the original cell in CreateDragObject.
        var item = selectedItems[dragItem.GetIndex()];
        addCrystalId_ = item.GetItem().GetID();
        item.SetItem(null);
        item.Refresh();
        PushSelectedToServer();
    }

    // 替换装备
    private void ReplaceSelected(CrystalInlayListItemController dragItem, CrystalInlayListItemController targetItem)
    {
        // 删掉原来的
        if (targetItem.HasItem()) {
            addCrystalId_ = targetItem.GetItem().GetID();
        }
        removeCrystalId_ = dragItem.GetItem().GetID();
        // crystalItem还是需要的，并且crystalItem可以继续使用
        targetItem.SetItem(CrystalManager.GetInstance().Create((int)dragItem.GetItem().GetKnapsackType()));
        targetItem.Refresh();
        PushSelectedToServer();
    }

    private void PushSelectedToServer()
    {
        for (int i = 0; i < selectedItems.Length; i++) {
            // Empty slots write null, and RefreshAttrs hides their rows.
            data_[selectedItems[i].GetIndex() + 1] = selectedItems[i].GetItem();
        }

        RefreshAttrs();

        SocketNetCommand request = new SocketNetCommand(NetProtocol.ON_CABIN_INLAY_CRYSTAL, OnSaveSelectedSuccess, OnSaveSelectedFail);
        request.AddField("index", cabin_.GetIndex());

        // Example: a crystal with id 101 in the first slot only gives [101, 0, 0, 0].
        JsonValue crystalIds = JsonValue.Array();
        for (int i = 0; i < selectedItems.Length; i++) {
            if (selectedItems[i].HasItem()) {
                crystalIds.Add(selectedItems[i].GetItem().GetID());
            }
            else {
                crystalIds.Add(0);
            }
        }
        request.AddField("crystals", crystalIds);
        SocketManager.GetInstance().Send(request);
    }

    private void OnSaveSelectedSuccess(JsonValue jsonData)
    {
        // Currency from the reply is applied before the list counts are redrawn.
        NetUtility.ProcessCurrency(jsonData);
        RefreshItems();
    }

    private void OnSaveSelectedFail(JsonValue jsonData)
    {
        // The list is redrawn from current counts; the slots keep their local changes.
        RefreshItems();
    }

    // 刷新属性
    private void RefreshAttrs()
    {
        for (int i = 0; i < 4; i++) {
            // Each non-null slot shows its property name and its value, which ADD_FORMAT turns
            // into "+35" for a value of 35.
            if (data_[i + 1] == null) {
                NGUITools.SetActive(attrItems[i], false);
            }
            else {
                NGUITools.SetActive(attrItems[i], true);
                var item = data_[i + 1];
                var labelT = attrItems[i].transform.FindChild(LABEL_NAME);
                var valueT = attrItems[i].transform.FindChild(VALUE_NAME);
                NGUIUtility.SetLabelText(item.GetBattleProp().GetPropTypeText(), labelT);
                NGUIUtility.SetLabelText(string.Format(ADD_FORMAT, item.GetBattleProp().GetValue()), valueT);
            }
        }
    }
}
