/*
 * Flies a cannon shell from a fort on one ship to where the target ship is expected to be and
 * spawns an explosion when it lands. Create loads the configured prefab and calls Init, which
 * hides the shell and sets a start delay. Update then runs a state machine: shotWait counts down
 * and calls Shot, shoting moves the shell under gravity until it hits the target, drops below its
 * aim line or runs out of time, and explode waits explode_time before entering shotingOver.
 * IsFinish reports progress to the caller.
 */
using System;
using UnityEngine;


[Serializable]
public class CannonController : MonoBehaviour
{
	public float explode_time = 1;
	public GameObject preExplosion;
	public GameObject preWaterExplosion;
	public GameObject cannonRifle;
	public ExplodePosType cannonExplodePosType;

	public float forwardOffset = 0;
	public float shipWidth = 0.001f;
	
	protected BattleShipPerformer myShip_;
	protected BattleShipPerformer targetShip_;
	
	protected CannonEffectContent cannonConfig_;
	protected Vector3 toEnemy_;
	protected float shipWidth_;

	protected Transform fort_;
	protected float shotCountDown_;
	
	protected ShotState shotState_;
	protected float toExplosionCountDown_;
	protected float explodeCountDown_;

	protected float distance_;
	
	private Vector3 velocity_;
	private static float FORT_OFFSET = 0.05f;
	private static Vector3 FORT_ANGLE = new Vector3(15, 0, 0);

	private float startTime_;
	/// <summary>
	/// -1 means unset; Init replaces it with a positive value.
	/// </summary>
	private float waitTime_ = -1;
	private int count_;

	protected float shootTime;
	protected Vector3 originScale_;
	
	/// <summary>
	/// The prefab named by cannonConfig.modelPath must carry a CannonController, and Init must run
	/// before the first Update.
	/// </summary>
	public static CannonController Create(BattleShipPerformer myShip, BattleShipPerformer targetShip, Transform fort,
		CannonEffectContent cannonConfig, int count)
	{
		GameObject go = null;
		go = (GameObject)(UnityEngine.Object.Instantiate(Resources.Load(cannonConfig.modelPath)));

		CannonController controller = go.GetComponent<CannonController>();
		controller.Init(myShip, targetShip, fort, cannonConfig, count);
		return controller;
	}

	public virtual void Init(BattleShipPerformer myShip, BattleShipPerformer targetShip, Transform fort,
	                         CannonEffectContent cannonConfig, int count)
	{
		myShip_ = myShip;
		targetShip_ = targetShip;
		fort_ = fort;		
		count_ = count;

		cannonConfig_ = cannonConfig;
		shootTime = cannonConfig_.shootTime_;
		float time = cannonConfig.time_;

		// A non-positive config time keeps the -1 default, which is then replaced by 1 second; a
		// time_ of 0.5 gives 0.5.
		if(time > 0) {
			waitTime_ = time;
		}

		if(waitTime_ < 0) {
			waitTime_ = 1;
		}


		// Staggers several shells from one volley: count 2 with shotDelay_ 0.3 fires after 0.6
		// seconds.
		shotCountDown_ = count_ * cannonConfig_.shotDelay_;
		shotState_ = ShotState.shotWait;

		distance_ = toEnemy_.magnitude;

		originScale_ = transform.localScale;
		// The shell stays invisible at zero scale until Shot restores originScale_.
		transform.localScale = new Vector3(0, 0, 0);
	}

	protected virtual float CalculateFinalTargetPos()
	{
		return distance_ - shipWidth_ * 0.1f;
	}
	
	/// <summary>
	/// Places the shell at the fort, aims it and launches it so that it reaches its aim point after
	/// shootTime seconds.
	/// </summary>
	void Shot()
	{
		transform.position = fort_.position;
		transform.position += fort_.transform.up * FORT_OFFSET;
		transform.eulerAngles = FORT_ANGLE;
		
		velocity_ = Vector3.zero;
		
		transform.localScale = originScale_;

		startTime_ = Time.time;

		// Leads the target by aiming where its current velocity will take it after shootTime
		// seconds.
		toEnemy_ = targetShip_.GetTransform().position + targetShip_.GetVelocity() * shootTime  - myShip_.GetTransform().position;
		distance_ = toEnemy_.magnitude;

		Vector3 velocity = Vector3.zero;
		float finalPosOffset = CalculateFinalTargetPos();
		//vt = vx + 1/2*a*t
		float vz = finalPosOffset/shootTime;
		// Speed along the aim direction covers finalPosOffset in shootTime seconds.
		velocity = vz*toEnemy_.normalized;
		
		
		// This upward speed cancels gravity's drop over the flight: gravityY_ -10 and shootTime 2
		// give 10 up, and 10·2 + ½·(-10)·2² = 0, so the shell comes back to its launch height.
		float g = -cannonConfig_.gravityY_ * shootTime/2;
		velocity += g*Vector3.up;
		
		velocity_ = velocity;
		toExplosionCountDown_ = shootTime;
		shotState_ = ShotState.shoting;

		// Without a rifle prefab the shell also keeps FORT_ANGLE and gets no TargetDir message.
		if(cannonRifle == null) {
			return;
		}

		GameObject riffleGo = (GameObject)GameObject.Instantiate(cannonRifle);
		
		// Keeps the rifle prefab's own local offset, now relative to the fort.
		AdjustTransform(riffleGo, fort_.gameObject);

		riffleGo.transform.forward = velocity_;
		
		transform.forward = velocity;

		gameObject.SendMessage("TargetDir", myShip_.IsDefend(), SendMessageOptions.DontRequireReceiver);
	}

