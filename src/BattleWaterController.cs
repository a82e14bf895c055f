using UnityEngine;

[System.Serializable]
public class BattleWaterController : MonoBehaviour {
	/// <summary>
	/// Scroll speed along the local x axis in units per second. A negative value scrolls the other
	/// way.
	/// </summary>
	public float waterSpeed_;

	public virtual void Start () {
	}

	// Update is called once per frame
	public virtual void Update () {
		// waterMove -------------
		transform.Translate(waterSpeed_*Time.deltaTime, 0, 0);
		// waterMove -------------
	}
}
