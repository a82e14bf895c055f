/*
 * Shows one armament as a row in the reinforce list: icon, quality-colored name, step badge,
 * level, and the bonuses of its current level config. The owning panel creates rows through Create
 * and calls Refresh after the item changes. It toggles the highlight with SetSelect and reads the
 * item back through GetItem.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ArmamentListItemController : ListItemController
{
    [NonSerialized]
    private const string GUI_PATH = "GUI/Armament/ArmamentListItem";

    [NonSerialized]
    private const int MAX_ATTR_SIZE = 2;

    [NonSerialized]
    private const string NAME_FORMAT = "{0} ";

    [NonSerialized]
    private const string LABEL_FORMAT = "{0}: ";

    [NonSerialized]
    private const string ADD_VALUE_FORMAT = "+{0}";

    [NonSerialized]
    private const string LABEL_NAME = "Label";

    [NonSerialized]
    private const string VALUE_NAME = "Value";

    public Transform iconTrans;
    public Transform nameTrans;
    public Transform stepTrans;

    public Transform levelTrans;

    /// <summary>
    /// Two slots, matching the one or two bonuses a level config can hold.
    /// </summary>
    public GameObject[] bonusValues = new GameObject[MAX_ATTR_SIZE];

    public GameObject selectObj;

    public WidgetsSequence widgetsSequence;

    private ArmamentItem item_;

    /// <summary>
    /// Instantiates the row prefab under parent, sets the local z to -1 and initializes the row.
    /// The callback is stored for the ListItemController base to invoke when the row is picked.
    /// </summary>
    public static ArmamentListItemController Create(ArmamentItem item, Boo.Lang.ICallable callback, GameObject parent)
    {
        GameObject go = (GameObject) GameObject.Instantiate(Resources.Load(GUI_PATH));
        NGUIUtility.SetParent(go, parent);
        ArmamentListItemController controller =
            (ArmamentListItemController) go.GetComponent(typeof(ArmamentListItemController));
        go.transform.localPosition = new Vector3(go.transform.localPosition.x,
            go.transform.localPosition.y, -1);
        controller.Init(item, callback);
        return controller;
    }

    /// <summary>
    /// Rows start deselected; the panel then highlights the one it selects.
    /// </summary>
    public virtual void Init(ArmamentItem item, Boo.Lang.ICallable callback)
    {
        item_ = item;
        callback_ = callback;
        Refresh();
        SetSelect(false);
    }

    /// <summary>
    /// Reads everything from the item each time, so calling it after the item is re-initialized
    /// brings the row up to date.
    /// </summary>
    public virtual void Refresh()
    {
        NGUIUtility.SetSprite(item_.GetIcon(), iconTrans);
        NGUIUtility.SetLabelText(string.Format(NAME_FORMAT, item_.GetName()), nameTrans);
        NGUIUtility.SetLabelColor(ColorsFactory.GetInstance().GetArmamentColor((int)item_.GetQuality()),
            nameTrans);

        if (item_.GetStep() > 0)
        {
            NGUIUtility.SetSprite(item_.GetStep().ToString(), stepTrans, true);
            NGUITools.SetActive(stepTrans.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(stepTrans.gameObject, false);
        }

        NGUIUtility.SetLabelText(string.Format(ADD_VALUE_FORMAT, item_.GetLevel()), levelTrans);

        // Unlike the panel's detail view, the row shows the bonuses of the current level config,
        // not the next one.
        ShowBonusInfo(item_.GetLevelConfig().GetBonus());

        widgetsSequence.Refresh();
    }

    /// <summary>
    /// Fills at most two slots. With a single bonus, slot 1 is hidden so an earlier value does not
    /// stay visible.
    /// </summary>
    private void ShowBonusInfo(List<BattlePropInfo> bonuses)
    {
        int i = 0;
        foreach (BattlePropInfo bonus in bonuses)
        {
            if (i > 1) return;
            ShowBonus(bonus, bonusValues[i]);
            i++;
        }

        if (i == 1) NGUITools.SetActive(bonusValues[i], false);
    }

    private void ShowBonus(BattlePropInfo bonus, GameObject bonusValueObj)
    {
        Transform labelTrans = bonusValueObj.transform.FindChild(LABEL_NAME);
        Transform valueTrans = bonusValueObj.transform.FindChild(VALUE_NAME);
        NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT, bonus.GetPropTypeText()), labelTrans);
        NGUIUtility.SetLabelText(bonus.GetValue() + "", valueTrans);
        NGUITools.SetActive(bonusValueObj, true);
    }

    public virtual void SetSelect(bool val)
    {
        NGUITools.SetActive(selectObj, val);
    }

    public virtual ArmamentItem GetItem()
    {
        return item_;
    }
}
