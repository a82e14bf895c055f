using UnityEngine;

[System.Serializable]
public class SailPaletteController : MonoBehaviour {
	// 包含所了颜色的按钮
	public IdContainer[] colorIds;
	
	/// <summary>
	/// The inspector's defaults: the colour buttons hold the colour ids in order.
	/// </summary>
	public virtual void Reset(){
		for(int i = 0; i < colorIds.Length; i++)
			colorIds[i].id = i;
	}
	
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
