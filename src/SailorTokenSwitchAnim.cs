/*
 * Plays a two-stage light effect: DoAnim starts the tokenLeftLight_ path animation, and Update
 * waits for it to end before starting maskMoveAnim_ and fading the path's cutoff widget out over
 * delayLightTime_. Once the mask animation finishes, DelayLightClose flashes lightWidget_ from
 * clear white to opaque and back, then after delayLightTime_ clears isStartAnim_ so IsFinish
 * reports true.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

[System.Serializable]
public class SailorTokenSwitchAnim : MonoBehaviour
{
	public UIWidget lightWidget_;
	public float delayLightTime_ = 0.1f;
	public MapPathController tokenLeftLight_;
	public MaskMoveAnim maskMoveAnim_;

	private bool isStartAnim_;
	private bool isWaitTokenLeftLight_;

	public virtual void Start()
	{
		// Both parts start stopped so nothing shows until DoAnim is called.
		maskMoveAnim_.StopAnim();
		tokenLeftLight_.Unactive();
	}

	public virtual void DoAnim()
	{
		isStartAnim_= true;
		isWaitTokenLeftLight_= true;

		tokenLeftLight_.DoAnim();
		tokenLeftLight_.cutoffWidget_.alpha= 1;
	}

	public virtual void Update()
	{
		if(!isStartAnim_)return;

		// Until the path animation ends, Update returns early and the mask check below is skipped.
		if(isWaitTokenLeftLight_){
			if(!tokenLeftLight_.IsAnim()){
				maskMoveAnim_.PlayAnimation();
				isWaitTokenLeftLight_= false;
				tokenLeftLight_.cutoffWidget_.alpha= 1;
				HOTween.To(tokenLeftLight_.cutoffWidget_, delayLightTime_, new TweenParms()
				                 .Prop("alpha", 0)
				                 .Ease(EaseType.Linear)).Play();
			}else return;
		}
		
		if(maskMoveAnim_.IsFinish()){
			StartCoroutine(DelayLightClose());
		}
	}

	public virtual IEnumerator DelayLightClose()
	{
		Color color= Color.white;
		color.a= 0;
		lightWidget_.color = color;
		Color lightColor= color;
		lightColor.a= 1;	
		Sequence playAction = new Sequence();
		// Each half of the flash takes delayLightTime_/2, so with 0.1 it is 0.05 seconds up and
		// 0.05 down, matching the wait of the whole delayLightTime_ below.
		playAction.Append(HOTween.To(lightWidget_, delayLightTime_/2, new TweenParms()
		                             .Prop("color", lightColor)));
		playAction.Append(HOTween.To(lightWidget_, delayLightTime_/2, new TweenParms()
				                     .Prop("color", color)));		
		playAction.Play();
		yield return new WaitForSeconds(delayLightTime_);
		
		isStartAnim_= false;
	}

	public virtual bool IsFinish()
	{
		return !isStartAnim_;
	}
}
