/*
 * Drops a box from dropHeight above its resting local position back to that position after a
 * delay. Then it plays the box's Animation component, waits rewardShowTime and queues the item
 * with WeakTipManager. WarTreasureBoxPanel starts it with a delay that grows per box, which
 * staggers the drops.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;
using Holoville.HOTween;

[Serializable]
public class TreasureDropBoxAnim : MonoBehaviour  {
    public float dropHeight;
    public float dropTime;
    public EaseType dropEaseType;
    public float rewardShowTime;

    public virtual void PlayAnimation( float delayTime, KnapsackItem item ) {
        StartCoroutine( PlayAnimationImpl(delayTime, item) );
    }

    System.Collections.IEnumerator PlayAnimationImpl(float delayTime, KnapsackItem item) {
        /* drop anim */
        Vector3 targetPos = transform.localPosition;
        // The resting position is saved first, so the tween can return to it.
        transform.localPosition = new Vector3( transform.localPosition.x,
                                               transform.localPosition.y + dropHeight,
                                               transform.localPosition.z );
        HOTween.To(transform, dropTime, 
                   new TweenParms()
                   .Prop("localPosition", targetPos)
                   .Delay(delayTime)
                   .Ease(dropEaseType) )
               .Play();
        // The tween's own Delay postpones the motion, so the wait covers delayTime as well as
        // dropTime.
        yield return new WaitForSeconds( delayTime+dropTime );



        /* show reward anim */
        animation.Play();
        yield return new WaitForSeconds( rewardShowTime );

        WeakTipManager.GetInstance().AddKnapsackItem( item );

    }



}
