/*
 * Moves a marker object to wherever the mouse ray hits a collider. While the left button is held,
 * it spawns the selected prefab there at most once every 0.1 seconds. Space or Up Arrow steps the
 * selection forward and Down Arrow steps it back, wrapping around createThis, and the index is
 * shown in a GUI text.
 */
using UnityEngine;

[System.Serializable]
public class Raycast : MonoBehaviour {

	public GameObject moveThis;
	public RaycastHit hit;
	public GameObject[] createThis;
	public float cooldown;

	public float changeCooldown;
	public int selected;
	public GUIText writeThis;

	private float rndNr;

	public virtual void Start () {
		writeThis.text = selected.ToString();
	}

	public virtual void Update () {
		// Both cooldowns shrink by frame time and only block actions while above zero, so they may
		// end slightly negative.
		if(cooldown > 0){
			cooldown -= Time.deltaTime;
		}
		if(changeCooldown > 0){
			changeCooldown -= Time.deltaTime;	
		}
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		if(Physics.Raycast(ray, out hit)){
			moveThis.transform.position = hit.point;
			if(Input.GetMouseButton(0)){
				if(cooldown <= 0){
					GameObject.Instantiate(createThis[selected],moveThis.transform.position, moveThis.transform.rotation);
					cooldown = .1f;
				}
			}
		}
		if(Input.GetKeyDown("space")){
			if(changeCooldown <= 0){
				selected++;
				if(selected > createThis.Length-1){
				selected = 0;
				}
				writeThis.text = selected.ToString();
				changeCooldown = .1f;
			}
		}
		if(Input.GetKeyDown(KeyCode.UpArrow)){
			if(changeCooldown <= 0){
				selected++;
				if(selected > createThis.Length-1){
					selected = 0;
				}
				writeThis.text = selected.ToString();
				changeCooldown = .1f;
			}
		}
		if(Input.GetKeyDown(KeyCode.DownArrow)){
			if(changeCooldown <= 0){
				selected--;
				if(selected < 0){
					selected = createThis.Length-1;
				}
				writeThis.text = selected.ToString();
				changeCooldown = .1f;
			}
		}
	}
}
