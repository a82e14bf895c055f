/*
 * On Awake, logs and then instantiates the battle manager prefab from Resources.
 */
using UnityEngine;

[System.Serializable]
public class StartUpManager : MonoBehaviour {
	
	public StartUpManager() {
		
	}
	
	public virtual void Awake() {
		Debug.Log("awake start up");
		Object.Instantiate(Resources.Load("WarFare/_BattleManager"));
	}
	
	public virtual void Main() {
	}
}
