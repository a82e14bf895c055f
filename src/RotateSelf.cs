/*
 * After the delay, spins the object about the up axis, its speed growing by addSpeed_ per second.
 */
using System;
using UnityEngine;

[Serializable]
public class RotateSelf: DelayBehavior
{
	public float rotateSpeed_;
	public float addSpeed_;
	
	public RotateSelf()
	{
		this.rotateSpeed_ = 10;
	}
	
	public override void UpdateEffect()
	{
		this.transform.RotateAround(Vector3.up, Time.deltaTime * this.rotateSpeed_);
		this.rotateSpeed_ += (this.addSpeed_ * Time.deltaTime);
	}
}
