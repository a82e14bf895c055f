/*
 * Drives the armament reinforce tab: it builds a list of item rows from ArmamentManager, tracks
 * which row is selected, and shows that item's current level with the next level's bonuses,
 * upgrade multiplier and coin cost. A reinforce press is checked on the client, then sent as an
 * ARMAMENT_LEVEL socket request. Its success or failure callback refreshes the item and plays an
 * ArmamentAnim sequence. The tab framework calls ActiveTab, then NextFrame, then InActiveTab, and
 * IsPermiteSwitch blocks leaving the tab while an animation is still playing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ArmamentLevelController : TabItemController
{
    [NonSerialized]
    private const string GUI_PATH = "GUI/Armament/ArmamentLevelPanel";

    [NonSerialized]
    private const int MAX_ATTR_SIZE = 2;

    [NonSerialized]
    private const string NAME_FORMAT = "{0} ";

    [NonSerialized]
    private const string LABEL_FORMAT = "{0}: ";

    [NonSerialized]
    private const string ADD_VALUE_FORMAT = "+{0}";

    [NonSerialized]
    private const string PERCENT_FORMAT = "{0}%";

    [NonSerialized]
    private const string LABEL_NAME = "Label";

    [NonSerialized]
    private const string VALUE_NAME = "Value";

    public Transform iconTrans;
    public Transform nameTrans;
    public Transform stepTrans;
    public Transform levelTrans;
    public WidgetsSequence widgetsSequence;

    public Transform levelTipLabelTrans;

    public GameObject nextLevelInfoObj;
    public Transform nextLabelTrans;
    /// <summary>
    /// Two display slots, one per bonus in a level config; ShowBonusInfo fills them in order.
    /// </summary>
    public GameObject[] bonusValues = new GameObject[MAX_ATTR_SIZE];
    public Transform reinforceMulLabelTrans;
    public Transform reinforceMulTrans;
    public Transform costCoinLabelTrans;
    public Transform costCoinTrans;

    public GameObject knapsackObj;
    public Transform knapsackLabelTrans;
    public Transform knapsackIconTrans;
    public Transform knapsackNumTrans;
    public GameObject knapsackSelectObj;

    public Transform reinforceButtonTrans;
    public UIGrid uiGrid;
    public ArmamentAnim armamentAnim;

    /// <summary>
    /// Left empty until the first NextFrame, and never cleared afterwards, so the rows are created
    /// only once per controller.
    /// </summary>
    protected List<ArmamentListItemController> items_ = new List<ArmamentListItemController>();
    private ArmamentListItemController currentItem_;
    /// <summary>
    /// When true, the reinforce request also spends the knapsack item that matches the selected
    /// armament. It is reset to false each time the tab is activated.
    /// </summary>
    private bool isUsingKnapsack = false;

    /// <summary>
    /// Loads the panel prefab from Resources, takes this component from the new instance and fills
    /// its static labels before returning it.
    /// </summary>
    public static ArmamentLevelController Create()
    {
        GameObject go = (GameObject) GameObject.Instantiate(Resources.Load(GUI_PATH));
        ArmamentLevelController controller = (ArmamentLevelController) go.GetComponent(typeof(ArmamentLevelController));
        controller.Init();
        return controller;
    }

    /// <summary>
    /// Sets only the localized text that never changes; item-dependent fields are filled by
    /// RefreshSelectItem.
    /// </summary>
    public virtual void Init()
    {
        NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_label_next_level"), nextLabelTrans);
        NGUIUtility.SetLabelText(
            string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("dialog_label_reinforce_mul")),
            reinforceMulLabelTrans);
        NGUIUtility.SetLabelText(
            string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("dialog_label_upgrade_cost")),
            costCoinLabelTrans);
        NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_reinforce"), reinforceButtonTrans);
        NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_armament_level_max_level_notify"),
            levelTipLabelTrans);
        NGUIUtility.SetLabelText(
            LanguageManager.GetInstance().GetText("dialog_armament_level_knapsack_notify"),
            knapsackLabelTrans);

    }

    public override void ActiveTab()
    {
        NGUITools.SetActive(gameObject, true);
        base.ActiveTab();
        // Each time the tab is shown, the knapsack toggle starts off. On the first activation no
        // row is selected yet, so RefreshSelectItem hides the detail widgets until NextFrame
        // builds and selects the list.
        isUsingKnapsack = false;

        RefreshKnapsack();
        RefreshSelectItem();
    }

    /// <summary>
    /// Runs after activation and either creates the rows or refreshes the existing ones.
    /// </summary>
    public override void NextFrame()
    {
        base.NextFrame();
        RefreshItems();
    }

    public override void InActiveTab()
    {
        base.InActiveTab();
        NGUITools.SetActive(gameObject, false);
        armamentAnim.StopAnim();

    }

    public override bool IsPermiteSwitch()
    {
        return armamentAnim.IsFinishAnim();
    }

    /// <summary>
    /// Client-side checks run in a fixed order, and only the first failing one shows a tip. A row
    /// must be selected and no animation may be running. The item level must be below the player
    /// level, so an item at level 10 is blocked for a level 10 player. A next level must exist,
    /// coins must cover its cost, and the knapsack item must be held if the toggle is on. Only then
    /// is a request sent.
    /// </summary>
    public virtual void OnReinforce()
    {
        if (currentItem_ == null) return;

        var item = currentItem_.GetItem();

        // Pressing again while the success or fail animation plays is ignored silently.
        if (!armamentAnim.IsFinishAnim()) return;

        if (item.GetLevel() >= PlayerInfo.GetInstance().GetLevel())
        {
            WeakTipController.Create(
                LanguageManager.GetInstance().GetText("dialog_armament_level_cannt_over_player_notify"));
        }
        else if (!item.HasNextLevel())
        {
            WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_armament_level_max_level_notify"));
        }
        else if (!PlayerInfo.GetInstance().IsCoinEnough(item.GetNextLevelConfig().GetCostCoin()))
        {
            WeakTipController.Create(LanguageManager.GetInstance().GetText("basic_no_coin"));
        }
        else
        {
            var knapsackType = ArmamentUtility.GetKnapsackTypeForLevel(currentItem_.GetItem());
            if (isUsingKnapsack && !KnapsackManager.GetInstance().HasItem(knapsackType))
            {
                WeakTipController.Create(
                    string.Format(LanguageManager.GetInstance().GetText("basic_no_enough_knapsack_item"),
                        KnapsackManager.GetInstance().GetItemName(knapsackType)));
            }
            else
            {
                // The request carries the item id and, only when the knapsack toggle is on, a
                // "card" field set to STATUS.YES.
                SocketNetCommand cmd = new SocketNetCommand(NETTYPE.ARMAMENT_LEVEL,
                    new OnRequestSuccessCallback(OnRequestReinForceSuccess),
                    new OnRequestFailCallback(OnRequestReinForceFail));
                if (isUsingKnapsack) cmd.AddField("card", STATUS.YES);
                cmd.AddField("id", item.GetID());
                SocketManager.GetInstance().Send(cmd);
            }
        }
    }

    /// <summary>
    /// Currency in the response is applied first. The same ArmamentItem instance is then
    /// re-initialized from the response, so the list row and the detail panel, which both hold it,
    /// show the new level.
    /// </summary>
    private void OnRequestReinForceSuccess(JsonValue jsonData)
    {
        NetUtility.ProcessCurrency(jsonData, true);
        var item = currentItem_.GetItem();
        item.Init(jsonData);
        item.Refresh();
        currentItem_.Refresh();
        RefreshSelectItem();

        StartCoroutine(armamentAnim.PlayAnimation());
    }

    /// <summary>
    /// Currency is processed even on failure. Only the ARMAMENT_REINFORCE_FAIL status plays the
    /// fail animation and tip; any other status code gets no handling here.
    /// </summary>
    private void OnRequestReinForceFail(JsonValue jsonData)
    {
        NetUtility.ProcessCurrency(jsonData, true);
        var statusCode = NetUtility.GetStatusCode(jsonData);

        if (statusCode == STATUS.ARMAMENT_REINFORCE_FAIL)
        {
            StartCoroutine(armamentAnim.PlayFailAnimation());
            StartCoroutine(DelayShowFail());
        }
    }

    /// <summary>
    /// Waits half a second so the fail tip shows after the fail animation has begun.
    /// </summary>
    IEnumerator DelayShowFail() {
        yield return new WaitForSeconds(0.5f);
        WeakTipManager.GetInstance().AddTipMessage(
            LanguageManager.GetInstance().GetText("dialog_armament_reinforce_fail_notify"));
    }

    /// <summary>
    /// Flips the knapsack toggle and updates only its check mark; the detail panel is left
    /// unchanged.
    /// </summary>
    public virtual void OnSelectKnapsack()
    {
        isUsingKnapsack = !isUsingKnapsack;
        RefreshKnapsack();
    }

    private void RefreshKnapsack()
    {
        NGUITools.SetActive(knapsackSelectObj, isUsingKnapsack);
    }

    private void RefreshItems()
    {
        // The rows are built in the order GetItems returns. The grid is repositioned after all
        // rows are added, and the first row is selected, which also fills the detail panel.
        if (items_.Count == 0)
        {
            var items = ArmamentManager.GetInstance().GetItems();
            foreach (ArmamentItem item in items)
            {
                ArmamentListItemController controller =
                    ArmamentListItemController.Create(item, new SelectItemCallback(SelectItem), uiGrid.gameObject);
                items_.Add(controller);
            }
            
            uiGrid.Reposition();
            if (items_.Count > 0) SelectItem(items_[0]);
        }
        else
        {
            foreach (ArmamentListItemController item in items_)
            {
                item.Refresh();
            }
        }
    }

    /// <summary>
    /// Moves the highlight from the old row to the new one. A null item clears the selection, and
    /// RefreshSelectItem then hides the details.
    /// </summary>
    private void SelectItem(ArmamentListItemController item)
    {
        if (currentItem_ != null) currentItem_.SetSelect(false);
        currentItem_ = item;
        if (currentItem_ != null) currentItem_.SetSelect(true);

        RefreshSelectItem();
    }

    /// <summary>
    /// With no selection, every detail widget is hidden or blanked. Otherwise it shows icon,
    /// quality-colored name, step badge, level, next-level block or max-level tip, and the knapsack
    /// item's icon and count.
    /// </summary>
    private void RefreshSelectItem()
    {
        if (currentItem_ == null)
        {
            NGUITools.SetActive(iconTrans.gameObject, false);
            NGUIUtility.SetLabelText(string.Empty, nameTrans);
            NGUITools.SetActive(stepTrans.gameObject, false);
            NGUIUtility.SetLabelText(string.Empty, levelTrans);
            NGUITools.SetActive(nextLevelInfoObj, false);
            NGUITools.SetActive(levelTipLabelTrans.gameObject, false);
            NGUITools.SetActive(knapsackObj, false);
        }
        else
        {
            ArmamentItem item = currentItem_.GetItem();
            NGUITools.SetActive(iconTrans.gameObject, true);
            NGUIUtility.SetSprite(item.GetIcon(), iconTrans);
            NGUIUtility.SetLabelText(string.Format(NAME_FORMAT, item.GetName()), nameTrans);
            NGUIUtility.SetLabelColor(ColorsFactory.GetInstance().GetArmamentColor((int)item.GetQuality()), nameTrans);

            // The step badge uses the step number as its sprite name, such as "3" for step 3, and
            // a step of 0 hides it.
            if (item.GetStep() > 0)
            {
                NGUIUtility.SetSprite(item.GetStep().ToString(), stepTrans, true);
                NGUITools.SetActive(stepTrans.gameObject, true);
            }
            else
            {
                NGUITools.SetActive(stepTrans.gameObject, false);
            }

            // A level of 5 is shown as "+5".
            NGUIUtility.SetLabelText(string.Format(ADD_VALUE_FORMAT, item.GetLevel()), levelTrans);

            // Without a next level config the item is at max level, so the next-level block is
            // swapped for the max-level tip.
            if (item.HasNextLevel())
            {
                NGUITools.SetActive(nextLevelInfoObj, true);
                NGUITools.SetActive(levelTipLabelTrans.gameObject, false);
                var nextLevelConfig = item.GetNextLevelConfig();
                ShowBonusInfo(nextLevelConfig.GetBonus());
                // The multiplier is shown as a percent, so an upgradeMul of 15 reads "15%".
                NGUIUtility.SetLabelText(string.Format(PERCENT_FORMAT, nextLevelConfig.GetUpgradeMul()),
                    reinforceMulTrans);
                NGUIUtility.SetLabelText(nextLevelConfig.GetCostCoin().ToString(),
                    costCoinTrans);
            }
            else
            {
                NGUITools.SetActive(nextLevelInfoObj, false);
                NGUITools.SetActive(levelTipLabelTrans.gameObject, true);
            }

            NGUITools.SetActive(knapsackObj, true);
            NGUIUtility.SetSprite(
                KnapsackManager.GetInstance().GetIcon(ArmamentUtility.GetKnapsackTypeForLevel(item)),
                knapsackIconTrans);
            NGUIUtility.SetLabelText(
                KnapsackManager.GetInstance().GetItemNum(ArmamentUtility.GetKnapsackTypeForLevel(item)).ToString(),
                knapsackNumTrans);

            widgetsSequence.Refresh();
        }
    }

    /// <summary>
    /// Fills the two slots in order and ignores any bonus past the second. With exactly one bonus,
    /// the second slot is hidden so a value from an earlier item does not remain.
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
        // Each slot prefab is expected to have children named "Label" and "Value".
        Transform labelTrans = bonusValueObj.transform.FindChild(LABEL_NAME);
        Transform valueTrans = bonusValueObj.transform.FindChild(VALUE_NAME);
        NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT, bonus.GetPropTypeText()), labelTrans);
        NGUIUtility.SetLabelText(bonus.GetValue().ToString(), valueTrans);
        NGUITools.SetActive(bonusValueObj, true);
    }
}
