/*
 * Speeds up or slows down the shot's animation by setting every animation state on animObj, or on
 * this object when animObj is unset, to speedRate.
 */
using UnityEngine;

public class AnimShotAction : ShotAction
{
	public GameObject animObj;
	public float speedRate = 1;
	
	protected override void Play()
	{
		base.Play();
		if (animObj == null)
		{
			animObj = gameObject;
		}
		Animation anim = animObj.animation;
		if (anim != null)
		{
			foreach (AnimationState anim_state in anim)
			{
				anim_state.speed = speedRate;
			}
		}
	}
}
