/*
 * Plays a one-shot treasure reveal as a coroutine. It hides the story path, the button and the
 * knife, then builds a random path from paths. A flash light shrinks at the path start, follows
 * the path, snaps onto the target at the path end, rises by an offset while the knife animation
 * starts, and then returns to the target. isAnim is true for the whole sequence, so callers poll
 * IsFinish to learn when it is over. All timing comes from the inspector fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;
using Holoville.HOTween;

[Serializable]
public class TreasureAnim : MonoBehaviour {

    public GameObject storyPathObj;
    public GameObject btnObj;
    public Transform targetTrans;

    public Animation knifeMover;

    public Vector3 flashLightMaxSize;
    public float flashShrinkTime;
    public Transform flashLightTrans;
    public Vector3 flashLightUpOffset;
    public float flashLightUpTime;
    public float flashLightWaitTime;
    public float flashLightFocusTime;
    
    public UIPathParam[] paths;
    
    public float timePerNode;

    private Vector3 maskOriginScale;

    bool isAnim;

    /* public methods */		
    public virtual void DoAnim() {
        StartCoroutine( DoAnimImpl() );
    }

    System.Collections.IEnumerator DoAnimImpl() {
        isAnim = true;
        
        storyPathObj.SetActive( false );
        btnObj.SetActive( false );
        knifeMover.gameObject.SetActive( false );

        // Random.Range with int arguments excludes the maximum, so the index stays within paths,
        // which must not be empty. The created path object is hidden once its points are read.
        UIPathParam param = UIPathParam.Create( paths[UnityEngine.Random.Range(0,paths.Length)], transform );
        Vector3[] posArray = param.GetPath( transform.position.z );
        param.gameObject.SetActive( false );


        // The target waits, hidden, at the last path point until the flash has shrunk.
        targetTrans.position = posArray[posArray.Length-1];
        targetTrans.gameObject.SetActive( false );

        flashLightTrans.position = posArray[0];
        // The current scale is kept as the end scale, and the flash starts at flashLightMaxSize
        // and shrinks to it.
        Vector3 targetScale = flashLightTrans.localScale;
        flashLightTrans.localScale = flashLightMaxSize;
        HOTween.To( flashLightTrans, flashShrinkTime, new TweenParms().Prop("localScale",targetScale) ).Play();

        yield return new WaitForSeconds(flashShrinkTime);
        targetTrans.gameObject.SetActive( true );

        // The travel time grows with the point count: 8 points at a timePerNode of 0.2 take 1.6
        // seconds.
        System.Collections.Hashtable args = iTween.Hash("path", posArray, 
                                     "time", timePerNode*posArray.Length,
                                     "easetype", "linear");
        iTween.MoveTo(flashLightTrans.gameObject, args);

        yield return new WaitForSeconds(timePerNode*posArray.Length);        
        
        HOTween.To( flashLightTrans, 0.1f, 
                    new TweenParms().Prop("localPosition", targetTrans.localPosition) ).Play();

        yield return new WaitForSeconds(0.1f);
        
        //for debug
        Vector3 posDebug = flashLightTrans.localPosition;
        Debug.Log("pos is "+posDebug); 

        // The third Prop argument makes this tween relative, so the flash rises by
        // flashLightUpOffset from its current spot.
        HOTween.To( flashLightTrans, flashLightUpTime, 
                    new TweenParms().Prop("localPosition", flashLightUpOffset, true) ).Play();
        knifeMover.gameObject.SetActive( true );

        // The knife starts flashLightWaitTime into the rise, and the next wait covers the rest of
        // flashLightUpTime.
        yield return new WaitForSeconds(flashLightWaitTime);
        knifeMover.Play();

        yield return new WaitForSeconds(flashLightUpTime-flashLightWaitTime);

        // posDebug holds the position snapped onto the target, so the flash returns there.
        HOTween.To( flashLightTrans, flashLightFocusTime, new TweenParms().Prop("localPosition", posDebug) ).Play();

        // The extra flashLightWaitTime holds the final pose before IsFinish turns true.
        yield return new WaitForSeconds(flashLightFocusTime+flashLightWaitTime);

        isAnim = false;
    }

    public virtual bool	IsFinish() {
        return !isAnim;
    }

    public virtual void Main() {

    }
}
