/*
 * Adds a pulsing icon to the inherited number animation: each Play restarts a yoyo scale tween on
 * targetIcon, and the end-of-play hook restores the icon's original scale.
 */
using UnityEngine;
using Holoville.HOTween;

public class CurrencyAnimEffect : NumberAnimEffect 
{
	public Transform targetIcon;
	public float startScaleRate;
	public float scaleRate;
	public int loopTimes;
	
	private Vector3 originScale;
	
	public virtual void Start()
	{
		// Captured once, so every play scales relative to the starting size.
		originScale = targetIcon.localScale;
	}
	
	public override void Play(int startNum, int add)
	{
		base.Play(startNum, add);
		HOTween.Kill(targetIcon);
		
		targetIcon.localScale = originScale*startScaleRate;
		TweenParms tp = new TweenParms();
		tp.Prop("localScale",originScale*scaleRate);
		tp.Loops(loopTimes*2,LoopType.Yoyo);
		tp.Ease(EaseType.EaseInQuad);
		// Each of the loopTimes*2 yoyo halves gets changeTime/loopTimes/2, so the pulses fill
		// changeTime; e.g. 1.2 with 3 loops gives six halves of 0.2 s. loopTimes must be nonzero.
		float time = changeTime/loopTimes/2;
		HOTween.To(targetIcon, time, tp).Play();
	}
	
	protected override void OnEndPlaying()
	{
		base.OnEndPlaying();
		
		HOTween.Kill(targetIcon);
		
		targetIcon.localScale = originScale;
	}
}
