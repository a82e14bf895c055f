using UnityEngine;

public class TextureAnimation : MonoBehaviour
{
	public Texture[] textures;
	public float framesPerSecond;

	// Use this for initialization
	private Material mat_;
	public void Start()
	{
		mat_ = transform.renderer.material;
		mat_.mainTexture = textures[0];

		transform.renderer.material = mat_;
	}
	
	// Update is called once per frame
	public void Update () {
		// With 10 frames per second, 2.35 seconds in gives frame 23, and modulo 8 textures that is
		// frame 7.
		int index = (int)( Time.time * framesPerSecond );
		index %= textures.Length;
		mat_.mainTexture = textures[index];
	}
}
