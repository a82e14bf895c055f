/*
 * Loads the model type's prefab from Resources and instantiates it. The base workshop returns a
 * one-element array, and RefineOne takes that element.
 */
using UnityEngine;

[System.Serializable]
public class EquipModelWorkshop {

	public EquipModelWorkshop() {
		
	}
	
	public virtual GameObject[] Refine(EquipModelType modelType) {
		GameObject[] gameObjs = new GameObject[1]{(GameObject)Object.Instantiate(Resources.Load(modelType.modelPath))};
		return gameObjs;
	}
	
	public virtual GameObject RefineOne(EquipModelType modelType) {
		return this.Refine(modelType)[0];
	}
}
