/*
 * Base behavior for a tab page. When the page starts or is reactivated, it fades its root panel in
 * one frame later and calls NextSecFrame a frame after that; when the page is hidden, it sets the
 * alpha to 0 at once. It also pages a draggable panel by whole pages with tweens, pulses two
 * anchor sprites while the panel can scroll, keeps at most one no-data panel, and flags every
 * command recorded by AddCommand as destroyed when the tab is deactivated or ended.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;

[System.Serializable]
public class TabItemController : MonoBehaviour
{
    public float TIME_MOVE = 0.5f;
    public UIDraggablePanel dragPanel;
    public UISprite rightAnchor;
    public UISprite leftAnchor;
    public int pageItemWidth;
    public int pageItemCount;
    public UIPanel rootPanel;

    protected bool isShineAnchor_ = false;
    /// <summary>
    /// Set after Start has scheduled the first fade-in, so calling ActiveTab before Start does not
    /// schedule a second one.
    /// </summary>
    protected bool isInit_ = false;
    protected NoDataController noDataController_;
    protected List<SocketNetCommand> historyCommands_;

    public TabItemController()
    {
        historyCommands_ = new List<SocketNetCommand>();
    }

    public virtual void Start()
    {
        NextFrameCoroutine();
        isInit_ = true;
    }

    public virtual void ActiveTab()
    {
        if(isInit_)
            NextFrameCoroutine();
    }

    public virtual void Unactive()
    {
        DestoryCommands();
    }

    public virtual void NextFrameCoroutine()
    {
        StartCoroutine(NextFrameStep());
    }

    public virtual IEnumerator NextFrameStep()
    {
        // Any non-special value yielded from a coroutine resumes it on the next frame, so each
        // yield waits one frame.
        yield return 5;
        NextFrame();
        yield return 5;
        NextSecFrame();
    }

    public virtual void NextFrame()
    {
        PlayFadeInPanel();
    }

    public virtual void NextSecFrame()
    {
    }

    public virtual void InActiveTab()
    {
        PlayFadeOutPanel();
    }

    public virtual bool IsNotify()
    {
        return false;
    }

    public virtual bool IsPermiteSwitch()
    {
        return true;
    }

    public virtual void OnResume()
    {
    }

    public virtual void OnConfirm(GameObject btnObject)
    {
    }

    public virtual void End()
    {
        DestoryCommands();
    }

    public virtual void OnPrePage()
    {
        if(dragPanel == null)
            return;

        if (!dragPanel.shouldMoveHorizontally && !dragPanel.shouldMoveVertically)
            return;

        Vector3 pos = dragPanel.Move;
        // Page width is pageItemWidth times pageItemCount; with 100 and 4 it is 400, and a Move.x
        // of -820 gives page 2, so the previous page tweens Move to -400.
        int idx = Mathf.RoundToInt(Mathf.Abs(pos.x) / Mathf.Min((pageItemWidth * pageItemCount)));
        idx--;
        idx = Mathf.Max(idx, 0);

        HOTween.To(dragPanel, TIME_MOVE, new TweenParms().Prop("Move", new Vector3(-idx * pageItemWidth * pageItemCount, 0, 0)))
            .Play();
    }

    public virtual void OnNextPage()
    {
        if(dragPanel == null)
            return;

        if(!dragPanel.shouldMoveHorizontally && !dragPanel.shouldMoveVertically)
            return;

        // Last page index: bounds 1500 wide with 400-wide pages give Ceil(3.75) - 1 = 3, so moving
        // to the next page never goes past a Move.x of -1200.
        float max = Mathf.Ceil((dragPanel.bounds.size.x / (pageItemWidth * pageItemCount))) - 1;

        Vector3 pos = dragPanel.Move;
        int idx = Mathf.RoundToInt(Mathf.Abs(pos.x) / Mathf.Min((pageItemWidth * pageItemCount)));
        idx++;
        idx = (int)Mathf.Min(idx, max);

        HOTween.To(dragPanel, TIME_MOVE, new TweenParms().Prop("Move", new Vector3(-idx * pageItemWidth * pageItemCount, 0, 0)))
            .Play();

    }

    protected virtual void PlayFadeInPanel()
    {
        if(rootPanel == null)
            return;
        HOTween.To(rootPanel, 0.5f, new TweenParms().Prop("alpha", 1)).Play();
    }

    protected virtual void PlayFadeOutPanel()
    {
        if(rootPanel == null)
            return;

        rootPanel.alpha = 0;
    }

    protected virtual void PlayAnchorAction()
    {
        if (isShineAnchor_)
            return;

        // Set before the null check, so with a missing anchor the flag still blocks later calls
        // until StopAnchorAction runs.
        isShineAnchor_ = true;

        if(rightAnchor == null || leftAnchor == null)
            return;

        // The color tweens to white and back forever; StopAnchorAction kills these tweens and
        // leaves both anchors transparent.
        HOTween.To(rightAnchor, 1.5f, new TweenParms().Prop("color", Color.white).Loops(-1, LoopType.Yoyo))
            .Play();

        HOTween.To(leftAnchor, 1.5f, new TweenParms().Prop("color", Color.white).Loops(-1, LoopType.Yoyo))
            .Play();
    }

    protected virtual void StopAnchorAction()
    {
        isShineAnchor_ = false;

        if(rightAnchor == null || leftAnchor == null)
            return;

        HOTween.Kill(rightAnchor);
        HOTween.Kill(leftAnchor);

        ResetShineAnchor();
    }

    protected virtual void ResetShineAnchor()
    {
        Color rightColor = rightAnchor.color;
        rightColor.a = 0;
        rightAnchor.color = rightColor;

        Color leftColor = leftAnchor.color;
        leftColor.a = 0;
        leftAnchor.color = leftColor;
    }

    protected virtual void DetectDragPanelMove()
    {
        if(dragPanel.shouldMoveHorizontally || dragPanel.shouldMoveVertically)
            PlayAnchorAction();
        else
            StopAnchorAction();
    }

    protected virtual void AddNoDataPanel()
    {
        if (noDataController_ != null) 
            return;
        noDataController_ = NoDataController.Create(this.gameObject);
    }

    protected virtual void RemoveNoDataPanel()
    {
        if (noDataController_ != null) 
            noDataController_.End();
        // Cleared even when already null, so a later AddNoDataPanel creates a fresh panel.
        noDataController_ = null;
    }

    protected virtual void AddCommand(SocketNetCommand command)
    {
        historyCommands_.Add(command);
    }

    protected virtual void DestoryCommands()
    {
        foreach (SocketNetCommand command in historyCommands_)
        {
            if(command != null)
                command.SetDestroy(true);
        }

        // Commands are only flagged with SetDestroy(true) and then dropped from the list, so each
        // recorded command is flagged at most once.
        historyCommands_.Clear();
    }
}
