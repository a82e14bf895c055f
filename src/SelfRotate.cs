/*
 * Spins its object every frame by adding offset to the local Euler angles, z first, then y, then
 * x. The rate is per frame, not per second, so the speed follows the frame rate.
 */
using UnityEngine;

[System.Serializable]
public class SelfRotate : MonoBehaviour {
	
	public Vector3 offset;

	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
		Vector3 angles = transform.localEulerAngles;
		angles.z = transform.localEulerAngles.z + offset.z;
		transform.localEulerAngles = angles;
		angles = transform.localEulerAngles;
		angles.y = transform.localEulerAngles.y + offset.y;
		transform.localEulerAngles = angles;
		angles = transform.localEulerAngles;
		angles.x = transform.localEulerAngles.x + offset.x;
		transform.localEulerAngles = angles;
	}

	public virtual void Main() {
		
	}
}
