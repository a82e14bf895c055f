/*
 * Swaps every cannon on both sides of the ship for a new model of the strategy's equipment type.
 * The new objects are written back into the controller's left and right cannon arrays, and the new
 * transforms are returned with the left side first.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class CannonShiftStrategy : EquipShiftStrategy {
	
	
	public CannonShiftStrategy() {
		
	}
	
	
	public override Transform[] Replace() {
		var meshList = new List<Transform>();
		var cannonObjLefts = EstablishForts(shipController_.leftCannonObjs_, meshList);
		shipController_.leftCannonObjs_ = cannonObjLefts;
		var cannonObjRights = EstablishForts(shipController_.rightCannonObjs_, meshList);
		shipController_.rightCannonObjs_ = cannonObjRights;
		var meshs = new Transform[meshList.Count];
		meshList.CopyTo(meshs, 0);
		return meshs;
	}
	
	/// <summary>
	/// Builds one new cannon for each old one, index by index, so order and names carry over.
	/// ReplaceEquip destroys each old object.
	/// </summary>
	private GameObject[] EstablishForts(GameObject[] cannonObjs, List<Transform> resultList) {
		var gameObjs = new GameObject[cannonObjs.Length];
		for (var i = 0; i < cannonObjs.Length; ++i) {
			var originName = cannonObjs[i].name;
			var cannonObj = EquipTypeFactory.GetInstance().CreateEquipModel(equipType_)[0];
			resultList.Add(ReplaceEquip(originName, cannonObj, cannonObjs[i].transform));
			gameObjs[i] = cannonObj;
		}
		return gameObjs;
	}

}
