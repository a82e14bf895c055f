/*
 * After the delay, scales the object each frame by per-axis rates in scaleVector_, reduced by
 * dragVector_ per second, and does nothing while any world-scale axis is above MAX_SCALE.
 */
using System;
using UnityEngine;

[Serializable]
public class ScaleSelf: DelayBehavior
{
	[System.NonSerialized]
	public static float MAX_SCALE = 10000;
	public Vector3 scaleVector_;
	public Vector3 dragVector_;
	
	public ScaleSelf()
	{
		this.scaleVector_ = Vector3.zero;
		this.dragVector_ = Vector3.zero;
	}
	
	public override void UpdateEffect()
	{
		if(this.transform.lossyScale.x > MAX_SCALE || this.transform.lossyScale.y > MAX_SCALE || this.transform.lossyScale.z > MAX_SCALE) return;
		// Each axis factor is 1 + rate × deltaTime; rate 0.5 at deltaTime 0.02 multiplies that
		// axis by 1.01.
		Vector3 scaleV = this.scaleVector_ * Time.deltaTime;
		scaleV.x += 1;
		scaleV.y += 1;
		scaleV.z += 1;
		this.transform.localScale = Vector3.Scale(this.transform.localScale, scaleV);
		this.scaleVector_ -= this.dragVector_ * Time.deltaTime;
	}
}
