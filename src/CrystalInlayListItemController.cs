/*
 * Draws one crystal cell, used as a list entry, as an inlay slot and as the dragged copy. It holds
 * the item, lock flag, slot flag and index that the panel controller reads. Refresh redraws the
 * icon, count and lock overlay from that state. The setters only store values, so callers must
 * call Refresh afterwards to show the change.
 */
using System;
using UnityEngine;

[Serializable]
public class CrystalInlayListItemController : ListItemController {
    [NonSerialized()]
    private const string GUI_PATH = "GUI/Crystal/CrystalInlayListItem";

    public Transform iconTrans; // 图标，物品icon或者宝具icon
    public Transform numTrans;
    public GameObject lockObj;

    private CrystalItem item_;
    private bool isLock_;
    /// <summary>
    /// True for slot cells and their drag copies; false for list entries.
    /// </summary>
    private bool isSelected_;
    /// <summary>
    /// Slot position 0 to 3; list entries keep the -1 set by Init.
    /// </summary>
    private int index_;

    public CrystalInlayListItemController()
    {
       
    }

    public static CrystalInlayListItemController Create(CrystalItem item, GameObject parent)
    {
        GameObject uiPrefabObj = UnityEngine.Object.Instantiate(Resources.Load(GUI_PATH)) as GameObject;
        NGUIUtility.SetParent(uiPrefabObj, parent);
        Vector3 localPosition = uiPrefabObj.transform.localPosition;
        // New list cells are placed at local z -1.
        localPosition.z = -1;
        uiPrefabObj.transform.localPosition = localPosition;
        CrystalInlayListItemController controller = uiPrefabObj.GetComponent(typeof(CrystalInlayListItemController)) as CrystalInlayListItemController;
        controller.Init(item);
        return controller;
    }

    virtual public void Init(CrystalItem item)
    {
        isSelected_ = false;
        isLock_ = false;
        item_ = item;
        index_ = -1;
        Refresh();
    }

    public virtual void Refresh()
    {
        // An item with a count of 0 draws as empty even though HasItem still returns true.
        if (item_ != null && item_.GetNum() > 0) {
            NGUIUtility.SetSprite(item_.GetIcon(), iconTrans, true);
            NGUITools.SetActive(iconTrans.gameObject, true);
            // Prefabs without a count label leave numTrans null.
            if (numTrans != null) {
                NGUIUtility.SetLabelText(item_.GetNum().ToString(), numTrans);
            }
        }
        else {
            NGUITools.SetActive(iconTrans.gameObject, false);
            if (numTrans != null) {
                NGUIUtility.SetLabelText(string.Empty, numTrans);
            }
        }
        if (lockObj != null) {
            // The lock overlay is optional; when present, it follows isLock_.
            NGUITools.SetActive(lockObj, isLock_);
        }
    }

    public virtual void SetLock(bool val)
    {
        isLock_ = val;
    }

    public virtual bool IsLock()
    {
        return isLock_;
    }

    public virtual void SetSelected(bool val)
    {
        isSelected_ = val;
    }

    public virtual bool IsSelected()
    {
        return isSelected_;
    }

    public virtual void SetItem(CrystalItem item)
    {
        item_ = item;
    }

    public virtual CrystalItem GetItem()
    {
        return item_;
    }

    public virtual bool HasItem()
    {
        return item_ != null;
    }

    public virtual void SetIndex(int val)
    {
        index_ = val;
    }

    public virtual int GetIndex()
    {
        return index_;
    }
}
