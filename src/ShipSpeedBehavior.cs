/*
 * Changes a ship's expected speed when it passes trigger colliders, sending SetShipExpectSpeed to
 * its own object, as MyTraceRoute handles. Triggers are ignored until AssignStartCheck arrives
 * from route setup.
 */
using System;
using UnityEngine;


[Serializable]
public class ShipSpeedBehavior : MonoBehaviour {

	// Properties
	public int maxExpectSpeed = 45;
	public int averageExpectSpeed = 32;
	public int minExpectSpeed = 25;

	[NonSerialized]
	private const string TAG_SHIPSPEED = "ship_speed";
	
	[NonSerialized]
	private const string NAME_BACK = "Back";
	
	[NonSerialized]
	private const string NAME_MIDDLE = "Middle";
	
	[NonSerialized]
	private const string NAME_FORWARD = "Forward";

	private bool isStart_ = false;
	
	public virtual void Start ()
	{

	}
	
	// Update is called once per frame
	public virtual void Update ()
	{

	}

	public virtual void AssignStartCheck() {
		isStart_ = true;
	}
	
	public virtual void OnTriggerEnter(Collider collision)
	{
		if(isStart_ == false) {
			return;
		}
		
		TriggerHandle(collision);
		
		// Unlike Back and Forward, Middle is matched by name alone, with no tag check.
		if(collision.transform.name == NAME_MIDDLE) {
			
			// 70% of the time a random speed is picked; with the defaults the integer ranges give
			// 30 to 34 on the low side or 31 to 40 on the high side.
			if(UnityEngine.Random.value> 0.3f) {
				
				int speed = 0;
				
				if(UnityEngine.Random.value <= 0.5f) {
					speed = minExpectSpeed + UnityEngine.Random.Range(5, 10);
				} else {
					speed = maxExpectSpeed - UnityEngine.Random.Range(5, 15);
				}
				
				gameObject.SendMessage("SetShipExpectSpeed", speed, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	void TriggerHandle(Collider collision) {
		// Back raises the ship to its maximum speed and Forward lowers it to its minimum.
		if(collision.gameObject.CompareTag(TAG_SHIPSPEED)) {
			if(collision.transform.name == NAME_BACK) {
				gameObject.SendMessage("SetShipExpectSpeed", maxExpectSpeed, SendMessageOptions.DontRequireReceiver);
			} else if(collision.transform.name == NAME_FORWARD) {
				gameObject.SendMessage("SetShipExpectSpeed", minExpectSpeed, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
