/*
 * Counts delayTime_ down each frame, then from the following frame on calls the overridable
 * UpdateEffect instead; subclasses put their effect there and inherit the delay.
 */
using System;
using UnityEngine;

[Serializable]
public class DelayBehavior : MonoBehaviour
{
	public float delayTime_;
	private bool isActive_;

	public DelayBehavior()
	{
		
	}
	
	public virtual void Start()
	{
	
	}
	
	public virtual void Update()
	{
		if(this.IsActive()) this.UpdateEffect();
		else {
			this.delayTime_ -= Time.deltaTime;
			if(this.delayTime_ < 0) this.isActive_ = true;
		}
	}
	
	public virtual bool IsActive()
	{
		return this.isActive_;
	}
	
	public virtual void UpdateEffect()
	{
	}
}
