/*
 * A scrollable popup listing raid logs under three tabs (attack, defend, convoy), which creates
 * rows in pages as the user scrolls. Create clones the prefab, and Init stores the starting tab
 * and sets the localized labels. NextFrame does the first fill, switches to the attack tab if the
 * chosen tab has no rows, and then lets Update load more pages. infoItemList_ is the shared state:
 * its count sets where in the log array the next page begins. A tab switch clears the rows,
 * restyles the tabs and refills one frame later.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Holoville.HOTween;
using UnityEngine;

[Serializable]
public class RobInfoListController : UIRootComponent {
    /// <summary>
    /// Duration in seconds of the panel move tween run on each refresh.
    /// </summary>
    public float TIME_MOVE = 0.01f;

    public GameObject preItem;
    public UIGrid container;

    public UILabel tabAttackLabel;
    public UILabel tabDefendLabel;
    public UILabel tabConvoyLabel;
    public Transform attackTabTrans;
    public Transform defendTabTrans;
    public Transform convoyTabTrans;

    /// <summary>
    /// Captured in NextFrame from the drag panel, then used as the x target of every refresh tween.
    /// </summary>
    public float listPosX_;
    /// <summary>
    /// Extra distance added below the content bounds, so the next page loads about one row before
    /// the bottom comes into view.
    /// </summary>
    public int itemHeight_;
    // The prefab's first page: five rows beyond the first.
    public int limitItemCount1_ = 5;
    /// <summary>
    /// Page size for scroll loading. AddRobInfo stops only once count exceeds the limit, so one
    /// more row than this value is added.
    /// </summary>
    public int limitItemCount2_;
    private Bounds bound;
    private Vector2 min;
    private Vector3 offset;
    public UILabel closeLabel;

    private RobLogType robLogType_;
    private List<RobInfoItemController> infoItemList_ = new List<RobInfoItemController>();

    /// <summary>
    /// Keeps Update from loading pages until NextFrame has done the first fill.
    /// </summary>
    private bool isFinishStart_ = false;

    public static RobInfoListController Create(GameObject preRobInfoObj, RobLogType defaultType) {
        GameObject uiObj = (GameObject)UnityEngine.Object.Instantiate(preRobInfoObj);
        RobInfoListController robInfoController = uiObj.GetComponent<RobInfoListController>();
        robInfoController.Init(defaultType);
        // This returns the list controller found on the created object.
        return robInfoController;
    }

    public virtual void Init(RobLogType defaultType) {
        robLogType_ = defaultType;
        this.tabAttackLabel.text = LanguageManager.GetInstance().GetText("dialog_rob_info_attack_title");
        this.tabDefendLabel.text = LanguageManager.GetInstance().GetText("dialog_rob_info_defend_title");
        this.tabConvoyLabel.text = LanguageManager.GetInstance().GetText("dialog_rob_info_convoy_title");
        this.closeLabel.text = LanguageManager.GetInstance().GetText("dialog_button_close");
    }

    public override void PostStart() {
    }

    public override void NextFrame() {
        // Stays off until AddRobInfo finds every log shown.
        this.dragPanel.isSpringPositive = false;
        listPosX_ = dragPanel.transform.localPosition.x;
        RefreshContent();
        // When the chosen tab has no logs, the list falls back to the attack tab and fills again.
        if (infoItemList_.Count <= 0) {
            robLogType_ = RobLogType.attack;
            ClearAllContent();
            RefreshContent();
        }

        AssignTab();
        isFinishStart_ = true;
    }

    public virtual void ClearAllContent() {
        foreach (RobInfoItemController itemInfo in infoItemList_) {
            // DestroyImmediate removes the rows at once, so the following Reposition does not lay
            // them out.
            DestroyImmediate(itemInfo.gameObject);
        }

        container.Reposition();
        infoItemList_.Clear();
    }
    
    public virtual void RefreshContent() {
        AddRobInfo(limitItemCount1_);
        RefreshDataPanel();
        // Tweens the panel's Move property toward x = listPosX_, y = 0.
        HOTween.To(this.dragPanel, TIME_MOVE, new TweenParms().Prop("Move", new Vector3(listPosX_, 0, 0))).Play();
    }

    private void AddRobInfo(int limitItemCount) {
        RobLogInfo[] robInfoList;
        if (robLogType_ == RobLogType.attack) 
            robInfoList = RobManager.GetInstance().GetAttackRobLogInfoList();
        else if (robLogType_ == RobLogType.defend)
            robInfoList = RobManager.GetInstance().GetDefendRobLogInfoList();
        else
            robInfoList = RobManager.GetInstance().GetConvoyRobLogInfoList();

        if (robInfoList.Length > infoItemList_.Count) {
            int count = 0;
            // The scan starts past the rows already shown and walks toward index 0. Example: 10
            // logs, 0 shown, limit 5 adds indices 9 to 4 (six rows). A later call with 6 shown
            // starts at 3 and stops after index 0 with four rows.
            for (int i = robInfoList.Length - 1 - infoItemList_.Count; i >= 0; i--) {
                RobInfoItemController robInfoItem = RobInfoItemController.Create(this.preItem, robInfoList[i], this.container.gameObject);
                infoItemList_.Add(robInfoItem);
                count++;
                if (count > limitItemCount) {
                    break;
                }
            }

            container.Reposition();
            // Once all logs are shown, the panel's spring-positive flag is turned on.
            if (robInfoList.Length <= infoItemList_.Count) this.dragPanel.isSpringPositive = true;
        }
    }

    public virtual void Update() {
        if (isFinishStart_) {
            // The content bounds are stretched downward by itemHeight_. A constrain offset whose y
            // is below zero, or NaN, since the test is negated, triggers one more page.
            bound = this.dragPanel.bounds;
            min = bound.min;
            min.y -= itemHeight_;
            offset = this.dragPanel.panel.CalculateConstrainOffset(min, bound.max);
            if (!(offset.y >= 0)) {
                AddRobInfo(limitItemCount2_);
            }
        }
    }

    public virtual void OnTabAttack(GameObject clickObject) {
        // Pressing the current tab does nothing. Each tab handler follows this same pattern.
        if (robLogType_ == RobLogType.attack) 
            return;

        robLogType_ = RobLogType.attack;
        StartCoroutine(DelayRefresh());
    }

    public virtual void OnTabDefend(GameObject clickObject) {
        if (robLogType_ == RobLogType.defend) 
            return;
        
        robLogType_ = RobLogType.defend;
        StartCoroutine(DelayRefresh());
    }

    public virtual void OnTabConvoy(GameObject clickObject) {
        if (robLogType_ == RobLogType.convoy)
            return;
            
        robLogType_ = RobLogType.convoy;
        StartCoroutine(DelayRefresh());
    }

    private void RefreshDataPanel() {
        if (infoItemList_.Count == 0)
            AddNoDataPanel();
        else
            RemoveNoDataPanel();
    }

    private void AssignTab() {
        // The attack tab swaps between "mid" sprites, while the other two use the "enge" sprite
        // pair.
        NGUIUtility.SetSprite((robLogType_ == RobLogType.attack) ? "tab_selected_mid":"tab_normal_mid", attackTabTrans);
        NGUIUtility.SetSprite((robLogType_ == RobLogType.defend) ? "tab_enge_pressed":"tab_enge_normal", defendTabTrans);
        NGUIUtility.SetSprite((robLogType_ == RobLogType.convoy) ? "tab_enge_pressed":"tab_enge_normal", convoyTabTrans);
    }

    private IEnumerator DelayRefresh() {
        ClearAllContent();
        AssignTab();
        // Clearing and restyling happen at once, and the refill waits one frame.
        yield return 1;
        RefreshContent();
    }

    public virtual void OnConfirm() {
        this.EndWithMask();
    }
}
