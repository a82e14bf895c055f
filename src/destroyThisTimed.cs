/*
 * Destroys its own GameObject destroyTime seconds after Start, five seconds by default.
 */
using UnityEngine;

[System.Serializable]
public class destroyThisTimed : MonoBehaviour {
	public float destroyTime;

	public destroyThisTimed() {
		destroyTime = 5;
	}

	public virtual void Start () {
		GameObject.Destroy(gameObject,destroyTime);
	}
	
	public virtual void Update () {
	}
}
