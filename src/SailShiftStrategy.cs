/*
 * Swaps every sail object on the ship for a model from CreateEquipModel and cycles through the
 * models when there are fewer models than sails. The new objects replace sailObjs_, and the
 * transforms returned by ReplaceEquip are returned as an array.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SailShiftStrategy : EquipShiftStrategy {
	
	public SailShiftStrategy(){}
	
	public override Transform[] Replace(){
		var equipKind = equipType_.kind_;
		var equipKindStr = equipKind.ToString();
		
		var equipPrefabs = EquipTypeFactory.GetInstance().CreateEquipModel(equipType_);
		
		var shipEquipObjs = shipController_.sailObjs_;
		var newSailObjs = new GameObject[shipEquipObjs.Length];
		var retArray = new List<Transform>();
		
		for(int n = 0; n < shipEquipObjs.Length; n ++){
			var shipSail = shipEquipObjs[n];
			
			// The modulo cycles through the models. For example, 3 sails and 2 models use models
			// 0, 1 and 0.
			var equipPrefab = equipPrefabs[n % equipPrefabs.Length];
			var sailPosition = shipSail.transform;
			
			retArray.Add(ReplaceEquip(equipKindStr, equipPrefab, sailPosition));
			newSailObjs[n] = equipPrefab;
		}
		shipController_.sailObjs_ = newSailObjs;
		Transform[] result = new Transform[retArray.Count];
		retArray.CopyTo(result, 0);
		return result;
	}
}
