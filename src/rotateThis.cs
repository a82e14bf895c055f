/*
 * Each frame the object spins about its local axes at the per-axis speeds in degrees per second, a
 * quarter turn per second on x by default.
 */
using UnityEngine;

[System.Serializable]
public class rotateThis : MonoBehaviour {

	public float rotationSpeedX;
	public float rotationSpeedY;
	public float rotationSpeedZ;
	public Vector3 rotationVector;

	public rotateThis() {
		rotationSpeedX = 90;
		rotationVector = new Vector3(rotationSpeedX,rotationSpeedY,rotationSpeedZ); 
	}

	public virtual void Update () {
		transform.Rotate(new Vector3(rotationSpeedX, rotationSpeedY, rotationSpeedZ) * Time.deltaTime);
	}
}
