/*
 * Spawns skill effect prefabs under a parent object and tracks how long they play. Create loads a
 * prefab from the config and starts each SkillAction on it, while CreateLoopEffect attaches a
 * given prefab with no lifetime. Callers wait on the PlayEnd coroutine, which ends when the
 * lifetime runs out or PlayFinish is called.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class EffectPlayer : MonoBehaviour {
	private bool isPlaying_ = false;
	private float timeLife_ = 0;

	public static EffectPlayer Create(EffectStageContent config, GameObject parent, BattleShipPerformer castShip, BattleShipPerformer targetShip)
	{
		var go = (GameObject)(UnityEngine.Object.Instantiate(Resources.Load(config.modelPath)));
		EffectPlayer player = go.AddComponent<EffectPlayer>();
		player.Play(config, parent, castShip, targetShip);
		return player;
	}

	public static EffectPlayer CreateLoopEffect(GameObject preLoopObj, GameObject parent) {
		var go = (GameObject)(UnityEngine.Object.Instantiate(preLoopObj));
		EffectPlayer player = go.AddComponent<EffectPlayer>();
		player.PlayLoop(parent);

		return player;
	}

	private void Play(EffectStageContent config, GameObject parent, BattleShipPerformer castShip, BattleShipPerformer targetShip){
		AdjustTransform(gameObject, parent);
		isPlaying_ = true;
		timeLife_ = config.time_;

		// Effects without a target act on the caster.
		if (targetShip == null) {
			targetShip = castShip;
		}

		SkillAction play = gameObject.GetComponent<SkillAction>();
		if (play != null) {
			play.StartPlay(this, castShip, targetShip);
		}

		// GetComponentsInChildren also returns the root's own SkillAction, so it is skipped to
		// avoid starting it twice.
		SkillAction[] playeChils = gameObject.GetComponentsInChildren<SkillAction>();
		foreach(SkillAction cp in playeChils) {
			if (cp == play) {
				continue;
			}
			cp.StartPlay(this, castShip, targetShip);
		}
	}

	private void PlayLoop(GameObject parent){
		AdjustTransform(gameObject, parent);
		timeLife_ = 0;
		isPlaying_ = true;
	}
	
	/// <summary>
	/// Ticks every 0.05 seconds and stops once lifetime drops below zero: a time_ of 0.2 ends after
	/// about 0.25 seconds, and a lifetime of 0 ends after one tick.
	/// </summary>
	public virtual IEnumerator PlayEnd() {
		while(isPlaying_) {
			yield return new WaitForSeconds(0.05f);
			timeLife_ -= 0.05f;
	
			if(timeLife_ < 0) {
				break;
			}
		}
		isPlaying_ = false;

		yield break;
	}

	/// <summary>
	/// Keeps the prefab's local offsets, which now apply relative to the parent.
	/// </summary>
	void AdjustTransform(GameObject shaderObj, GameObject obj) {
		Vector3 localPosition = shaderObj.transform.localPosition;
		Vector3 localScale = shaderObj.transform.localScale;
		Quaternion localRotation = shaderObj.transform.localRotation;
		shaderObj.transform.parent = obj.transform;
		shaderObj.transform.localPosition = localPosition;
		shaderObj.transform.localScale = localScale;
		shaderObj.transform.localRotation = localRotation;
	}
	
	public virtual void PlayFinish() {
		isPlaying_ = false;
	}
	
	public virtual bool IsPlaying() {
		return isPlaying_;
	}	
}
