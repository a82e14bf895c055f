using UnityEngine;

[System.Serializable]
public class SM_materialAlphaFader : MonoBehaviour {
	
	//How fast the object fades out
	public float fadeSpeed;
	//How visible the object is at the start (also check the shaders alpha)
	public float beginTintAlpha;

	public SM_materialAlphaFader() {
		fadeSpeed = 1;
		beginTintAlpha = 0.5f;
	}
	
	public virtual void Start () {
		
	}
	
	// Update is called once per frame
	public virtual void Update () {
		//Manipulate the tint alpha off the materials shader
		beginTintAlpha -= Time.deltaTime * fadeSpeed;
		// Alpha drops by fadeSpeed per second and RGB stays white. With the defaults it reaches
		// zero after half a second.
		renderer.material.SetColor("_TintColor", new Color(1,1,1,beginTintAlpha));
	}
}
