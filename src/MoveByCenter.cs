/*
 * After the delay, moves the object away from center_, which Start makes it face once, by
 * translating backward along its forward at speed_ per second.
 */
using System;
using UnityEngine;

[Serializable]
public class MoveByCenter: DelayBehavior
{
	public Transform center_;
	public float speed_;
	
	public MoveByCenter()
	{
		this.speed_ = 10;
	}
	
	public override void Start()
	{
		if(null == this.center_) Debug.LogWarning("null move center");
		else this.transform.LookAt(this.center_);
	}
	
	public override void UpdateEffect()
	{
		if(null == this.center_) return;
		this.transform.Translate(Vector3.forward * Time.deltaTime * -this.speed_);
	}
}
