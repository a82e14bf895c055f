/*
 * Shows a floating text notice that fades in, rises and fades out, and can call back partway
 * through so that a queue can start the next tip. Create loads the prefab, and Init sets the text
 * with both widgets transparent. After Start lifts the panel to the top layer, NextFrame fits the
 * background height to the text and starts PlayAnimation. The rise-and-fade sequence ends in End,
 * which destroys the panel, and OnDestroy kills the sequence if the panel is destroyed early.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using Holoville.HOTween;
using Holoville.HOTween.Core;


[Serializable]
public class WeakTipController : UIComponent
{
    [NonSerialized]
    private const string     GUI_PATH        = "GUI/Global/WeakTipPanel";
    [NonSerialized]
    private const int        BACKGROUND_GAP  = 20;
    [NonSerialized]
    private const int        BACKGROUND_MIN_HEIGHT = 54;

    public UILabel           labelSprite;
    public UISprite          backgroundSprite;

    private ICallable        callback_;
    private Sequence         action_;

    /// <summary>
    /// Creates a tip with no callback.
    /// </summary>
    public static WeakTipController Create(string content)
    {
        return Create(content, null);
    }

    public static WeakTipController Create(string content, ICallable callback)
    {
        GameObject obj = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(GUI_PATH));
        WeakTipController controller = (WeakTipController)obj.GetComponent(typeof(WeakTipController));
        controller.Init(content, callback);
        return controller;
    }

    public virtual void Init(string content, ICallable callback)
    {
        callback_ = callback;
        NGUIUtility.SetLabelText(content, labelSprite.transform);

        {
            int var = 0;
            Color color = labelSprite.color;
            color.a = var;
            labelSprite.color = color;
        }

        {
            int var = 0;
            Color color = backgroundSprite.color;
            color.a = var;
            backgroundSprite.color = color;
        }
    }

    public override void Start() 
    {
        ((Component)this).transform.localEulerAngles = new Vector3(0, ((Component)this).transform.localEulerAngles.y, ((Component)this).transform.localEulerAngles.z);
        UIManager.GetInstance().CreateTopLayer(((Component)this).transform);
        NextFrameCoroutine();
    }

    public override void NextFrame()
    {
        // Height is the scaled text height plus BACKGROUND_GAP, at least 54: text 24 high gives
        // 44, which is raised to 54, and text 48 high gives 68.
        float labelHeight = Mathf.Max(labelSprite.relativeSize.y * labelSprite.cachedTransform.localScale.y + BACKGROUND_GAP,   
                BACKGROUND_MIN_HEIGHT);

        backgroundSprite.transform.localScale = 
            new Vector3(backgroundSprite.transform.localScale.x, labelHeight, backgroundSprite.transform.localScale.z);
        
        StartCoroutine(PlayAnimation());
    }

    public virtual IEnumerator PlayAnimation()
    {
        // Waits one frame before animating.
        yield return 2;
        ((Component)this).transform.localEulerAngles = new Vector3(0, ((Component)this).transform.localEulerAngles.y, ((Component)this).transform.localEulerAngles.z);

        // The callback fires 0.5 s after this point, long before the tip finishes, so the
        // manager's next tip overlaps this one.
        if(callback_ != null)
            StartCoroutine(RunCallback());


        Vector3 orgPos = ((Component)this).transform.localPosition;

        // The 0.3 s fade-in to full alpha runs alongside the rise.
        Color labelSpriteColor = labelSprite.color;
        labelSpriteColor.a = 1;
        HOTween.To(labelSprite, 0.3F, new TweenParms().Prop("color", labelSpriteColor)).Play();
        HOTween.To(backgroundSprite, 0.3F, new TweenParms().Prop("color", Color.white)).Play();

        labelSpriteColor.a = 0;

        // Appended tweens run one after another: the label fades out first, then the background.
        Sequence seq0 = new Sequence();
        seq0.Append(HOTween.To(labelSprite, 0.3F, new TweenParms().Prop("color", labelSpriteColor)));
        seq0.Append(HOTween.To(backgroundSprite, 0.3F, new TweenParms().Prop("color", new Color(1, 1, 1, 0))));

        // The full run takes 2.6 s: a 2 s rise of 90 units, then the two 0.3 s fades, then End.
        Sequence seq = new Sequence(new SequenceParms().OnComplete(new TweenDelegate.TweenCallback(End)));
        seq.Append(HOTween.To(((Component)this).transform, 2.0F, 
                    new TweenParms().Prop("localPosition", new Vector3(orgPos.x, orgPos.y + 90, orgPos.z))));
        seq.Append(seq0);
        seq.Play();
        action_ = seq;
    }

    public virtual IEnumerator RunCallback()
    {
        yield return new WaitForSeconds(0.5F);

        if(callback_ != null)
            callback_.Call(new object[0]);
    }

    /// <summary>
    /// Detaches the panel and destroys it; clearing action_ keeps OnDestroy from killing the
    /// sequence that just completed.
    /// </summary>
    public override void End()
    {
        ((Component)this).transform.parent = null;
        UnityEngine.Object.Destroy(((Component)this).gameObject);
        action_ = null;
    }

    /// <summary>
    /// Kills the sequence if the panel is destroyed partway through.
    /// </summary>
    public virtual void OnDestroy()
    {
        if(action_ != null)
        {

            action_.Kill();
            action_ = null;
        }
    }
}
