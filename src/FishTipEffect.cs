/*
 * Plays a coin pickup effect. Start plays a sound and spawns a floating text with the added score
 * under the fish tool holder, at this object's position. After delayTime it tweens this object up
 * by raiseOffset, then on to targetVec, and destroys the object when the sequence ends.
 */
using UnityEngine;
using System;
using System.Collections;
using Holoville.HOTween;

[Serializable]
public class FishTipEffect : MonoBehaviour{	
	public Vector3 targetVec;
	public float time = 0.7f;
	public Vector3 raiseOffset = new Vector3();
	public float raiseTime = 0.2f;
	public float delayTime = 0.7f;
	public GameObject preCoinTxtTip;
	public AudioClip coinSound;
	
	private bool isFinish_;
	private int scoreAdd_;
	
	/// <summary>
	/// Must be called before Start runs, or the floating text shows 0.
	/// </summary>
	public virtual void Init (int scoreAdd) {
		scoreAdd_ = scoreAdd;
	}
	public virtual void Start () {
		isFinish_ = false;
		StartCoroutine(PlayAnim());
	}
	public virtual IEnumerator PlayAnim () {
		AudioManager.GetInstance().PlaySound(coinSound);
		GameObject preCoinTxt = HTUtility.BuildPrefab(preCoinTxtTip, FishManager.GetInstance().GetToolHolder());
		preCoinTxt.transform.position = transform.position;
		NGUIUtility.SetLabelText(scoreAdd_.ToString(), preCoinTxt.transform.GetChild(0));
		yield return new WaitForSeconds(delayTime);

		// Computed after the delay, so the raise starts from wherever the object is at that
		// moment.
		Vector3 raiseVec = transform.localPosition + raiseOffset;
		Sequence sequence = new Sequence(new SequenceParms().OnComplete(Finish));
		sequence.Append( HOTween.To(transform, raiseTime, new TweenParms().Prop("localPosition", raiseVec)));
		sequence.Append(HOTween.To(transform, time, new TweenParms().Prop("position", targetVec)));
		sequence.Play();
	}
	public virtual bool IsFinish () {
		return isFinish_;
	}
	public virtual void Finish () {
		isFinish_ = true;
		GameObject.Destroy(this.gameObject);
	}
	
	public virtual void Main () {}	
}
