/*
 * The material's _AllPower is driven down from startStr at speed times startStr per second, so the
 * defaults 2 and 3 reach zero after a third of a second.
 */
using UnityEngine;

[System.Serializable]
public class SM_TransRimShaderFader : MonoBehaviour {
	public float startStr;
	public float speed;
	private float timeGoes;
	private float currStr;
	
	public SM_TransRimShaderFader() {
		startStr = 2;
		speed = 3;
	}
	
	public virtual void Update () {
		timeGoes += Time.deltaTime * speed * startStr;
		currStr = startStr - timeGoes;
		renderer.material.SetFloat("_AllPower", currStr);
	}
}
