/*
 * When played, has the target ship's animation controller play the clip named animName.
 */
using System;
using UnityEngine;

[Serializable]
public class TargetAnimAction: SkillAction
{
	public string animName;
	public float speedRate;
	
	public TargetAnimAction()
	{
		this.speedRate = 1.0f;
	}
	
	protected override void Play()
	{
		base.Play();
		this.targetShip_.GetAnimController().PlayAnim(this.animName);
	}
}
