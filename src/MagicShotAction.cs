/*
 * Moves a magic shot in a straight line at constant speed so that it reaches the target's
 * predicted position after timeLife_ seconds.
 */
using UnityEngine;

[System.Serializable]
public class MagicShotAction : SkillAction {
	public float timeLife_;

	private Vector3 targetPos_;
	private Vector3 velocity_;
	
	protected override void Play()
	{
		// The prefab's position serves as an offset from the casting ship.
		transform.position = transform.position + castShip_.GetTransform().position;
		targetPos_ = targetShip_.GetTransform().position + targetShip_.GetVelocity()*timeLife_;
		// Flattened to the shot's own height so it flies level.
		targetPos_.y = transform.position.y;
		velocity_ = (targetPos_ - transform.position)/timeLife_;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		transform.position = transform.position + velocity_*Time.deltaTime;
		timeLife_ -= Time.deltaTime;
	}
}
