/*
 * Once delay seconds (2 by default) of Updates have passed, activateThis and all its children are
 * activated, again on each later frame.
 */
using UnityEngine;

[System.Serializable]
public class activateWithDelay : MonoBehaviour {

	public GameObject activateThis;
	public float delay;
	private float delayTime;

	public activateWithDelay() {
		delay = 2;
	}
	
	public virtual void Update () {
		delayTime += Time.deltaTime;
		if(delayTime > delay){
			activateThis.SetActiveRecursively(true);
		}
	}
}
