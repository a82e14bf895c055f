/*
 * Animates a carousel of three visible ship containers plus two hidden outer ones with HOTween.
 * PlayMovingAction moves the centre model to a side slot, the opposite side model to the centre,
 * and the remaining side model from an outer slot into the freed side. Only the centre model's
 * position tween has a real OnComplete, which restores visibility and fires the stored callback.
 * SetCurShipPoint draws page dots. PlayReplaceAction shrinks and regrows the centre model in a
 * coroutine.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Boo.Lang;

[Serializable]
public class UIShipArea : MonoBehaviour
{
    public UIShipContainer leftShip_;
    public UIShipContainer centerShip_;
    public UIShipContainer rightShip_;
    public UIShipContainer left2Ship_;
    public UIShipContainer right2Ship_;

    public float playSpeed_;
    public float startScale_;
    public float playScaleSpeed_;
    public EaseType scaleEaseType_;
    public UILabel curShipPointLabel_;
    public Color curShipSelectColor_;

    ICallable finishCallback_;

    static string POINT_SELECT_FORMAT = "[{0}].[-]";

    public UIShipArea()
    {
        // Defaults before serialized values apply: one-second moves, a tenth of rest scale at the
        // replace low point, and half a second per replace phase.
        playSpeed_ = 1f;
        startScale_ = 0.1f;
        playScaleSpeed_ = 0.5f;
    }

    /// <summary>
    /// The outer containers are hidden; in this class they serve only as tween start poses.
    /// </summary>
    public virtual void Init()
    {
        leftShip_.gameObject.SetActive (true);
        centerShip_.gameObject.SetActive (true);
        rightShip_.gameObject.SetActive (true);
        right2Ship_.gameObject.SetActive (false);
        left2Ship_.gameObject.SetActive (false);
    }

    public virtual void InitForShow()
    {
        centerShip_.gameObject.SetActive (true);
        leftShip_.gameObject.SetActive (false);
        rightShip_.gameObject.SetActive (false);
        right2Ship_.gameObject.SetActive (false);
        left2Ship_.gameObject.SetActive (false);

        SetShipLocks (false, false, false);
    }

    public virtual void PlayMovingAction(bool isLeft, ICallable finishCallback)
    {
        // With isLeft false, centre goes to the right slot and left to the centre, and the right
        // model re-enters from left2 toward the left slot. isLeft mirrors this.
        UIShipContainer nextShip = rightShip_;
        UIShipContainer overShip = leftShip_;
        UIShipContainer afterNextShip = left2Ship_;
        if (isLeft) {
            nextShip = leftShip_;
            overShip = rightShip_;
            afterNextShip = right2Ship_;
        }

        // Stored because OnComplete takes no arguments. A second call before completion replaces
        // it.
        finishCallback_ = finishCallback;

        // All these tweens share playSpeed_ as duration, so this chain's completion stands for the
        // whole move.
        PlayShipAction (centerShip_,  nextShip, OnComplete);
        PlayShipAction (overShip,  centerShip_, OnNullComplete);
        // The incoming model is first snapped to the outer slot's pose so that it tweens in from
        // off-side.
        nextShip.GetShipModel ().position = afterNextShip.GetPosition ();
        nextShip.GetShipModel ().localScale = afterNextShip.GetScale ();
        nextShip.GetShipModel ().localRotation = afterNextShip.GetRotation ();
        HOTween.To (nextShip.GetShipModel (), playSpeed_, new TweenParms ().Prop ("position", overShip.GetPosition()) ).Play();
        HOTween.To (nextShip.GetShipModel (), playSpeed_, new TweenParms ().Prop ("localScale", overShip.GetScale()) ).Play();
        HOTween.To (nextShip.GetShipModel (), playSpeed_, new TweenParms ().Prop ("localRotation", overShip.GetRotation()) ).Play();

        // Lock overlays stay hidden during the move; the tab controller sets them again after the
        // callback.
        SetShipLocks(false, false, false);
    }

    void PlayShipAction(UIShipContainer ship, UIShipContainer forwardShip, TweenDelegate.TweenCallback completeFun) {
        HOTween.To (ship.GetShipModel (), playSpeed_, new TweenParms ().Prop ("position", forwardShip.GetPosition()).OnComplete(completeFun) ).Play();
        HOTween.To (ship.GetShipModel (), playSpeed_, new TweenParms ().Prop ("localScale", forwardShip.GetScale()) ).Play();
        HOTween.To (ship.GetShipModel (), playSpeed_, new TweenParms ().Prop ("localRotation", forwardShip.GetRotation()) ).Play();
    }

    public virtual void SetCurShipPoint(int curIndex, int total)
    {
        string label = null;
        // One dot per suit, with the current dot wrapped in an NGUI colour tag. For example,
        // curIndex 1 of 3 gives ".[xxxxxx].[-]." where xxxxxx is the encoded colour. With total 0,
        // the label text becomes null.
        for (int i = 0; i < total; i++) {
            if(curIndex == i)
                label += string.Format(POINT_SELECT_FORMAT, NGUITools.EncodeColor(curShipSelectColor_));
            else
                label += ".";
        }
        curShipPointLabel_.text = label;
    }

    public virtual void PlayReplaceAction (TweenDelegate.TweenCallback disapearFun, TweenDelegate.TweenCallback completeFun)
    {
        StartCoroutine ( PlayReplaceActionImpl(disapearFun, completeFun) );
    }

    /// <summary>
    /// Shrinks the centre model to startScale_ of its rest scale and waits one phase. It then sets
    /// that scale directly and grows the model back with scaleEaseType_. disapearFun fires at the
    /// low point, completeFun at the end.
    /// </summary>
    IEnumerator PlayReplaceActionImpl(TweenDelegate.TweenCallback disapearFun, TweenDelegate.TweenCallback completeFun)
    {
        Vector3 startScaleVec = centerShip_.GetScale () * startScale_;
        HOTween.To (centerShip_.GetShipModel (), playScaleSpeed_, new TweenParms ().Prop ("localScale", startScaleVec).OnComplete (disapearFun)).Play();

        yield return new WaitForSeconds (playScaleSpeed_);
        centerShip_.GetShipModel ().localScale = startScaleVec;
        HOTween.To (centerShip_.GetShipModel (), playScaleSpeed_, new TweenParms ().Prop ("localScale", centerShip_.GetScale()).OnComplete(completeFun).Ease(scaleEaseType_)).Play();
    }

    void OnNullComplete()
    {

    }

    void OnComplete()
    {
        leftShip_.gameObject.SetActive (true);
        centerShip_.gameObject.SetActive (true);
        rightShip_.gameObject.SetActive (true);
        right2Ship_.gameObject.SetActive (false);
        left2Ship_.gameObject.SetActive (false);

        if(finishCallback_ != null)
            finishCallback_.Call(new object[0]);
    }

    public virtual UIShipContainer GetLeftShip()
    {
        return leftShip_;
    }

    public virtual UIShipContainer GetRightShip()
    {
        return rightShip_;
    }

    public virtual UIShipContainer GetCenterShip()
    {
        return centerShip_;
    }

    public virtual void SetCenterShip(ShipController centerShip)
    {
        centerShip_.SetShipController (centerShip);
    }

    public virtual void DestroyShips()
    {
        leftShip_.DestroyShip ();
        rightShip_.DestroyShip ();
        centerShip_.DestroyShip ();
    }

    /// <summary>
    /// Each SetShipController reparents its model and snaps it to that container's recorded pose.
    /// </summary>
    public virtual void SetShips(ShipController leftShip, ShipController centerShip, ShipController rightShip)
    {
        leftShip_.SetShipController (leftShip);
        rightShip_.SetShipController (rightShip);
        centerShip_.SetShipController (centerShip);
    }

    public virtual void SetShipLocks (bool leftShipLock, bool centerShipLock, bool rightShipLock)
    {
        leftShip_.ActiveLock (leftShipLock);
        centerShip_.ActiveLock (centerShipLock);
        rightShip_.ActiveLock (rightShipLock);
    }
}
