/*
 * Builds sail game objects from a sail type that holds one or more inner sail models. For each
 * inner model the prefab is instantiated. When matPath is set, its SailBehavior gets a new
 * material built from matPath; otherwise it keeps instanced copies of the prefab's own materials.
 * Refine builds every inner model, RefineOne only the first, and RefineOneForUI the first, in UI
 * mode, using the default sail type's prefab.
 */
using UnityEngine;

[System.Serializable]
public class SailModelWorkshop : EquipModelWorkshop {
	
	public SailModelWorkshop() {
		
	}
	
	public override GameObject[] Refine(EquipModelType modelType) {
		var i = this;
		// The cast throws for a type that is not a SailEquipModelType, so only sail kinds belong
		// in this workshop.
		var sailEquipModelType = (SailEquipModelType)modelType;
		var gameObjs = new GameObject[sailEquipModelType.sailModels.Length];
		int j = 0;
		foreach (SailInnerType sailModel in sailEquipModelType.sailModels) {
			GameObject gameObj = null;
			if (sailModel.matPath != null && sailModel.matPath != string.Empty) {
				Debug.Log(modelType.typeId_ + "refine the sail " + sailModel.matPath);
				gameObj = i.RefineMat(sailModel, false);
			} else {
				gameObj = i.CopyMat(sailModel, false);
			}
			gameObjs[j++] = gameObj;
		}
		return gameObjs;
	}
	
	public override GameObject RefineOne(EquipModelType modelType) {
		var i = this;
		var sailEquipModelType = (SailEquipModelType)modelType;
		var sailModel = sailEquipModelType.sailModels[0];
		GameObject gameObj = null;
		if (sailModel.matPath != null && sailModel.matPath != string.Empty) {
			Debug.Log(modelType.typeId_ + "refine the sail " + sailModel.matPath);
			gameObj = i.RefineMat(sailModel, false);
		} else {
			gameObj = i.CopyMat(sailModel, false);
		}
		return gameObj;
	}
	
	public virtual GameObject RefineOneForUI(EquipModelType modelType) {
		var i = this;
		var sailEquipModelType = (SailEquipModelType)modelType;
		var sailModel = sailEquipModelType.sailModels[0];
		GameObject gameObj = null;
		var equipType = EquipTypeFactory.GetInstance().GetDefaultSailEquipType();
		var defaultSailModel = equipType.sailModels[0];
		var origPath = sailModel.modelPath_;
		// Points the shared inner model at the default sail's prefab for this one build, then
		// restores its own path afterwards.
		sailModel.modelPath_ = defaultSailModel.modelPath_;
		if (sailModel.matPath != null && sailModel.matPath != string.Empty) {
			Debug.Log(modelType.typeId_ + "refine the sail " + sailModel.matPath);
			gameObj = i.RefineMat(sailModel, true);
		} else {
			gameObj = i.CopyMat(sailModel, true);
		}
		sailModel.modelPath_ = origPath;
		return gameObj;
	}
	
	private GameObject RefineMat(SailInnerType sailModel, bool isForUI) {
		GameObject gameObj = (GameObject)Object.Instantiate(Resources.Load(sailModel.modelPath_));
		var sailBehavior = gameObj.GetComponent<SailBehavior>();
		sailBehavior.Replace(sailModel, isForUI);
		return gameObj;
	}
	
	private GameObject CopyMat(SailInnerType sailModel, bool isForUI) {
		GameObject gameObj = (GameObject)Object.Instantiate(Resources.Load(sailModel.modelPath_));
		var sailBehavior = gameObj.GetComponent<SailBehavior>();
		sailBehavior.CopyMats();
		return gameObj;
	}
}
