/*
 * Flies a projectile in a straight line at constant velocity to where the target is predicted to
 * be after timeLife_ seconds, keeping its starting height; PlayEnd destroys it when life runs out.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class TrackObject: MonoBehaviour
{
	public BattleShipPerformer castObject_;
	public BattleShipPerformer target_;
	
	public float timeLife_;
	public bool isPlaying_;
	
	private Vector3 targetPos_;
	private Vector3 velocity_;
	
	public TrackObject()
	{
	}
	
	public virtual void StartPlay(BattleShipPerformer castObject, BattleShipPerformer target, float timeLife)
	{
		this.castObject_ = castObject;
		this.target_ = target;
		this.timeLife_ = timeLife;
		this.isPlaying_ = true;
		// The object's current position is treated as an offset from the caster.
		this.transform.position += this.castObject_.GetTransform().position;
		this.targetPos_ = this.target_.GetTransform().position + target_.GetVelocity() * timeLife_;
		this.targetPos_.y = this.transform.position.y;
		// A gap of 10 units over 2 seconds gives 5 units per second.
		this.velocity_ = (this.targetPos_ - this.transform.position) / this.timeLife_;
	}
	
	public virtual IEnumerator PlayEnd()
	{
		// timeLife_ is read when called and Update decreases it, so a later call waits only the
		// remainder; zero life destroys at once.
		if(this.timeLife_ != 0) yield return new WaitForSeconds(this.timeLife_);
		UnityEngine.Object.Destroy(this.gameObject);
		this.isPlaying_ = false;
	}
	
	public virtual bool IsPlaying()
	{
		return this.isPlaying_;
	}
	
	public virtual void Start()
	{
	
	}
	
	public virtual void Update()
	{
		if(this.isPlaying_) {
			this.transform.position += (this.velocity_ * Time.deltaTime);
			this.timeLife_ -= Time.deltaTime;
			if(this.timeLife_ < 0) this.isPlaying_ = false;
		}
	}
}
