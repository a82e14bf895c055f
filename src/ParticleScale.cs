/*
 * At Start, the attached legacy particle emitter's sizes and velocities are multiplied once by
 * particleScale, whose default of 1 leaves the emitter unchanged.
 */
using UnityEngine;

[System.Serializable]
public class ParticleScale : MonoBehaviour {


	public float particleScale;

	public ParticleScale() {
		particleScale = 1;
	}

	public virtual void Start () {
		particleEmitter.minSize *= particleScale;
		particleEmitter.maxSize *= particleScale;
		particleEmitter.worldVelocity *= particleScale;
		particleEmitter.localVelocity *= particleScale;
		particleEmitter.rndVelocity *= particleScale;
		particleEmitter.angularVelocity *= particleScale;
		particleEmitter.rndAngularVelocity *= particleScale;
	}
	
	public virtual void Update () {
	}
}
