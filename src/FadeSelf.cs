/*
 * Fades the renderer material's alpha once the inherited delay ends, keeping its RGB.
 */
using System;
using UnityEngine;

[Serializable]
public class FadeSelf: DelayBehavior
{
	public float fadeSpeed_;
	
	public FadeSelf()
	{
		this.fadeSpeed_ = 0.1f;
	}
	
	public override void Start()
	{
	
	}
	
	public override void UpdateEffect()
	{
		// Alpha is scaled by a per-frame factor, so it decays toward zero without reaching it;
		// fadeSpeed_ 0.1 at 60 fps gives about 0.9983 per frame.
		float alpha = this.gameObject.renderer.material.color.a * (1 - this.fadeSpeed_ * Time.deltaTime);
		this.gameObject.renderer.material.color = new Color
			(this.gameObject.renderer.material.color.r, 
			 this.gameObject.renderer.material.color.g, 
			 this.gameObject.renderer.material.color.b, 
			 alpha);
	}
}
