/*
 * Scene singleton holding two colour palettes that other code reads by index through GetInstance.
 * Awake registers the instance.
 */
using UnityEngine;

[System.Serializable]
public class SailColorFactory : MonoBehaviour {
	[System.NonSerialized]
	private static SailColorFactory instance_;
	
	public Color[] meshColors;
	
	public Color[] logoColors;
	
	public SailColorFactory() {
		
	}
	
	static SailColorFactory() {
	}
	
	public virtual void Awake() {
		if (instance_) {
			Debug.LogError("Constructor twice!!!");
		}
		instance_ = this;
	}
	
	public static SailColorFactory GetInstance() {
		return instance_;
	}
	
	// 根据ID返回给渲染查询的核对颜色
	public virtual Color GetLogoColor(int id) {
		// Ids out of range fall back to entry 0, so id -1 or id 5 with five colours returns
		// logoColors[0]. An empty array throws.
		if (id >= 0 && id < logoColors.Length) {
			return logoColors[id];
		}
		return logoColors[0];
	}
	
	public virtual Color GetMeshColor(int id) {
		if (id >= 0 && id < meshColors.Length) {
			return meshColors[id];
		}
		return meshColors[0];
	}
	
	public virtual void Main() {
		
	}
}
