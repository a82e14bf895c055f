/*
 * Slides a button bar sideways by hideOffsetX with a HOTween move while fading its labels and
 * background in from transparent. PlayAnimation moves it away from its source position and
 * PlayRevertAnimation moves it back; isAtSource makes each a no-op on the wrong side. IsFinish
 * reports false while a slide is running.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

[System.Serializable]
public class PropBarAnimation : MonoBehaviour 
{	
	public UILabel[] btnLabels;
	public UISprite btnbackground;
	public float hideOffsetX;
	public float outTime;
	public float alphaOutTime;
	public EaseType easeType;
	public bool isAtSource = true;
	private bool isFinish_ = true;
	
	public virtual IEnumerator PlayAnimation()
	{
		if(isAtSource)
		{
			yield return StartCoroutine(PlayAnimImpl(hideOffsetX));
			// isAtSource flips as soon as the tweens are started, not when they complete; poll
			// IsFinish to wait for the movement to end.
			isAtSource = false;
		}
	}
	
	public virtual void Finish()
	{
		isFinish_ = true;
	}
	
	public virtual bool IsFinish()
	{
		return isFinish_;
	}
	
	IEnumerator PlayAnimImpl(float offsetX)
	{
		isFinish_ = false;
		Vector3 targetPos = transform.localPosition;
		targetPos = new Vector3(targetPos.x + offsetX, targetPos.y, targetPos.z);
		foreach(UILabel label in btnLabels)
		{
			label.alpha = 0;
		}
		
		if(btnbackground != null)
		{
			btnbackground.alpha = 0;
		}
		
		// Yielding an int makes Unity resume on the next frame, so the zeroed alphas apply before
		// the fade-in starts.
		yield return 2;
		foreach(UILabel label in btnLabels)
		{
			Color color = label.color;
			color.a = 1;
			HOTween.To(label, alphaOutTime, new TweenParms().Prop("color", color)).Play();
		}
		
		if(btnbackground != null)
		{
			HOTween.To(btnbackground, alphaOutTime, new TweenParms().Prop("color", new Color(1, 1, 1, 1))).Play();
		}
		
		// The sequence's completion callback sets isFinish_ back to true.
		Sequence mySequence = new Sequence(new SequenceParms().OnComplete(this.Finish));
		mySequence.Append(HOTween.To(transform, outTime, new TweenParms().Prop("localPosition", targetPos).Ease(easeType)));
		mySequence.Play();
	}
	
	public virtual IEnumerator PlayRevertAnimation()
	{
		if(!isAtSource)
		{
			yield return StartCoroutine(PlayAnimImpl(-hideOffsetX));
			isAtSource = true;
		}
	}
}
