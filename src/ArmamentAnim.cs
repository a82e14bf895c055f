/*
 * Drives an upgrade animation built from spawned progress bars, particle systems, a rotating
 * circle frame and a flashing spark sprite. Start spawns the bars and records the resting particle
 * rate and circle scale. PlayAnimation and PlayFailAnimation are coroutines that push these into a
 * high state and back, and callers poll IsFinishAnim to learn when they end. StopAnim snaps
 * everything back to rest at once.
 */
using System;
using UnityEngine;
using Holoville.HOTween;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class ArmamentAnim : MonoBehaviour {
    public GameObject preProgressObj;
    public UIGrid uiGrid;
    public int progressCount;
    public Vector2 lowProgress;
    public Vector2 highProgress;
    public ParticleSystem[] particles;
    public float highEmissionRate;
    public Transform circleFrame;
    public float circleShrinkRate = 0.35f;
    public AnimationCurve rotateCurve;
    public AnimationCurve failCurve;
    public float speedUpTime;
    public float circleDisappearTime;
    public float delayDisappear;
    public UISprite sparkFireSprite;
    public LoopType sparkFireLoopType;
    public float sparkTime;
    public float sparkAlpha;
    private bool isAnim_;
    private float lowEmissionRate_;
    private bool isStart_;
    private Vector3 circleScale_;
    private Tweener sparkFireTween_;
    private List<ArmamentAnimProgress> progresses_ = new List<ArmamentAnimProgress>();
    public virtual void Start ()
    {
        int i;
        for (i = 0; i < progressCount; i += 1)
        {
            // Each bar starts shaking around a random value drawn from lowProgress, with x as the
            // minimum and y as the maximum.
            GameObject obj = HTUtility.BuildPrefab(preProgressObj, uiGrid.transform);
            ArmamentAnimProgress progress = obj.GetComponent<ArmamentAnimProgress>();
            progress.SetStardardValue(UnityEngine.Random.Range(lowProgress.x, lowProgress.y));
            progresses_.Add(progress);
        }
        uiGrid.Reposition();
        // The first particle system's rate at Start becomes the resting rate for every system, so
        // particles needs at least one element.
        lowEmissionRate_ = particles[0].emissionRate;
        circleScale_ = circleFrame.localScale;
        isAnim_ = false;
        // Tells StopAnim that circleScale_ holds a captured scale. Before Start it is the zero
        // vector, and restoring it would collapse the frame.
        isStart_ = true;
    }

    public virtual IEnumerator PlayAnimation ()
    {
        isAnim_ = true;
        yield return StartCoroutine_Auto(SpeedupRotate());
        // Shrinks the frame to circleShrinkRate of its resting scale over circleDisappearTime,
        // e.g. 0.35 × (1,1,1) = (0.35,0.35,0.35).
        HOTween.To(circleFrame, circleDisappearTime, new TweenParms().Prop("localScale", circleShrinkRate * circleScale_)).Play();
        SetProgressesRate(highProgress);
        SetParticeRate(highEmissionRate);
        // Loops(-1) repeats the fade forever, so the tween is kept in a field to be killed later.
        sparkFireTween_ = HOTween.To(sparkFireSprite, sparkTime, new TweenParms().Prop("color", new Color(1, 1, 1, sparkAlpha)).Loops(-1, sparkFireLoopType));
        sparkFireTween_.Play();
        // Holds the high state for the shrink time plus delayDisappear, then grows the frame back
        // and waits for that tween to finish.
        yield return new WaitForSeconds(circleDisappearTime + delayDisappear);
        HOTween.To(circleFrame, circleDisappearTime, new TweenParms().Prop("localScale", circleScale_)).Play();
        yield return new WaitForSeconds(circleDisappearTime);
        SetParticeRate(lowEmissionRate_);
        SetProgressesRate(lowProgress);
        sparkFireTween_.Kill();
        sparkFireTween_ = null;
        // Killing the loop leaves the sprite at whatever alpha it had reached, so it is faded to 0
        // separately.
        HOTween.To(sparkFireSprite, sparkTime, new TweenParms().Prop("color", new Color(1, 1, 1, 0))).Play();
        yield return StartCoroutine_Auto(SpeedUpRevert(rotateCurve));
        isAnim_ = false;
    }

    public virtual IEnumerator PlayFailAnimation ()
    {
        isAnim_ = true;
        yield return StartCoroutine_Auto(SpeedupRotate());
        // Bars drop to zero and particles stop while the frame slows along failCurve. Only after
        // that are bars and particles restored.
        SetNoProgress();
        SetParticeRate(0);
        yield return StartCoroutine_Auto(SpeedUpRevert(failCurve));
        SetProgressesRate(lowProgress);
        SetParticeRate(lowEmissionRate_);
        isAnim_ = false;
    }

    public virtual bool IsFinishAnim ()
    {
        return !isAnim_;
    }

    public virtual void StopAnim ()
    {
        SetProgressesRate(lowProgress);
        SetParticeRate(lowEmissionRate_);
        sparkFireSprite.alpha = 0;
        if (isStart_)
        {
            circleFrame.localScale = circleScale_;
        }
        if (sparkFireTween_ != null)
        {
            sparkFireTween_.Kill();
            sparkFireTween_ = null;
        }
        isAnim_ = false;
    }

    /// <summary>
    /// Each frame, sets the frame's z angle to twice rotateCurve at the elapsed time, from 0 up to
    /// speedUpTime; a curve value of 90 at 0.5 s gives 180 degrees. The last sample falls at or
    /// just past speedUpTime.
    /// </summary>
    private IEnumerator SpeedupRotate ()
    {
        float currentTime = 0;
        float startTime = Time.time;
        yield return 1;
        while (currentTime < speedUpTime)
        {
            currentTime = Time.time - startTime;
            Vector3 angle = circleFrame.localEulerAngles;
            angle.z = rotateCurve.Evaluate(currentTime) * 2;
            circleFrame.localEulerAngles = angle;
            yield return 1;
        }
    }

    /// <summary>
    /// Reads the curve backwards from speedUpTime down to 0, so the angle retraces the curve to its
    /// start. The last sample can fall just below 0.
    /// </summary>
    private IEnumerator SpeedUpRevert ( AnimationCurve revertCurve  )
    {
        float currentTime = speedUpTime;
        float startTime = Time.time;
        yield return 1;
        while (currentTime > 0)
        {
            currentTime = speedUpTime - (Time.time - startTime);
            Vector3 angle = circleFrame.localEulerAngles;
            angle.z = revertCurve.Evaluate(currentTime) * 2;
            circleFrame.localEulerAngles = angle;
            yield return 1;
        }
    }

    private void SetNoProgress ()
    {
        foreach (ArmamentAnimProgress item in progresses_)
        {
            item.NoProgress();
        }
    }

    private void SetProgressesRate ( Vector2 range  )
    {
        foreach (ArmamentAnimProgress item in progresses_)
        {
            item.SetStardardValue(UnityEngine.Random.Range(range.x, range.y));
        }
    }

    private void SetParticeRate ( float rate  )
    {
        foreach (ParticleSystem item in particles)
        {
            item.emissionRate = rate;
        }
    }
}
