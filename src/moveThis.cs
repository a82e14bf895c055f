/*
 * Each frame the object moves in its local space at the per-axis speeds, one unit per second
 * upward by default.
 */
using UnityEngine;

[System.Serializable]
public class moveThis : MonoBehaviour {

	public float translationSpeedX;
	public float translationSpeedY;
	public float translationSpeedZ;

	public moveThis() {
		translationSpeedY = 1;
	}

	public virtual void Update () {
		transform.Translate(new Vector3(translationSpeedX, translationSpeedY, translationSpeedZ) * Time.deltaTime);
	}
}
