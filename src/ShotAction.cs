/*
 * When played, turns its object horizontally toward the target ship, or away if isRevert_; with
 * stopWhenCollider, first touching the target's real ship finishes the effect and destroys this
 * object destroyTime seconds later.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class ShotAction: SkillAction
{
	public bool isRevert_;
	bool isHasStop_;
	public bool stopWhenCollider;
	public float destroyTime;

	public ShotAction()
	{
		this.destroyTime = 0.3f;
	}

	protected override void Play()
	{
		Vector3 targetPos = targetShip_.transform.position;
		Vector3 forwardVec = targetPos - transform.position;
		forwardVec.y = 0;
		if(isRevert_) forwardVec = -forwardVec;
		transform.forward = forwardVec;
	}

	public virtual void OnTriggerEnter(Collider collision)
	{
		if(stopWhenCollider && !isHasStop_ && collision.gameObject == targetShip_.GetRealShip().gameObject) {
			effectPlayer_.PlayFinish();
			// Set before the coroutine starts so later trigger contacts cannot start a second
			// destroy.
			isHasStop_ = true;
			StartCoroutine(lazyDestroy());
			Debug.Log("collision now stop anim");
		}
	}

	public virtual IEnumerator lazyDestroy()
	{
		yield return new WaitForSeconds(destroyTime);
		DestroyObject(this.gameObject);
	}
}
