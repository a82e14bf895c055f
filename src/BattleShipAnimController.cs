/*
 * Plays a battle ship's animation clips. Create adds this component to the performer's real ship
 * object, and Init loads the clips from kShipAnimCarrier onto it and starts ship_shake1 looping.
 * Init must run before the other methods, which look clips up by name on that object. Attack and
 * GameFail use Blend, which mixes a clip in without stopping the others, while Play stops other
 * clips on the same layer; each one-shot clip is set to WrapMode.Once first.
 */
using System.Collections;
using UnityEngine;

public class BattleShipAnimController : MonoBehaviour
{
	[System.NonSerialized]
	private static string[] animNames = new string[] {"ship_shake1", "ship_shake2", "ship_shake3", 
							  "ship_severeAttacked", "ship_attack_me", "ship_attack_other", "ship_fail"};
	[System.NonSerialized]
	private static string[] shakeAnimNames = new string[] {"ship_shake1", "ship_shake2", "ship_shake3"};
	[System.NonSerialized]
	private static string kUnderAttack = "ship_underattack";
	[System.NonSerialized]
	private static string kAttackMeAnim = "ship_attack_me";
	[System.NonSerialized]
	private static string kAttackEnemyAnim = "ship_attack_other";
	[System.NonSerialized]
	private static string kFailAnim = "ship_fail"; // + num 1-2
	[System.NonSerialized]
	private static string kShipAnimCarrier = "WarFare/ShipAnim";
	[System.NonSerialized]
	private static string attackComeShipAnim = "attackShipCome";
	[System.NonSerialized]
	private static string defendComeShipAnim = "defendShipCome";

	private BattleShipPerformer ownerSceneShip_;
	private string selectShakeAnim_;

	public static BattleShipAnimController Create(BattleShipPerformer ownerSceneShip)
	{
		BattleShipAnimController anim = ownerSceneShip.GetRealShip().gameObject.AddComponent<BattleShipAnimController>();
		anim.Init(ownerSceneShip);
		return anim;
	}

	public void Init(BattleShipPerformer ownerSceneShip)
	{
		ownerSceneShip_ = ownerSceneShip;
		HTUtility.LoadAnim(kShipAnimCarrier, ownerSceneShip.GetRealShip().gameObject);
		
		// first play a shake anim
		selectShakeAnim_ = "ship_shake1";
		// set to loop play idle anim
		transform.animation[selectShakeAnim_].wrapMode = WrapMode.Loop;
		transform.animation.Blend(selectShakeAnim_);
	}

	public void UnderAttack()
	{
		transform.animation[kUnderAttack].wrapMode = WrapMode.Once;
		transform.animation.Play(kUnderAttack);
	}

	public void PlayAnim(string animName)
	{
		transform.animation[animName].wrapMode = WrapMode.Once;
		transform.animation.Play(animName);
	}

	public void Attack()
	{
		// Defending ships play ship_attack_me, and attacking ships play ship_attack_other.
		if (ownerSceneShip_.IsDefend())
		{
			transform.animation[kAttackMeAnim].wrapMode = WrapMode.Once;
			transform.animation.Blend(kAttackMeAnim);
		}
		else
		{
			transform.animation[kAttackEnemyAnim].wrapMode = WrapMode.Once;
			transform.animation.Blend(kAttackEnemyAnim);
		}
	}

	/// <summary>
	/// Returns the length of the chosen arrival clip so the caller can wait for it to finish.
	/// </summary>
	public float ShipCome()
	{
		float waitTime;
		if (!ownerSceneShip_.IsDefend())
		{
			transform.animation[attackComeShipAnim].wrapMode = WrapMode.Once;
			transform.animation.Play(attackComeShipAnim);
			waitTime = transform.animation[attackComeShipAnim].length;
		}
		else
		{
			transform.animation[defendComeShipAnim].wrapMode = WrapMode.Once;
			transform.animation.Play(defendComeShipAnim);
			waitTime = transform.animation[defendComeShipAnim].length;
		}
		return waitTime;
	}

	public IEnumerator GameFail()
	{
		// Stop clears every clip, including the looping shake, before the fail clip blends in.
		transform.animation.Stop();
		// Integer Random.Range excludes 3, so the index is 1 or 2, which gives ship_fail1 or
		// ship_fail2.
		string index = Random.Range(1, 3).ToString();
		string failAnim = kFailAnim + index;
		float animTime = transform.animation[failAnim].length;
		transform.animation[failAnim].wrapMode = WrapMode.Once;
		transform.animation.Blend(failAnim);
		AudioManager.GetInstance().PlaySound(AudioManager.SoundType.ShipFail);
		// Yielding the clip's length lets a caller wait until the fail clip ends.
		yield return new WaitForSeconds(animTime);
	}
}
