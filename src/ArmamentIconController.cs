/*
 * Shows one required item as an icon with an owned/required count, tinted grey when the knapsack
 * has none of that item type. SetItem stores the item and redraws it. Refresh can be called again
 * to pick up changed knapsack counts. OnDetail shows the item's description at the tapped object's
 * position.
 */
using System;
using UnityEngine;

[Serializable]
public class ArmamentIconController : MonoBehaviour {
    public Transform iconTrans;
    public Transform itemIconTrans;
    public Transform numTrans;
    [NonSerialized]
    private static readonly Color INVIDE_COLOR = new Color(0.38039216f, 0.34901962f, 0.34901962f, 1);
    [NonSerialized]
    private const string ICON_FRAME_SPRITE = "frame_2";
    [NonSerialized]
    private const string NUM_FORMAT = "{0}/{1}";
    private KnapsackItem item_;
    public virtual void SetItem ( KnapsackItem item  )
    {
        item_ = item;
        Refresh();
    }

    public virtual void Refresh ()
    {
        // A null item hides the whole icon.
        if (item_ == null)
        {
            NGUITools.SetActive(gameObject, false);
        }
        else
        {
            NGUITools.SetActive(gameObject, true);
            if (KnapsackManager.GetInstance().HasItem(item_.GetItemType()))
            {
                NGUIUtility.SetWidgetColor(Color.white, iconTrans);
                NGUIUtility.SetWidgetColor(Color.white, itemIconTrans);
            }
            else
            {
                NGUIUtility.SetWidgetColor(INVIDE_COLOR, iconTrans);
                NGUIUtility.SetWidgetColor(INVIDE_COLOR, itemIconTrans);
            }
            // E.g. owning 3 of 5 required shows "3/5".
            NGUIUtility.SetLabelText(string.Format(NUM_FORMAT, KnapsackManager.GetInstance().GetItemNum(item_.GetItemType()), item_.GetNum()), numTrans);
            // Step books show their reward icon on iconTrans with the frame sprite on
            // itemIconTrans. Other items hide iconTrans and show the reward icon on itemIconTrans.
            if (item_.IsArmamentStepBook())
            {
                NGUITools.SetActive(iconTrans.gameObject, true);
                NGUITools.SetActive(itemIconTrans.gameObject, true);
                NGUIUtility.SetSprite(item_.GetRewardIcon(), iconTrans);
                NGUIUtility.SetSprite(ICON_FRAME_SPRITE, itemIconTrans);
            }
            else
            {
                NGUITools.SetActive(iconTrans.gameObject, false);
                NGUITools.SetActive(itemIconTrans.gameObject, true);
                NGUIUtility.SetSprite(item_.GetRewardIcon(), itemIconTrans);
            }
        }
    }

    public virtual void OnDetail ( GameObject target  )
    {
        // Relies on SetItem having been given a non-null item.
        LightTipController.Create(item_.GetDesc(), 14, target.transform.position);
    }
}
