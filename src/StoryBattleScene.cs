using UnityEngine;

/// <summary>
/// Placeholder behaviour with empty Start and Update; it does nothing each frame.
/// </summary>
[System.Serializable]
public class StoryBattleScene : MonoBehaviour {

	public StoryBattleScene() {

	}
	
	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}

	public virtual void Main() {
		
	}
}
