/*
 * Replaces every flag object on the ship with a fresh model of the strategy's equipment type. The
 * new objects are stored back in the controller's flag array, and their transforms are returned in
 * the same order.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MultipleSiftStrategy : EquipShiftStrategy {
	
	public MultipleSiftStrategy() {
		
	}
	
	
	public override Transform[] Replace() {
		var equipKind = equipType_.kind_;
		// Each new flag is named after the equipment kind's enum name, not after the old object's
		// name.
		var originKind = equipKind.ToString();
		var meshList = new List<Transform>();
		var flags = new GameObject[shipController_.flagObjs_.Length];
		for (var i = 0; i < shipController_.flagObjs_.Length; ++i) {
			var flagObj = shipController_.flagObjs_[i];
			var originTransform = flagObj.transform;
			var flag = EquipTypeFactory.GetInstance().CreateEquipModel(equipType_)[0];
			meshList.Add(ReplaceEquip(originKind, flag, originTransform));
			flags[i] = flag;
		}
		shipController_.flagObjs_ = flags;
		var meshs = new Transform[meshList.Count];
		meshList.CopyTo(meshs, 0);
		return meshs;
	}
	
}
