using UnityEngine;

[System.Serializable]
public class SM_UVScroller : MonoBehaviour {

	public int targetMaterialSlot;
	public float speedY;
	public float speedX;
	float timeWentX;
	float timeWentY;
	
	public SM_UVScroller() {
		speedY = 0.5f;
	}
	
	public virtual void Start () {
		
	}
	
	public virtual void Update () {
		//Get time that has passed
		timeWentY += Time.deltaTime * speedY;
		// Offsets accumulate without wrapping; by default the texture scrolls half a UV unit per
		// second vertically.
		timeWentX += Time.deltaTime * speedX;
		
		//Offset UV on the target material and slot!
		renderer.materials[targetMaterialSlot].SetTextureOffset("_MainTex", new Vector2(timeWentX, timeWentY));
	}
}