	// Update is called once per frame
	public virtual void Update() {
		// shotingOver has no case, so the shell does nothing further once it gets there.
		switch(shotState_) {
			case ShotState.shotWait:
				shotCountDown_ -= Time.deltaTime;
				if(shotCountDown_ < 0) {
					Shot();
				}
				break;
			case ShotState.shoting:
				toExplosionCountDown_ -= Time.deltaTime;
			
				DoPhysicalUpdate();

				// Once the shell has exploded on the sea line, the timeout check below is skipped
				// for this frame.
				if (DropingSea() == true) {
					return;
				}
			
				if (toExplosionCountDown_ < 0) {
					explode();
				}
				
				break;
			case ShotState.explode:
				explodeCountDown_ -= Time.deltaTime;
				if(explodeCountDown_ < 0) {
					shotState_ = ShotState.shotingOver;
				}
				break;
		}
	}

	public virtual void DoPhysicalUpdate()
	{
		velocity_ += cannonConfig_.gravityY_ * Vector3.up * Time.deltaTime;
		transform.position = transform.position + velocity_ * Time.deltaTime;
	}

	/// <summary>
	/// Compares the shell's height to the straight line from the own ship to the aim point: halfway
	/// there horizontally with toEnemy_.y = 2, it explodes at or below 1 above the own ship.
	/// </summary>
	bool DropingSea() {
		float x = (transform.position.x) - myShip_.GetTransform().position.x;
		float y = (transform.position.z) - (myShip_.GetTransform().position.z);
		Vector2 pos1 = new Vector2(x, y);
		
		Vector2 pos2 = new Vector2(toEnemy_.x, toEnemy_.z);
		
		var y2 = pos1.magnitude/pos2.magnitude * toEnemy_.y;
		
		if (transform.position.y <= y2 + myShip_.GetTransform().position.y) {
			explode();
			return true;
		}
		return false;
	}

	public virtual void OnTriggerEnter(Collider collision) {
		// Stops a second explosion after the shell has already burst.
		if(shotState_ == ShotState.explode) {
			return;
		}

		if (collision.gameObject == targetShip_.GetRealShip().gameObject) {
			explode();
		}
	}
	
	/// <summary>
	/// True once exploding, or while still in flight once waitTime_ seconds have passed since Shot.
	/// </summary>
	public virtual bool IsFinish()
	{
		if(shotState_ == ShotState.shoting) {
			if(Time.time - startTime_ > waitTime_) {
				return true;
			}
		}

		return shotState_ == ShotState.explode;
	}

	/// <summary>
	/// Reparents while keeping the child's previous local position, scale and rotation, so its
	/// prefab offsets now apply relative to the new parent.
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

	/// <summary>
	/// The explosion is parented to the target ship; for ExplodePosType values other than cannon
	/// and ship it keeps its prefab offset from that ship.
	/// </summary>
	void explode() {
		var go = (GameObject)(UnityEngine.Object.Instantiate(preExplosion));
		AdjustTransform(go, targetShip_.gameObject);
		if (cannonExplodePosType == ExplodePosType.cannon) {
			go.transform.position = transform.position + transform.forward * forwardOffset;
		}
		else if (cannonExplodePosType == ExplodePosType.ship) {
			go.transform.position = targetShip_.transform.position;
		}

		// Unity destroys the object at the end of the frame, so the state changes below still
		// apply.
		Destroy(transform.gameObject);
		
		explodeCountDown_ = explode_time;
		shotState_ = ShotState.explode;
	}
	
	
	void WaterExplode() {
		shotState_ = ShotState.explode;
		var go = (GameObject)(UnityEngine.Object.Instantiate(preWaterExplosion, transform.position, Quaternion.identity));
		Destroy(transform.gameObject);
		explodeCountDown_ = explode_time;
		go.transform.rotation = Quaternion.EulerAngles(-90, 0, 0);
	}
}
