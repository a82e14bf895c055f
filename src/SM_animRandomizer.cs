using UnityEngine;

[System.Serializable]
public class SM_animRandomizer : MonoBehaviour {
	
	//You can put all your animation clips that are available here
	//Add new clips to the array in the inspector!
	public AnimationClip[] animList;
	//Actual Animation Clip that has been selected as default animation
	public AnimationClip actualAnim;
	//Animation Speed Params
	public float minSpeed;
	public float maxSpeed;
	
	//Default Values
	public SM_animRandomizer() {
		minSpeed = 0.7f;
		maxSpeed = 1.5f;
	}
	
	/// <summary>
	/// Random.Range with ints excludes the upper bound, so the index stays from 0 to
	/// animList.Length-1. The float overload used for speed includes both ends.
	/// </summary>
	public virtual void Start () {
		//Gets a random int value from 0 to the Total Count of Animation Clips in the array
		float ranMyFloat = Mathf.Round(Random.Range(0,animList.Length));
		//Uses the ranMyFloat to get a random clip in the array from the inspector value
		actualAnim = animList[(int)ranMyFloat];
		//Sets the animClip to the chosen animation out of the array
		animation.Play(actualAnim.name);
		//Also random Speed for that animation
		animation[actualAnim.name].speed = Random.Range(minSpeed,maxSpeed);
	}
}
