/*
 * Drives a ship along a route of points at a speed that ramps up to a tenth of its expected speed,
 * with a sine-wave sway. InitRoute builds a spline from the points and starts movement two seconds
 * later. Each Update then moves a target point along the spline and eases the ship's position and
 * rotation toward it. ShipSpeedBehavior sends SetShipExpectSpeed to change the expected speed.
 */
using System;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core.Easing;
using UnityEngine;

using Debug = UnityEngine.Debug;

[Serializable]
public class MyTraceRoute : MonoBehaviour {
	private Vector2 offset_;
	/// <summary>
	/// Path units per spline time unit when keys are spaced by distance.
	/// </summary>
	private static float SPLINESCALERATE_ = 20;
	
	public float expectedSpeed_ ;
	public float expectedAcceleration_ ;

	private Vector3 targetPos_;
	private Quaternion targetRot_;
	private float startTime_;

	private float speed_ ;
	private float distance_;
	

	private SplineV originalPath_ ;
	
	
	private SplineV normalizedPath_ ;

	/// <summary>
	/// -1 keeps Update from moving the ship until InitRoute has run.
	/// </summary>
	public MyTraceRoute() {
		startTime_ = -1;
	}

	public virtual void InitRoute(List<Vector3> points) {
		targetPos_ = gameObject.transform.position;
		targetRot_ = gameObject.transform.rotation;

		offset_.x = UnityEngine.Random.Range(0.0f, 10.0f);
		offset_.y = UnityEngine.Random.Range(0.0f, 10.0f);

		originalPath_ = new SplineV();
		normalizedPath_ = new SplineV();

		// Enables trigger handling in a component such as ShipSpeedBehavior.
		gameObject.SendMessage("AssignStartCheck", null, SendMessageOptions.DontRequireReceiver);

		
		for (int i = 0; (i < points.Count); ++i)
		{
			Vector3 point = points[i];
			AddPoint(point);
		}
		RebuildPath();

		// An empty points list throws on points[0].
		startTime_ = Time.time + 2;
		transform.position = points[0];
	}

	public virtual void SetShipExpectSpeed(int speed)
	{
		expectedSpeed_ = speed;
	}

	/// <summary>
	/// Points are flattened to a height of 0.05, and each key's time grows by segment length / 20,
	/// so points 40 units apart are 2 time units apart.
	/// </summary>
	private void AddPoint(Vector3 point) {
		point.y = 0.05f;

		var isvalid = originalPath_.isValid;

		if (isvalid) {
			originalPath_.AddKey(originalPath_.endTime + (point - originalPath_.end).magnitude/SPLINESCALERATE_, point);
		} else {
			originalPath_.AddKey(0, point);
		}
	}

	private void RebuildPath() {
		float distance = originalPath_.GetMagnitude();
		// Sample resolution is about one sample per unit of path length.
		int resolution = Mathf.RoundToInt(distance);
		normalizedPath_ = SplineV.Normalize(originalPath_, resolution, SPLINESCALERATE_);

		distance = normalizedPath_.GetMagnitude();
	}

	public virtual void Start () {
	}


	public virtual void Update () {
		// Random phases from InitRoute keep ships out of step; the sway peaks at 0.75° about x and
		// 1.5° about z.
		Vector3 wave = new Vector3 ((Mathf.Sin (offset_.x + (Time.time * 0.7326f)) * 0.75f), 
		                           0, 
		                            (Mathf.Sin(offset_.y + (Time.time * 1.2265f)) * 1.5f));
		
		Quaternion waveRot = Quaternion.Euler(wave);

		if(startTime_ != -1 && startTime_ < Time.time) {
			//the start route speed is 0 ; then step by step increase the speed ;
			var targetspeed = expectedSpeed_ * 0.1f;
			// Expected speed 32 caps speed at 3.2; an acceleration of 20 adds 1 per second, so the
			// cap is reached after about 3.2 seconds.
			var acce = 0.05f * expectedAcceleration_ * Time.deltaTime;
			speed_ = Mathf.Min(speed_ + acce, targetspeed);
			distance_ += speed_ * Time.deltaTime;

			float magnitude = normalizedPath_.GetMagnitude();

			float normalizedDistance = Mathf.Clamp01(distance_/magnitude);

			Vector3 point1;
			
			float time = Interpolation.Linear(0, magnitude, normalizedDistance);
			
			targetPos_ = normalizedPath_.Sample(time, SplineV.SampleType.Absolute) ;
			// A point one time unit further on gives the heading.
			point1 = normalizedPath_.Sample(time + 1, SplineV.SampleType.Absolute);
			
				
			Debug.Log(time + " the route is finished " + normalizedPath_.endTime);

			// Reaching the spline's end resets distance so the ship starts the route again.
			if(time >= normalizedPath_.endTime) {
				distance_ = 0;
			}
			Vector3 velocity;
			velocity = point1 - transform.position;
			// Skipped for near-zero vectors so the heading is never taken from a zero-length
			// direction.
			if(velocity.magnitude > 0.01f) {
			    targetRot_ = Quaternion.LookRotation(velocity);
			} 
		} else {
			speed_ = 0;
			distance_ = 0;
		} 
		
		// Moves about 8% of the remaining gap per frame at 60 fps, smoothing jumps of the target
		// point.
		float distanceFactor = Time.deltaTime * 5;
		
		transform.position = Vector3.Lerp(transform.position, targetPos_, distanceFactor);
		float speedFactor = Time.deltaTime * 5;
		

		transform.rotation = Quaternion.Slerp(transform.rotation, waveRot*targetRot_, speedFactor);
	}
}
