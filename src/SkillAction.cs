/*
 * Base for skill actions: StartPlay stores caster, target and effect player in protected fields
 * and then calls the overridable Play, so subclasses can read them there.
 */
using System;
using UnityEngine;

[Serializable]
public class SkillAction : MonoBehaviour
{
	protected BattleShipPerformer castShip_;
	protected BattleShipPerformer targetShip_;
	protected EffectPlayer effectPlayer_;

	public SkillAction ()
	{
	}

	public void StartPlay(EffectPlayer effectPlayer, BattleShipPerformer castObject, BattleShipPerformer target)
	{
		this.castShip_ = castObject;
		this.targetShip_ = target;
		this.effectPlayer_ = effectPlayer;
		this.Play();
	}

	protected virtual void Play()
	{}
}
