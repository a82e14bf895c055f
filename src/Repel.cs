/*
 * After the delay, pushes each transform in repelTransForms_ away from this object: Start points
 * each at it once, then every frame moves them backward.
 */
using System;
using UnityEngine;

[Serializable]
public class Repel: DelayBehavior
{
	public Transform[] repelTransForms_;
	public float repelSpeed_;
	public float addSpeed_;

	public Repel()
	{
		
	}
	
	public override void Start()
	{
		int index = 0;
		for(; index < this.repelTransForms_.Length; ++index)
			this.repelTransForms_[index].LookAt(this.transform);
	}
	
	public override void UpdateEffect()
	{
		int index = 0;
		for(; index < this.repelTransForms_.Length; ++index)
			this.repelTransForms_[index].Translate(Vector3.forward * -this.repelSpeed_ * Time.deltaTime);
		// One shared speed, growing by addSpeed_ per second, drives all repelled transforms.
		this.repelSpeed_ += (this.addSpeed_ * Time.deltaTime);
	}
}
