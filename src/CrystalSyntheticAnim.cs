/*
 * Plays the synthesis effect as a chain of states. The left ring spins up, then the left light
 * fades in. The mask moves while the right ring spins up, then the right light fades in. Finally
 * both lights fade out and both rings spin down. Coroutines, HOTween completion callbacks and
 * polling in Update each call SetState to move to the next step. Every running step checks IsAnim,
 * so ResetAnim (which sets finish) stops the pending steps from going on.
 */
using System;
using System.Collections;

using UnityEngine;

using Boo.Lang.Runtime;

using Holoville.HOTween;

[Serializable]
public class CrystalSyntheticAnim : MonoBehaviour
{
	[Serializable]
	public enum AnimState
	{
		leftBack,
		leftLight,
		maskMove,
		rightLight,
		disappear,
		finish,
		
		nullState
	};
	
	[NonSerialized]
	const int LEFT_INDEX = 0;
	
	[NonSerialized]
	const int RIGHT_INDEX = 1;
	
	public AnimationCurve curve;
	public Transform leftInnerTrans;
	public Transform rightInnerTrans;
	public float speedUpTime;
	public float lightingTime;
	public UIPanel leftLight;
	public UIPanel rightLight;
	public MaskMoveAnim maskMoveAnim;
	public BJPrefabGenerator leftHoloGenerator;
	public BJPrefabGenerator rightHoloGenerator;
	/// <summary>
	/// Rotation in degrees subtracted from each ring's z angle on every frame, indexed by
	/// LEFT_INDEX and RIGHT_INDEX.
	/// </summary>
	private float[] rotateSpeed_;
	
	public AnimState animState_;
	
	public CrystalSyntheticAnim ()
	{
		rotateSpeed_ = new float[2];
	}

	public virtual void Start ()
	{
		animState_ = AnimState.finish;
	}

	public virtual void ResetAnim ()
	{
		rotateSpeed_[0] = 0;
		rotateSpeed_[1] = 0;
		HOTween.Kill(leftLight);
		HOTween.Kill(rightLight);
		leftLight.alpha = 0;
		rightLight.alpha = 0;
		animState_ = AnimState.finish;
		maskMoveAnim.StopAnim();
		leftHoloGenerator.isTriggle_ = false;
		leftHoloGenerator.Reset();
		rightHoloGenerator.isTriggle_ = false;
		rightHoloGenerator.Reset();
	}

	public virtual void PlayAnimation ()
	{
		ResetAnim();
		SetState(AnimState.leftBack);
	}

	public virtual bool IsAnim ()
	{
		return animState_ != AnimState.finish;
	}

	public virtual void Update ()
	{
		if (IsAnim())
		{
			RotateSpeed();
		}
			
		// The mask animation has no completion callback here, so its end is polled on every frame
		// to move to rightLight.
		if (AnimState.maskMove == animState_)
		{
			if (maskMoveAnim.IsFinish())
			{
				SetState(AnimState.rightLight);
			}
		}
	}

	private IEnumerator SpeedUp (int speedIndex, AnimState finishState)
	{
		float currentTime = 0;
		float startTime = Time.time;
		// The first yield skips a frame before sampling. Speed is then curve(elapsed) until
		// speedUpTime passes. For example, with speedUpTime 2, a frame at 0.5 s uses curve(0.5).
		yield return 1;
		
		while ((currentTime < speedUpTime) && IsAnim())
		{
			currentTime = Time.time - startTime;
			rotateSpeed_[speedIndex] = curve.Evaluate(currentTime);
			yield return 1;
		}
		
		// nullState means spin up without moving on; maskMove uses this because its exit comes
		// from Update.
		if (IsAnim() && finishState != AnimState.nullState)
		{
			SetState(finishState);
		}
	}

	private IEnumerator SpeedUpRevert (int speedIndex, AnimState finishState)
	{
		float currentTime = speedUpTime;
		float startTime = Time.time;
		yield return 1;
		
		while ((currentTime > 0) && IsAnim())
		{
			// Samples the curve backwards from speedUpTime toward 0. With speedUpTime 2, a frame
			// 0.5 s in uses curve(1.5). Afterwards the speed is forced to exactly 0.
			currentTime = speedUpTime - (Time.time - startTime);
			rotateSpeed_[speedIndex] = curve.Evaluate(currentTime);
			yield return 1;
		}
		
		rotateSpeed_[speedIndex] = 0;
		if (IsAnim() && finishState != AnimState.nullState)
		{
			SetState(finishState);
		}
	}

	private void RotateSpeed ()
	{
		Vector3 r = leftInnerTrans.localEulerAngles;
		r.z -= rotateSpeed_[LEFT_INDEX];
		leftInnerTrans.localEulerAngles = r;
		
		r = rightInnerTrans.localEulerAngles;
		r.z -= rotateSpeed_[RIGHT_INDEX];
		rightInnerTrans.localEulerAngles = r;
	}

	public virtual void SetState (AnimState animState)
	{
		// Re-entering the current state is ignored, so a duplicate callback cannot start a second
		// tween or coroutine.
		if (animState == animState_)
		{
			return;
		}
		
		switch(animState)
		{
			case AnimState.leftBack:
				Debug.Log("new state is " + animState);
				StartCoroutine(SpeedUp(LEFT_INDEX, AnimState.leftLight));
				break;
			case AnimState.leftLight:
				leftLight.alpha = 0;
				leftHoloGenerator.isTriggle_ = true;
				HOTween.To(leftLight, lightingTime, new TweenParms().Prop("alpha", 1).OnComplete(LeftLightFinish)).Play();
				break;
			case AnimState.maskMove:
				StartCoroutine(SpeedUp(RIGHT_INDEX, AnimState.nullState));
				maskMoveAnim.PlayAnimation();
				break;
			case AnimState.rightLight:
				rightLight.alpha = 0;
				rightHoloGenerator.isTriggle_ = true;
				HOTween.To(rightLight, lightingTime, new TweenParms().Prop("alpha", 1).OnComplete(RightLightFinish)).Play();
				break;
			case AnimState.disappear:
				HOTween.To(leftLight, lightingTime, new TweenParms().Prop("alpha", 0)).Play();
				HOTween.To(rightLight, lightingTime, new TweenParms().Prop("alpha", 0)).Play();
				
				StartCoroutine(SpeedUpRevert(RIGHT_INDEX, AnimState.nullState));
				StartCoroutine(SpeedUpRevert(LEFT_INDEX, AnimState.nullState));
				StartCoroutine(FinishImpl());
				break;
		}
		
		// The state is stored after the switch, so the IsAnim checks inside coroutines started
		// above see the new state from their first resumed frame.
		animState_ = animState;
	}

	IEnumerator FinishImpl ()
	{
		yield return new WaitForSeconds(lightingTime);
		
		// Resets only if still disappearing, so a PlayAnimation that starts during the fade is not
		// cut short. ResetAnim already sets finish, so the SetState call that follows returns
		// early.
		if (AnimState.disappear == animState_)
		{
			ResetAnim();
			SetState(AnimState.finish);
		}
	}

	public virtual void LeftLightFinish ()
	{
		SetState(AnimState.maskMove);
	}

	public virtual void RightLightFinish ()
	{
		SetState(AnimState.disappear);
	}
}
