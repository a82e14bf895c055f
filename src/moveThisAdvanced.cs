/*
 * Gives the object particle-like motion. Start randomises each force and speed around its set
 * value. Update snaps tiny speeds to zero, adds force to speed, damps it, moves the object, then
 * applies an ever-growing gravity pull.
 */
using UnityEngine;

[System.Serializable]
public class moveThisAdvanced : MonoBehaviour {

	public float translationSpeedX;
	public float translationSpeedY;
	public float translationSpeedZ;
	public float translationSpeedXRnd;
	public float translationSpeedYRnd;
	public float translationSpeedZRnd;
	public float forceX;
	public float forceY;
	public float forceZ;
	public float forceXRnd;
	public float forceYRnd;
	public float forceZRnd;
	public float gravity;
	public float dampening;
	private float dampeningTargetAtNextSecond;
	private float dampeningTime;
	public float speedTreshold;
	private float gravityAdd;

	public moveThisAdvanced() {
		translationSpeedY = 1;
		gravity = -10;
		dampening = 1;
		speedTreshold = .001f;
	}

	public virtual void Start () {
		// Each random term spans minus half to plus half of its Rnd value, so forceXRnd 4 shifts
		// forceX by anything from -2 to 2.
		forceX += Random.value * forceXRnd - forceXRnd/2;
		forceY += Random.value * forceYRnd - forceYRnd/2;
		forceZ += Random.value * forceZRnd - forceZRnd/2;
		translationSpeedX += translationSpeedXRnd * Random.value - translationSpeedXRnd/2;
		translationSpeedY += translationSpeedYRnd * Random.value - translationSpeedYRnd/2;
		translationSpeedZ += translationSpeedZRnd * Random.value - translationSpeedZRnd/2;
	}
	
	public virtual void Update () {	
		if(Mathf.Abs(translationSpeedX) < speedTreshold) translationSpeedX = 0;
		if(Mathf.Abs(translationSpeedY) < speedTreshold) translationSpeedY = 0;
		if(Mathf.Abs(translationSpeedZ) < speedTreshold) translationSpeedZ = 0;

		translationSpeedX += Time.deltaTime * forceX;
		translationSpeedY += Time.deltaTime * forceY;
		translationSpeedZ += Time.deltaTime * forceZ;
		
		// dampeningTime keeps growing, so the clamped Lerp weight reaches 1 after one second, and
		// from then on each frame multiplies speed by dampening outright; dampening 1 leaves speed
		// unchanged.
		dampeningTime += Time.deltaTime;
		dampeningTargetAtNextSecond = translationSpeedX * dampening;
		translationSpeedX = Mathf.Lerp(translationSpeedX, dampeningTargetAtNextSecond, dampeningTime);
		
		dampeningTargetAtNextSecond = translationSpeedY * dampening;
		translationSpeedY = Mathf.Lerp(translationSpeedY, dampeningTargetAtNextSecond, dampeningTime);
		
		dampeningTargetAtNextSecond = translationSpeedZ * dampening;
		translationSpeedZ = Mathf.Lerp(translationSpeedZ, dampeningTargetAtNextSecond, dampeningTime);
		
		transform.Translate(new Vector3(translationSpeedX, translationSpeedY, translationSpeedZ) * Time.deltaTime);	
		// gravityAdd builds up without limit and moves the object along its local y, apart from
		// the translation speeds, so with gravity -10 it sinks ever faster.
		gravityAdd += gravity * Time.deltaTime;
		transform.Translate(new Vector3(0, gravityAdd, 0) * Time.deltaTime);
	}
}
