using UnityEngine;

[System.Serializable]
public class SM_animSpeedRandomizer : MonoBehaviour {
	
	//Used for manipulating that animation speed
	public float minSpeed;
	public float maxSpeed;
	
	//Default values
	public SM_animSpeedRandomizer() {
		minSpeed = 0.7f;
		maxSpeed = 1.5f;
	}
	
	/// <summary>
	/// Only the default clip's speed is randomized, from 0.7 to 1.5 by default.
	/// </summary>
	public virtual void Start () {
		//This will randomize the speed that the animation is playing
		animation[animation.clip.name].speed = Random.Range(minSpeed,maxSpeed);
	}
}
