/*
 * Holds a ship's equipment objects and the model type recorded for each equipment kind. On Awake
 * it reads EquipTypeProps, swaps in the sail model and records the statue, stern, flag and cannon
 * types without replacing them. ShiftEquip chooses a replace strategy by kind, runs it and then
 * records the new type. Sail texture changes go to the SailBehavior on each sail object, and
 * colour, alpha and destruction apply to the materials in materialMap_.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ShipController : MonoBehaviour {
	
	public GameObject sternObj_;
	public GameObject statueObj_;
	public GameObject[] flagObjs_;
	public GameObject[] sailObjs_;
	public GameObject[] leftCannonObjs_;
	public GameObject[] rightCannonObjs_;
	
	// 可以切换的装备模型.
	// 旗，船头，战旗，船帆
	// 船体
	
	private EquipTypeProps originEquipProps_;
	
	// 没给equipType clone过。
	private Dictionary<EquipType, EquipModelType> equipModelTypeMap_;
	// 同上
	private ShipInfo shipInfo_;
	
	// 对transform来说，只有在用全局坐标的时候，才有效
	private Dictionary<Transform, Material[]> materialMap_;
	
	public ShipController(){
		equipModelTypeMap_ = new Dictionary<EquipType, EquipModelType>();
		materialMap_ = new Dictionary<Transform, Material[]>();
	}
	
	public void Awake(){
		Debug.Log("ship awake");
		originEquipProps_ = gameObject.GetComponent<EquipTypeProps>();
		
		
		// Only the sail goes through ShiftEquip here, which replaces its objects. The other kinds
		// are just recorded.
		var sailEquipType = EquipTypeFactory.GetInstance().GetSailEquipType(originEquipProps_.sailModelType_);
		ShiftEquip(sailEquipType);
		equipModelTypeMap_[EquipType.statue] = EquipTypeFactory.GetInstance().GetStatueEquipType(originEquipProps_.statueModelType_);
		
		equipModelTypeMap_[EquipType.stern] = EquipTypeFactory.GetInstance().GetSternEquipType(originEquipProps_.sternModelType_);
		
		equipModelTypeMap_[EquipType.flag] = EquipTypeFactory.GetInstance().GetFlagEquipType(originEquipProps_.flagModelType_);
		
		equipModelTypeMap_[EquipType.cannon] = EquipTypeFactory.GetInstance().GetCannonEquipType(originEquipProps_.cannonModelType_);
	}
	
	// 将船的装备替掉
	public Transform[] ShiftEquip(EquipModelType equipModelType){
		// A null type returns null and records nothing.
		if(equipModelType == null)
			return null;
		var shiftStrategy = GetShiftStrategy(equipModelType);
		var equipTransform = shiftStrategy.Replace();
		
		// Recorded after Replace, so GetEquipType reports the model now on the ship.
		equipModelTypeMap_[equipModelType.kind_] = equipModelType;
		return equipTransform;
	}
	
	// 将船的帆材质拿掉
	public void ShiftSailTex(Texture baseTex, Texture tex){
		// 底色和贴图
		SailBehavior sailBehavior = null;
		// A null texture reverts every sail. Otherwise every sail gets the base texture and the
		// texture.
		if(tex == null){
			foreach(GameObject sailObj in sailObjs_){
				sailBehavior = sailObj.GetComponent("SailBehavior") as SailBehavior;
				sailBehavior.Revert();
			}
			return ;
		}
		foreach(GameObject sailObj in sailObjs_){
			sailBehavior = sailObj.GetComponent("SailBehavior") as SailBehavior;
			sailBehavior.SetTexture(baseTex, tex);
		}
	}
	
	public EquipModelType GetEquipType(EquipType equipKind){
		// Indexing a Dictionary throws KeyNotFoundException for a kind that was never recorded.
		return equipModelTypeMap_[equipKind];
	}
	
	public void SetSailColor(Color color){
		foreach(Material[] mats in materialMap_.Values){
			foreach(var mat in mats){
				mat.color = color;
			}
		}
	}
	
	public void SetSailAlpha(float alpha){
		foreach(Material[] mats in materialMap_.Values){
			foreach(var mat in mats){
				var color = mat.color;
				// Changes only alpha and keeps the existing RGB.
				color.a = alpha;
				mat.color = color;
			}
		}
	}
	
	public void OnDestroy(){
		foreach(Material[] mats in materialMap_.Values){
			foreach(var mat in mats){
				// The materials in the map are destroyed along with the ship.
				DestroyImmediate(mat);
			}
		}
	}
	
	private EquipShiftStrategy GetShiftStrategy(EquipModelType equipModelType){
		EquipShiftStrategy equipShiftStrategy = null;
		var kind = equipModelType.kind_;
		// Cannons, sails and flags each get their own strategy, and every other kind uses
		// NormalShiftStrategy.
		if(kind == EquipType.cannon){
			equipShiftStrategy = new CannonShiftStrategy();
		}else if(kind == EquipType.sail){
			equipShiftStrategy = new SailShiftStrategy();
		}else if(kind == EquipType.flag) {
			equipShiftStrategy = new MultipleSiftStrategy();
		}else{
			equipShiftStrategy = new NormalShiftStrategy();
		}
		// The strategy is given this controller and the type before Replace is called on it.
		equipShiftStrategy.Init(this, equipModelType);
		return equipShiftStrategy;
	}
}
