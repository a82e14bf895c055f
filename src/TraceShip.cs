/*
 * Moves a ship along a spline route and measures its velocity. InitRoute builds the route, places
 * the ship at the first point and pauses it; moving needs SetPause(false) and StartBattle, which
 * must follow InitRoute because InitRoute resets startTime_. Update advances a distance at a
 * capped speed, eases position and rotation toward the sampled point and loops at the end.
 * ReplaceShip swaps the visual model using the pose Start recorded.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class TraceShip: MonoBehaviour
{
	public Transform shipModel;

	public float expectedSpeed_;
	public float expectedAcceleration_;
	
	private Vector2 offset_;
	private Vector3 targetPos_;
	private Quaternion targetRot_;
	private float startTime_;
	private float speed_;
	private float distance_;
	
	private SplineV originalPath_;
	private SplineV normalizedPath_;

	const float SPLINESCALERATE_ = 20f;
	const int UPDATE_INTERVAL = 1;
	const float SPEED_RATE = 0.03f;
	private Vector3 lastCheckPos_;
	private Vector3 curVelocity_;
	private float timeLeft_;

	private bool isPause_;
	private Vector3 shipModelPos_;
	private Quaternion shipModelRot_;
	private Vector3 shipModelScale_;
	private float originShipY_; // local

	public TraceShip()
	{
		// -1 marks not started for startTime_ and not yet set for speed_; Update tests for exactly
		// -1.
		this.startTime_ = -1;
		this.speed_ = -1;
	}

	public virtual void InitRoute(List<Vector3> points)
	{
		this.targetPos_ = this.transform.position;
		this.targetRot_ = this.transform.rotation;
		this.offset_.x = UnityEngine.Random.Range(0f, 10f);
		this.offset_.y = UnityEngine.Random.Range(0f, 10f);
		
		this.originalPath_ = new SplineV();
		this.normalizedPath_ = new SplineV();
		
		this.gameObject.SendMessage("AssignStartCheck", null, SendMessageOptions.DontRequireReceiver);

		for(int index = 0; index < points.Count; ++index) {
			Vector3 pos = points[index];
			AddPoint(pos);
		}
		this.RebuildPath();
		this.startTime_ = -1;
		// Taken before the jump to points[0], which needs a non-empty list, so the first velocity
		// sample includes that jump.
		this.lastCheckPos_ = this.transform.position;
		this.isPause_ = true;
		this.transform.position = points[0];

		this.distance_ = 0;
		this.speed_ = -1;
	}

	public virtual void SetShipExpectSpeed(int speed)
	{
		this.expectedSpeed_ = (float)speed;
	}

	public virtual void StartBattle()
	{
		this.startTime_ = Time.time;
	}

	/// <summary>
	/// The new model gets the local pose Start recorded, so before Start runs that pose is all
	/// zeros, scale included; with isDestroy the old model is deactivated and destroyed at once.
	/// </summary>
	public virtual void ReplaceShip(ShipController shipController, bool isDestroy)
	{
		shipController.transform.parent = this.transform;
		shipController.transform.localPosition = this.shipModelPos_;
		shipController.transform.localRotation = this.shipModelRot_;
		shipController.transform.localScale = this.shipModelScale_;
		shipController.transform.name = this.shipModel.gameObject.name;
		if(isDestroy) {
			this.shipModel.gameObject.SetActive(false);
			DestroyImmediate(this.shipModel.gameObject);
		}
		this.shipModel = shipController.transform;
	}

	private void AddPoint(Vector3 point)
	{
		// Points are flattened to originShipY_, which Start sets, so points added before Start get
		// y 0. The first key has time 0; each later key adds its distance from the path end over
		// SPLINESCALERATE_, so a point 40 units on adds 2.
		point.y = this.originShipY_;
		if(originalPath_.isValid)
			this.originalPath_.AddKey(originalPath_.endTime + (point - originalPath_.end).magnitude / SPLINESCALERATE_, point);
		else
			this.originalPath_.AddKey(0.0f, point);
	}
	
	private void RebuildPath()
	{
		float magnitude = this.originalPath_.CalMagnitude();
		int subdivision = UnityEngine.Mathf.RoundToInt(magnitude);
		this.normalizedPath_ = SplineV.Normalize(this.originalPath_, subdivision, SPLINESCALERATE_);
		magnitude = this.normalizedPath_.GetMagnitude();
	}

	public virtual Vector3 GetVelocity()
	{
		return this.curVelocity_;
	}

	public virtual void SetPause(bool isPause)
	{
		isPause_ = isPause;
	}
	
	public virtual void Start()
	{
		this.shipModelPos_ = this.shipModel.localPosition;
		this.shipModelRot_ = this.shipModel.localRotation;
		this.shipModelScale_ = this.shipModel.localScale;
		this.originShipY_ = this.transform.localPosition.y;
	}
	
	public virtual void Update()
	{
		if(this.isPause_) return;
		if(this.startTime_ != -1) {
			// MaxSpeed is expectedSpeed_ × 0.003, so 100 gives 0.3 per second; speed_ starts at
			// MaxSpeed, then adds acceleration and is capped there.
			float MaxSpeed = this.expectedSpeed_ * SPEED_RATE * 0.1f;
			if(-1 == speed_) speed_ = MaxSpeed;
			float acceleraion = 0.05f * expectedAcceleration_ * SPEED_RATE * Time.deltaTime;
			speed_ = Mathf.Min(speed_ + acceleraion, MaxSpeed);
			this.distance_ += (speed_ * Time.deltaTime);
			float magnitude = this.normalizedPath_.GetMagnitude();
			float percent = Mathf.Clamp01(this.distance_ / magnitude);
			Vector3 nextPos = new Vector3(0,0,0);
			float distance = Interpolation.Linear(0, magnitude, percent);
			this.targetPos_ = this.normalizedPath_.Sample(distance, SplineV.SampleType.linear);
			nextPos = this.normalizedPath_.Sample(distance + 1.0f, SplineV.SampleType.linear);
			
			// Reaching the path's end time resets distance_, so the ship loops back to the start.
			if(distance >= this.normalizedPath_.endTime) {
				this.distance_ = 0;
			}
			Vector3 forward = nextPos - this.transform.position;
			if(forward.magnitude > 0.01f)
				this.targetRot_ = Quaternion.LookRotation(forward);
					
			// Position and rotation close 5 × deltaTime of the gap per frame, about 8% at 60 fps,
			// so the ship eases behind the sampled point.
			Vector3 olocalPos = Vector3.Lerp(this.transform.position, this.targetPos_, Time.deltaTime * 5f);
			this.transform.position = olocalPos;
			this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.originShipY_, this.transform.localPosition.z);
			this.transform.rotation = Quaternion.Slerp(this.transform.rotation, this.targetRot_, Time.deltaTime * 5f);
		}
		
		this.timeLeft_ -= Time.deltaTime;
		// timeLeft_ starts at 0, so the first unpaused Update samples at once; after that, each
		// second curVelocity_ becomes the displacement since the last sample, before StartBattle
		// too but never while paused.
		if(this.timeLeft_ <= 0) {
			this.curVelocity_ = this.transform.position - this.lastCheckPos_;
			this.curVelocity_ /= (float)UPDATE_INTERVAL;
			this.lastCheckPos_ = this.transform.position;
			this.timeLeft_ = (float)UPDATE_INTERVAL;
		}
	}
}
