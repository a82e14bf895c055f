/*
 * Runs a cannon attack in phases after Init sets the ships and config: Prepare plays the optional
 * fire effect on the caster, and StartPlay plays the attack animation, spawns one cannon per
 * chosen fort, waits for all to finish, then plays the target's hit reaction and, unless dodged,
 * the optional hit effect before setting isFinish_.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class ShotController: SkillEffectController
{
	protected List<CannonController> cannonControllers_;
	protected BattleShipAnimController animController_;
	protected bool isDodge_;

	public ShotController()
	{
		cannonControllers_ = new List<CannonController>();
	}

	public virtual void Init(BattleShipPerformer myShip, BattleShipPerformer targetShip, EffectConfig effect)
	{
		this.myShip_ = myShip;
		this.targetShip_ = targetShip;
		this.effectConfig_ = effect;
	}

	public virtual void SetDodge(bool isDodge)
	{
		this.isDodge_ = isDodge;
	}

	public override IEnumerator Prepare()
	{
		if(!this.effectConfig_.fire_.IsNull()) {
			this.effectPlayer_ = EffectPlayer.Create(this.effectConfig_.fire_, this.myShip_.GetGameObject(), this.myShip_, this.targetShip_);
			yield return StartCoroutine(this.effectPlayer_.PlayEnd());
		}
	}

	public override IEnumerator StartPlay()
	{
		this.myShip_.GetAnimController().Attack();
		yield return StartCoroutine(this.StartCannonShot());
		this.targetShip_.GetAnimController().UnderAttack();
		if(this.isDodge_) {
			isFinish_ = true;
			yield break;
		}
		if(!this.effectConfig_.hit_.IsNull()) {
			this.effectPlayer_ = EffectPlayer.Create(this.effectConfig_.hit_, this.targetShip_.GetGameObject(), this.myShip_, this.targetShip_);
			yield return StartCoroutine(this.effectPlayer_.PlayEnd());
		}
		isFinish_ = true;
	}

	/// <summary>
	/// Polls every 0.1 s until each cannon reports finished; the wait comes before the check, so it
	/// lingers one extra 0.1 s, and an empty list ends after one wait. Clearing leaves the list
	/// empty for the next attack.
	/// </summary>
	private IEnumerator CastAttackUpdate()
	{
		bool isOver = true;
		while(true) {
			isOver = true;
			foreach(CannonController cannonController in this.cannonControllers_) {
				if(!cannonController.IsFinish()) {
					isOver = false;
					break;
				}
			}
			yield return new WaitForSeconds(0.1f);
			if(isOver) {
				break;
			}
		}
		this.cannonControllers_.Clear();
	}

	private IEnumerator StartCannonShot()
	{
		CannonEffectContent cannonConfig = this.effectConfig_.cannon_;
		if(cannonConfig.IsNull()) cannonConfig = global::SkillEffectFactory.GetInstance().GetDefaultCannonEffect(false);
		int count = cannonConfig.count_;
		GameObject[] fortObjs = this.myShip_.GetForts();
		// A count of zero or less means every fort; larger counts are capped at the fort count.
		if(count <= 0) count = fortObjs.Length;
		count = Mathf.Min(count, fortObjs.Length);
		for(int index = 0; index < count; ++index) {
			int offset = index / 2;
			// Fewer shots than forts alternate between both ends of the first count forts: count 4
			// fires forts 0, 3, 1, 2; using every fort fires them in order.
			if(index % 2 != 0) offset = count - 1 - offset;
			if(count == fortObjs.Length) offset = index;
			Transform fort = fortObjs[offset].transform;
			if(null == fort) continue;
			CannonController cannonController = CannonController.Create(this.myShip_, targetShip_, fort, cannonConfig, index);
			this.cannonControllers_.Add(cannonController);
		}
		yield return StartCoroutine(this.CastAttackUpdate());
	}
}
