using UnityEngine;
using System.Collections;

[System.Serializable]
public class MagicController : SkillEffectController {

	protected Vector3 toEnemy_;
	public virtual void Init(BattleShipPerformer myShip, BattleShipPerformer targetShip, EffectConfig effect)
	{
		myShip_ = myShip;
		targetShip_ = targetShip;
		effectConfig_ = effect;
		
		toEnemy_ = targetShip_.GetTransform().position - myShip_.GetTransform().position;		
	}

	/// <summary>
	/// The fire stage plays on the caster before StartPlay runs.
	/// </summary>
	public override IEnumerator Prepare() {
		if(!effectConfig_.fire_.IsNull()) {
			effectPlayer_ = EffectPlayer.Create(effectConfig_.fire_, myShip_.GetGameObject(), myShip_, targetShip_);
			yield return StartCoroutine(effectPlayer_.PlayEnd());
		}
	}

	/// <summary>
	/// Process plays on the caster and hit plays on the target, each waiting for the previous one
	/// to end. isFinish_ is set once the stages that exist have played.
	/// </summary>
	public override IEnumerator StartPlay() {		
		if(!effectConfig_.process_.IsNull()) {
			effectPlayer_ = EffectPlayer.Create(effectConfig_.process_, myShip_.GetGameObject(), myShip_, targetShip_);
			yield return StartCoroutine(effectPlayer_.PlayEnd());
		}
		if(!effectConfig_.hit_.IsNull()) {
			effectPlayer_ = EffectPlayer.Create(effectConfig_.hit_, targetShip_.GetGameObject(), myShip_, targetShip_);
			yield return StartCoroutine(effectPlayer_.PlayEnd());
		}
		isFinish_ = true;
	}
}
