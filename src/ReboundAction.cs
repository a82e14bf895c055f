/*
 * Once its delay has passed, triggers the battle manager's crit shock.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ReboundAction : SkillAction
{
	public float delayTime = 0;

	protected override void Play()
	{
		base.Play();
		if(delayTime > 0.1f) {
			StartCoroutine(PlayImpl());
			return;
		}

		StartCoroutine(PlayImpl());
	}

	IEnumerator PlayImpl()
	{
		yield return new WaitForSeconds(delayTime);
		BattleManager.GetInstance().PlayCritShock();
	}

}
