using UnityEngine;

[System.Serializable]
public class SailPaletteController : MonoBehaviour {
	// 包含所了颜色的按钮
	public IdContainer[] colorIds;
	
	/// <summary>
	/// Returns the first button when no id matches; throws if colorIds is empty.
	/// </summary>
	public IdContainer GetColorContainer(int id){
		foreach(IdContainer idContainer in colorIds){
			if(idContainer.id == id)
				return idContainer;
		}
		return colorIds[0];
	}
}
