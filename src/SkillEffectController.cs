/*
 * Base class for skill effects, holding both ships, the effect config and the active EffectPlayer.
 * Its coroutines end at once, so subclasses such as MagicController override them and set
 * isFinish_.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SkillEffectController : MonoBehaviour {
	protected BattleShipPerformer myShip_;
	protected BattleShipPerformer targetShip_;

	protected EffectConfig effectConfig_;
	protected EffectPlayer effectPlayer_;

	protected bool isFinish_ = false;

	public virtual bool IsFinish() {
		return isFinish_;
	}

	public virtual IEnumerator StartPlay() {yield break;}

	public virtual IEnumerator Prepare() {yield break;}
}
