/*
 * Shows a short floating notice when a knapsack item is gained or spent. Create loads the panel
 * prefab, and Init fills it in, choosing one of three layouts by item type and setting the label
 * colour and text. Start then runs PlayAnimation, which after one frame fades the widgets in,
 * starts a timed callback and raises the panel. A separate coroutine fades the widgets out so that
 * the fade ends when the rise does. When the rise sequence completes, End destroys the panel, and
 * OnDestroy kills the sequence if the object goes away first.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using Holoville.HOTween;
using Holoville.HOTween.Core;


[Serializable]
public class KnapsackTipController : UIComponent
{
    [NonSerialized]
    private const string     GUI_PATH           = "GUI/Global/KnapsackTipPanel";
    [NonSerialized]
    private const string     ADD_VALUE_FORMAT   = "{0} +{1}";
    [NonSerialized]
    private const string     DEC_VALUE_FORMAT   = "{0} -{1}";
    [NonSerialized]
    protected const int      BG_SIZE_MINI_REWARD = 54;
    [NonSerialized]
    protected const int      BG_SIZE_REWARD = 90;

    public Transform         labelTrans;
    public Transform         itemTrans;
    public Transform         miniItemTrans;
    public GameObject        sailorTokenObj;
    public Transform         sailorTokenIconTrans;
    public UIWidget[]        fadeWidgets;
    public Transform         backgroundTrans;

    public Color             addColor;
    public Color             decColor;
    public float             raiseUpTime = 1.0f;
    public float             fadeTime    = 0.3f;
    /// <summary>
    /// Seconds after the fade-in starts before the callback fires; with the defaults the next
    /// queued tip starts while this one is still rising, so tips overlap.
    /// </summary>
    public float             callbackTime = 0.2f;

    /// <summary>
    /// Invoked with no arguments by RunCallback; may be null, in which case nothing is called.
    /// </summary>
    private ICallable        callback_;
    private Sequence         action_;
    /// <summary>
    /// Set by Init from the item type and read by HandleLayout to pick the background height.
    /// </summary>
    protected bool           isLarge_;

    public static KnapsackTipController Create(WeakTip weakTip, ICallable callback)
    {
        GameObject obj = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(GUI_PATH));
        KnapsackTipController controller = (KnapsackTipController)obj.GetComponent(typeof(KnapsackTipController));
        controller.Init(weakTip, callback);
        return controller;
    }

    public virtual void Init(WeakTip weakTip, ICallable callback)
    {
        callback_ = callback;
        // Only AddKnapsackItem counts as an add; every other tip type, including DecKnapsackItem,
        // gets the dec colour and the consume or minus wording.
        bool isAdd = false;

        if(weakTip.GetWeakType() == WeakTip.WeakType.AddKnapsackItem)
        {
            NGUIUtility.SetLabelColor(addColor, labelTrans);
            isAdd = true;
        }
        else
        {
            NGUIUtility.SetLabelColor(decColor, labelTrans);
        }

        // All three visuals are hidden first so that exactly one is enabled by the switch below.
        NGUITools.SetActive(itemTrans.gameObject, false);
        NGUITools.SetActive(sailorTokenObj, false);
        NGUITools.SetActive(miniItemTrans.gameObject, false);

        KnapsackItem ki = weakTip.GetKnapsackItem();
        KnapsackType kt = ki.GetItemType();
        switch(kt)
        {
            // The three sailor-token kinds share the large token layout; the add and consume texts
            // pass the sailor name and count to their formats in opposite order.
            case KnapsackType.SailorToken:
            case KnapsackType.Sailor4Token:
            case KnapsackType.Sailor5Token:
                NGUITools.SetActive(sailorTokenObj, true); 
                isLarge_ = true;

                if(isAdd)
                    NGUIUtility.SetLabelText(string.Format(LanguageManager.GetInstance().GetText("dialog_vip_get_item_sailor_token_notify"), ki.GetSailor().GetLocalName(), ki.GetNum()), labelTrans);
                else
                    NGUIUtility.SetLabelText(string.Format(LanguageManager.GetInstance().GetText("dialog_weaktip_consume_sailor_token_notify"), ki.GetNum(), ki.GetSailor().GetLocalName()), labelTrans);

                NGUIUtility.SetSprite(ki.GetRewardIcon(), sailorTokenIconTrans);

                break;
            case KnapsackType.SuperSailor:
                NGUITools.SetActive(itemTrans.gameObject, true); 
                isLarge_ = true;

                // A super sailor also queues a separate text tip through the manager; a null
                // sailor just skips that message.
                SailorInfo si = ki.GetSailor();
                if (si != null)
                    WeakTipManager.GetInstance().AddTipMessage(string.Format(LanguageManager.GetInstance().GetText("dialog_get_advanced_sailor_notify"), si.GetStar(), si.GetLocalName()));

                NGUIUtility.SetSprite(ki.GetRewardIcon(), itemTrans);
                break;
            default:
                // Any other item type uses the mini icon with a plain name-and-count line, e.g. an
                // item named Rope with count 3 added reads "Rope +3" and consumed reads "Rope -3".
                NGUITools.SetActive(miniItemTrans.gameObject, true);
                isLarge_ = false;

                NGUIUtility.SetSprite(ki.GetIcon(), miniItemTrans, true);
                if(isAdd)
                    NGUIUtility.SetLabelText(string.Format(ADD_VALUE_FORMAT, ki.GetName(), ki.GetNum()), labelTrans);
                else
                    NGUIUtility.SetLabelText(string.Format(DEC_VALUE_FORMAT, ki.GetName(), ki.GetNum()), labelTrans);
                break;
        }

        // Must come after the switch, since HandleLayout reads isLarge_.
        HandleLayout();

        // Widgets start fully transparent so PlayAnimation can fade them in from zero.
        for(int i = 0; i < fadeWidgets.Length; ++i)
        {
            Color color = fadeWidgets[i].color;
            color.a = 0;
            fadeWidgets[i].color = color;
        }
    }

    /// <summary>
    /// Clears the x rotation, lifts the panel to the top UI layer and starts the animation
    /// coroutine.
    /// </summary>
    public override void Start() 
    {
        ((Component)this).transform.localEulerAngles = new Vector3(0, ((Component)this).transform.localEulerAngles.y, ((Component)this).transform.localEulerAngles.z);
        UIManager.GetInstance().CreateTopLayer(((Component)this).transform);
        StartCoroutine(PlayAnimation());
    }

    public virtual IEnumerator PlayAnimation()
    {
        // Yielding a plain value waits one frame before animating; the x rotation is then cleared
        // again.
        yield return 2;
        ((Component)this).transform.localEulerAngles = new Vector3(0, ((Component)this).transform.localEulerAngles.y, ((Component)this).transform.localEulerAngles.z);

        StartCoroutine(RunCallback());
        // Callback, fade-in and delayed fade-out all start here, so their timings count from this
        // point.
        FadeAllWidgets(1);
        StartCoroutine(FadeOutCallback());

        Vector3 orgPos = ((Component)this).transform.localPosition;

        // Rises by BG_SIZE_REWARD over raiseUpTime, 90 units in 1 second with the defaults;
        // completion calls End, which destroys the panel.
        Sequence seq = new Sequence(new SequenceParms().OnComplete(new TweenDelegate.TweenCallback(End)));
        seq.Append(HOTween.To(((Component)this).transform, raiseUpTime, 
                    new TweenParms().Prop("localPosition", new Vector3(orgPos.x, orgPos.y + BG_SIZE_REWARD, orgPos.z))));
        seq.Play();
        action_ = seq;
    }

    public virtual IEnumerator FadeOutCallback()
    {
        // Waits so the fade-out ends with the rise: with the defaults it starts at 0.7 s, and the
        // 0.3 s fade finishes at 1.0 s.
        yield return new WaitForSeconds(raiseUpTime - fadeTime);
        FadeAllWidgets(0);
    }

    /// <summary>
    /// Only the background's y scale changes; x and z keep their prefab values.
    /// </summary>
    protected virtual void HandleLayout()
    {
        if(!isLarge_)
        {
            int backgroundSize = BG_SIZE_MINI_REWARD;
            backgroundTrans.transform.localScale =  
                new Vector3(backgroundTrans.transform.localScale.x, backgroundSize, backgroundTrans.transform.localScale.z);
        }
        else
        {
            int backgroundSize = BG_SIZE_REWARD;
            backgroundTrans.transform.localScale =  
                new Vector3(backgroundTrans.transform.localScale.x, backgroundSize, backgroundTrans.transform.localScale.z);
            
        }
    }

    /// <summary>
    /// Tweens each widget's alpha to val over fadeTime and keeps its RGB; 1 fades in and 0 fades
    /// out.
    /// </summary>
    private void FadeAllWidgets(int val)
    {
        for(int i = 0; i < fadeWidgets.Length; ++i)
        {
            Color color = fadeWidgets[i].color;
            color.a = val;
            HOTween.To(fadeWidgets[i], fadeTime, new TweenParms().Prop("color", color).Ease(EaseType.Linear)).Play();
        }
    }

    public virtual IEnumerator RunCallback()
    {
        yield return new WaitForSeconds(callbackTime);

        if(callback_ != null)
            callback_.Call(new object[0]);
    }

    /// <summary>
    /// Detaching takes the panel out of its parent at once, since Destroy only takes effect at the
    /// end of the frame; clearing action_ keeps OnDestroy from killing the sequence that just
    /// completed.
    /// </summary>
    public override void End()
    {
        ((Component)this).transform.parent = null;
        UnityEngine.Object.Destroy(((Component)this).gameObject);
        action_ = null;
    }

    /// <summary>
    /// Stops the rise sequence if the panel is destroyed before it completes, so its completion
    /// never calls End on a destroyed object.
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
