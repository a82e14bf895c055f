/*
 * Replaces one ship part, the statue or the stern, with a new model of the strategy's equipment
 * type. It finds the current object on the ship controller, puts the new one in its place and
 * writes the new object back to the matching controller field.
 */
using UnityEngine;

[System.Serializable]
public class NormalShiftStrategy : EquipShiftStrategy {
	
	public NormalShiftStrategy() {
		
	}
	
	
	public override Transform[] Replace() {
		var i = this;
		var equipKind = equipType_.kind_;
		var meshs = new Transform[1];
		var originTransform = i.GetOriginTransform(equipKind);
		var newObject = EquipTypeFactory.GetInstance().CreateEquipModel(equipType_)[0];
		meshs[0] = ReplaceEquip(originTransform.name, newObject, originTransform);
		// Writing the new object back stops the controller from keeping a reference to the
		// destroyed one.
		i.AssignObj(newObject, equipKind);
		return meshs;
	}
	
	private Transform GetOriginTransform(EquipType equipKind) {
		Transform originTransform = null;
		if (equipKind == EquipType.body) {
			// nothing
		} else if (equipKind == EquipType.statue) {
			originTransform = shipController_.statueObj_.transform;
		} else if (equipKind == EquipType.stern) {
			originTransform = shipController_.sternObj_.transform;
		}
		return originTransform;
	}
	
	private void AssignObj(GameObject newObject, EquipType equipKind) {
		if (equipKind == EquipType.stern) {
			shipController_.sternObj_ = newObject;
		} else if (equipKind == EquipType.statue) {
			shipController_.statueObj_ = newObject;
		}
	}
}
