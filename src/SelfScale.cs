/*
 * Scales an icon from a start size toward a target size with HOTween, going back and forth for a
 * set number of loops.
 */
using System;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

[Serializable]
public class SelfScale : MonoBehaviour {

	private Vector3 originScale;

	public Transform targetIcon;
	public float startScaleRate;
	public float scaleRate;
	public int loopTimes;
	public float duration;
	public Holoville.HOTween.EaseType easeType;

	public virtual void Start () {
		originScale = targetIcon.localScale;
		// startScaleRate 0.5 and scaleRate 1.2 grow the icon from half size to 1.2 times its
		// original size.
		targetIcon.localScale = originScale * startScaleRate;
		
		TweenParms parms = new TweenParms();
		parms.Prop("localScale", originScale * scaleRate);
		// Yoyo loops reverse each pass, so the icon swings between the two sizes.
		parms.Loops(loopTimes, LoopType.Yoyo);
		parms.Ease(easeType);

		parms.OnComplete(OnEffectFinish);
		HOTween.To(targetIcon, duration, parms).Play() ;
	}

	void OnEffectFinish() {
		
	}
}
