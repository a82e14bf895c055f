/*
 * Keeps the assigned prefabs, textures and materials referenced while alive; isGlobalLoad makes
 * the object survive scene changes.
 */
using UnityEngine;

public class PreLoadResource : MonoBehaviour {
	
	public bool isGlobalLoad;
	
	public GameObject[] preLoadObjs;
	public Texture[] preLoadTexs;
	public Material[] preLoadMats;
	
	void Awake()
	{
		if (isGlobalLoad)
			GameObject.DontDestroyOnLoad(gameObject);
	}
}
