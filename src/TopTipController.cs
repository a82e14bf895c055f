/*
 * Shows a short text banner that slides to a target point, stays, slides back, then notifies its
 * caller and destroys itself. Create instantiates the prefab, and Init sets the text, stores the
 * callback and hides the banner. Start attaches it to the top UI layer and starts PlayAnimation.
 * When the tween sequence completes, FinalCallback runs the callback and then End; for
 * MessageManager tips, that callback starts the next tip.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using Holoville.HOTween;
using UnityEngine;

[System.Serializable]
public class TopTipController : UIComponent
{
    const string GUI_PATH = "GUI/Message/TopTipPanel";
    public Transform labelTrans;
    public Transform targetTrans;
    public Transform destPointTrans;
    Vector3 originPos_;
    
    Boo.Lang.ICallable callback_;
    Sequence action_;
    
    public static TopTipController Create(string content, Boo.Lang.ICallable callback)
    {
        GameObject go = (GameObject)GameObject.Instantiate(Resources.Load(GUI_PATH));
        TopTipController tip = (TopTipController)go.GetComponent(typeof(TopTipController));
        tip.Init(content, callback);
        
        return tip;
    }

    public virtual void Init(string content, Boo.Lang.ICallable callback)
    {
        NGUIUtility.SetLabelText(content, labelTrans);
        callback_ = callback;
        NGUITools.SetActive(targetTrans.gameObject, false);
    }

    public override void Start()
    {
        UIManager.GetInstance().CreateTopLayer(transform);
        StartCoroutine(PlayAnimation());
    }

    public virtual IEnumerator PlayAnimation()
    {
        // Yielding a plain number makes Unity resume on the next frame; it is not a delay in
        // seconds.
        yield return 2;
        NGUITools.SetActive(targetTrans.gameObject, true);
        // The start position is recorded after the banner is shown so it can slide back to it.
        originPos_ = targetTrans.position;
        Sequence hideSeq = new Sequence(new SequenceParms()
            .OnComplete(FinalCallback));

        // Timeline: 1 second out, 5 seconds held, 1 second back, so OnComplete fires 7 seconds
        // after Play.
        hideSeq.Append(HOTween.To(targetTrans, 1, new TweenParms()
            .Prop("position", destPointTrans.position)));
        hideSeq.AppendInterval(5);
        hideSeq.Append(HOTween.To(targetTrans, 1, new TweenParms()
            .Prop("position", originPos_)));
        hideSeq.Play();
        action_ = hideSeq;
        yield return 0;
    }
    
    public override void End()
    {
        transform.parent = null;
        GameObject.Destroy(gameObject);
        action_ = null;
    }
    
    public virtual void FinalCallback()
    {
        // The callback runs before End, so the next tip is created while this one is being
        // removed.
        if (!RuntimeServices.EqualityOperator(callback_, null))
            callback_.Call(new object[0]);
        End();
    }
        
    public virtual void OnDestroy()
    {
        // A sequence still running when the object is destroyed is killed so its tweens stop
        // moving the removed transform.
        if (!RuntimeServices.EqualityOperator(action_, null))
        {
            action_.Kill();
            action_ = null;
        }
    }

}
