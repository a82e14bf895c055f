/*
 * Base for strategies that swap pieces of a ship's equipment. Init must run first to bind the ship
 * controller, its transform and the new equipment type. A subclass's Replace then builds the new
 * models and calls ReplaceEquip to put each one where the old piece was.
 */
using UnityEngine;

[System.Serializable]
public class EquipShiftStrategy {
	
	public ShipController shipController_;
	public Transform transform_;
	public EquipModelType equipType_;
	
	public EquipShiftStrategy() {
		
	}
	
	public virtual void Init(ShipController shipController, EquipModelType equipType) { 
		this.shipController_ = shipController;
		this.transform_ = shipController.transform;
		this.equipType_ = equipType;
	}
	
	/// <summary>
	/// Parents the new object to the ship's root transform, then copies the old piece's local
	/// position, rotation and scale, so the values are taken relative to the ship. It then takes
	/// the given name, and the old object is destroyed.
	/// </summary>
	protected virtual Transform ReplaceEquip(string originName, GameObject newObject, Transform originTransform) {
		var position = originTransform.localPosition;
		var localScale = originTransform.localScale;
		var localRotation = originTransform.localRotation;
		var trans = newObject.transform;
		trans.parent = this.transform_;
		trans.localPosition = position;
		trans.localRotation = localRotation;
		trans.localScale = localScale;
		trans.name = originName;
		Object.Destroy(originTransform.gameObject);
		return trans;
	}
	
	/// <summary>
	/// The base version only logs an error and returns null, so subclasses must override it.
	/// </summary>
	public virtual Transform[] Replace() {
		Debug.LogError("do not use it directly");
		return null;
	}
}
