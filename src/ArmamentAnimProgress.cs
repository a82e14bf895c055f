/*
 * Animates one progress bar that keeps shaking around a standard value. Each tween aims at the
 * standard value times a random factor from shakeRange, and its OnComplete starts the next one,
 * forming an endless chain that only a Kill stops. SetStardardValue restarts the chain, and
 * NoProgress replaces it with a single tween to zero.
 */
using System;
using UnityEngine;
using Holoville.HOTween;

[Serializable]
public class ArmamentAnimProgress : MonoBehaviour {
    public Vector2 shakeRange;
    public float shakeTime;
    public float upperTime;
    public UISlider progress;
    public GameObject fireBg;
    private float standardValue_;
    private Tweener curTweener_;
    public virtual void SetStardardValue ( float standardValue  )
    {
        // Kills the running link first so that two chains never run at once.
        if (curTweener_ != null)
        {
            curTweener_.Kill();
        }
        fireBg.SetActive(true);
        standardValue_ = standardValue;
        LauchNewShake(upperTime);
    }

    public virtual void NoProgress ()
    {
        if (curTweener_ != null)
        {
            curTweener_.Kill();
        }
        curTweener_ = HOTween.To(progress, upperTime, new TweenParms().Prop("sliderValue", 0));
        curTweener_.Play();
        UISprite foreBg = progress.foreground.GetComponent<UISprite>();
        HOTween.To(foreBg, upperTime, new TweenParms().Prop("alpha", 0)).Play();
        standardValue_ = 0;
        fireBg.SetActive(false);
    }

    private void LanchNormalShake ()
    {
        LauchNewShake(shakeTime);
    }

    private void LauchNewShake ( float curShakeTime  )
    {
        UISprite foreBg = progress.foreground.GetComponent<UISprite>();
        foreBg.alpha = 1;
        // E.g. a standard value of 0.6 with shakeRange (0.9, 1.1) gives a target between 0.54 and
        // 0.66.
        float progressValue = standardValue_ * UnityEngine.Random.Range(shakeRange.x, shakeRange.y);
        curTweener_ = HOTween.To(progress, curShakeTime, new TweenParms().Prop("sliderValue", progressValue).OnComplete(LanchNormalShake));
        curTweener_.Play();
    }
}
