/*
 * Schedules its own GameObject's destruction at Start, destroyTime seconds later, five by default.
 */
using UnityEngine;

[System.Serializable]
public class SM_destroyThisTimed : MonoBehaviour {
	
	public float destroyTime;

	public SM_destroyThisTimed() {
		destroyTime = 5;
	}
	
	public virtual void Start () {
		GameObject.Destroy(gameObject, destroyTime);
	}
	
	public virtual void Update () {
	}
}
