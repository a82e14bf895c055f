/*
 * Scene-wide singleton that maps equipment type ids to configured model types and builds their
 * game objects. Awake registers the instance, and Start fills a dictionary of sail types from the
 * auxiliary sail collections. Lookups search the per-kind arrays and fall back to the array's
 * first entry or to the default sail type. Sail lookups made before Start has run see an empty
 * dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class EquipTypeFactory : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake; GetInstance returns null until a factory has awoken, and the last one to wake
	/// replaces any earlier one.
	/// </summary>
	[System.NonSerialized]
	private static EquipTypeFactory instance_;
	
	public EquipModelType[] bodyEquipTypes_;
	
	public EquipModelType[] flagEquipTypes_;
	
	public EquipModelType[] statueEquipTypes_;
	
	public EquipModelType[] cannonEquipTypes_;
	
	public EquipModelType[] sternEquipTypes_;
	
	public SailEquipModelType defaultSailEquipType_;
	
	public AuxSailTypesCollection[] auxSailTypes_;
	
	private Dictionary<string, SailEquipModelType> sailEquipMap;
	
	public EquipTypeFactory() {
		auxSailTypes_ = new AuxSailTypesCollection[1];
		sailEquipMap = new Dictionary<string, SailEquipModelType>();
	}
	
	/// <summary>
	/// A second factory logs an error but still becomes the registered instance.
	/// </summary>
	public virtual void Awake() {
		if (instance_) {
			Debug.LogError("Constructor twice!!!");
		}
		instance_ = this;
	}
	
	public static EquipTypeFactory GetInstance() {
		return instance_;
	}
	
	/// <summary>
	/// Keys are the typeId_ values; Dictionary.Add throws if two collections share an id.
	/// </summary>
	public virtual void Start() {
		if (this.auxSailTypes_ != null) {
			foreach (AuxSailTypesCollection sailEquipCol in this.auxSailTypes_) {
				foreach (SailEquipModelType sailEquipType in sailEquipCol.sailEquipTypes_) {
					sailEquipMap.Add(sailEquipType.typeId_, sailEquipType);
				}
			}
		}
	}
	
	public virtual SailEquipModelType GetDefaultSailEquipType() {
		return defaultSailEquipType_;
	}
	
	/// <summary>
	/// Returns the first non-null entry whose kind is body. Null entries left by failed id lookups
	/// are skipped.
	/// </summary>
	public virtual EquipModelType FindShipBody(List<EquipModelType> equipModelTypes) {
		for (int i = 0; i < equipModelTypes.Count; ++i) {
			var equipType = equipModelTypes[i];
			if (equipType == null) {
				continue;
			}
			if (equipType.kind_ == EquipType.body) {
				return equipType;
			}
		}
		Debug.Log("body is null");
		return null;
	}
	
	/// <summary>
	/// Expects a JSON array of type id strings, each resolved by GetEquipModelType, so an unknown
	/// id adds a null entry. If no entry is a body, bodyEquipTypes_[0] is appended: two ids that
	/// resolve to no body give three entries.
	/// </summary>
	public virtual EquipModelType[] ParseModelTypes(JsonValue json) {
		List<EquipModelType> equipModelTypes = new List<EquipModelType>();
		var length = json.GetLength();
		for (var i = 0; i < length; ++i) {
			var typeId = json.Get(i).GetString();
			equipModelTypes.Add(GetEquipModelType(typeId));
		}
		if (FindShipBody(equipModelTypes) == null) {
			equipModelTypes.Add(this.bodyEquipTypes_[0]);
		}
		var equipModels = new EquipModelType[equipModelTypes.Count];
		equipModelTypes.CopyTo(equipModels, 0);
		return equipModels;
	}
	
	/**
	return EquipModelType
	*/
	public virtual EquipModelType GetEquipModelType(string typeId) {
		// Searches the body, flag, statue, cannon and stern arrays in that order with no default,
		// so the first array that holds the id wins. Next it tries the sail dictionary, and it
		// returns null on a miss.
		var i = this;
		EquipModelType[][] equipTypes = new EquipModelType[][]{i.bodyEquipTypes_, i.flagEquipTypes_, i.statueEquipTypes_, i.cannonEquipTypes_, i.sternEquipTypes_};
		EquipModelType anyEquipType = null;
		foreach (EquipModelType[] equips in equipTypes) {
			anyEquipType = i.GetEquipTypeConfig(typeId, equips, null);
			if (anyEquipType != null) {
				return anyEquipType;
			}
		}
		SailEquipModelType sailEquipType = null;
		if (sailEquipMap.TryGetValue(typeId, out sailEquipType)) {
			Debug.Log("sail model type is " + typeId);
			return sailEquipType;
		}
		Debug.Log("model type is " + typeId);
		return null;
	}
	
	// 根据获取过来的值 返回给使用者风帆的类型
	public virtual SailEquipModelType GetSailEquipType(string sailType) {
		// An id missing from the dictionary returns defaultSailEquipType_.
		SailEquipModelType sailEquipModelType = null;
		if (!sailEquipMap.TryGetValue(sailType, out sailEquipModelType)) {
			return defaultSailEquipType_;
		}
		return sailEquipModelType;
	}
	
	/// <summary>
	/// The cast throws for a non-sail type. Looks up equipTypeId_ and returns the input itself when
	/// the dictionary has no entry for it.
	/// </summary>
	public virtual SailEquipModelType GetRootSailEquipType(EquipModelType equipModelType) {
		var sailEquipType = (SailEquipModelType) equipModelType;
		SailEquipModelType sailEquipModelType = null;
		if (!sailEquipMap.TryGetValue(sailEquipType.equipTypeId_, out sailEquipModelType)) {
			return sailEquipType;
		}
		return sailEquipModelType;
	}
	
	/// <summary>
	/// Each per-kind getter falls back to the first entry of its array, so an unknown id still
	/// yields a model. The array must not be empty, because index 0 is read before the search.
	/// </summary>
	public virtual EquipModelType GetFlagEquipType(string flagType) {
		var i = this;
		return i.GetEquipTypeConfig(flagType, i.flagEquipTypes_, i.flagEquipTypes_[0]);
	}
	
	public virtual EquipModelType GetStatueEquipType(string statueTypeId) {
		var i = this;
		return i.GetEquipTypeConfig(statueTypeId, i.statueEquipTypes_, i.statueEquipTypes_[0]);
	}
	
	public virtual EquipModelType GetSternEquipType(string sternTypeId) {
		var i = this;
		return i.GetEquipTypeConfig(sternTypeId, i.sternEquipTypes_, i.sternEquipTypes_[0]);
	}
	
	public virtual EquipModelType GetCannonEquipType(string cannonTypeId) {
		var i = this;
		return this.GetEquipTypeConfig(cannonTypeId, i.cannonEquipTypes_, i.cannonEquipTypes_[0]);
	}
	
	public virtual EquipModelType GetBodyEquipType(string bodyTypeId) {
		var i = this;
		return this.GetEquipTypeConfig(bodyTypeId, i.bodyEquipTypes_, i.bodyEquipTypes_[0]);
	}
	
	/// <summary>
	/// Dispatches on the config's kind; a kind not listed here gives null.
	/// </summary>
	public virtual EquipModelType GetEquipModelType(EquipTypeConfig typeConfig) {
		EquipModelType equipModelType = null;
		var equipKind = typeConfig.kind_;
		if (equipKind == EquipType.cannon) {
			equipModelType = GetCannonEquipType(typeConfig.typeId_);
		} else if (equipKind == EquipType.stern) {
			equipModelType = GetSternEquipType(typeConfig.typeId_);
		} else if (equipKind == EquipType.statue) {
			equipModelType = GetStatueEquipType(typeConfig.typeId_);
		} else if (equipKind == EquipType.flag) {
			equipModelType = GetFlagEquipType(typeConfig.typeId_);
		} else if (equipKind == EquipType.body) {
			equipModelType = GetBodyEquipType(typeConfig.typeId_);
		} else if (equipKind == EquipType.sail) {
			equipModelType = GetSailEquipType(typeConfig.typeId_);
		}
		return equipModelType;
	}
	
	/// <summary>
	/// Sail kinds go to the sail workshop, which builds one object per inner sail model. Other
	/// kinds give a single object.
	/// </summary>
	public virtual GameObject[] CreateEquipModel(EquipModelType modelType) {
		EquipModelWorkshop refineShop = null;
		if (modelType.kind_ != EquipType.sail) {
			refineShop = new EquipModelWorkshop();
		} else {
			refineShop = new SailModelWorkshop();
		}
		return refineShop.Refine(modelType);
	}
	
	/// <summary>
	/// Resolves the config, then works like the overload above. Because the getters fall back to
	/// defaults, the model built may not match the requested id.
	/// </summary>
	public virtual GameObject[] CreateEquipModel(EquipTypeConfig typeConfig) {
		var equipModelType = GetEquipModelType(typeConfig);
		EquipModelWorkshop refineShop = null;
		if (equipModelType.kind_ != EquipType.sail) {
			refineShop = new EquipModelWorkshop();
		} else {
			refineShop = new SailModelWorkshop();
		}
		return refineShop.Refine(equipModelType);
	}
	
	/// <summary>
	/// Tries the getters in the order cannon, stern, statue, flag, body, sail. It accepts the first
	/// result whose typeId_ equals the name exactly, since a getter returns a fallback on a miss.
	/// </summary>
	public virtual EquipTypeConfig GetEquipConfig(string typeName) {
		var i = this;
		System.Func<string, EquipModelType>[] equipFunctions = new System.Func<string, EquipModelType>[]{i.GetCannonEquipType, i.GetSternEquipType, i.GetStatueEquipType, i.GetFlagEquipType, i.GetBodyEquipType
				, i.GetSailEquipType};
		EquipType[] equipTypes = new EquipType[]{EquipType.cannon, EquipType.stern, EquipType.statue, EquipType.flag, EquipType.body, EquipType.sail};
		for (int k = 0; k < equipTypes.Length; ++k) {
			var equip = equipFunctions[k](typeName);
			if (equip.typeId_ == typeName) {
				var typeConfig = new EquipTypeConfig();
				typeConfig.Init(equip.typeId_, equipTypes[k]);
				return typeConfig;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Linear search with string Equals; returns defaultType on a miss or for an empty array.
	/// </summary>
	private EquipModelType GetEquipTypeConfig(string id, EquipModelType[] equipTypes, EquipModelType defaultType) {
		foreach (EquipModelType equipType in equipTypes) {
			if (equipType.typeId_.Equals(id)) {
				return equipType;
			}
		}
		return defaultType;
	}
	
	public virtual void Main() {

	}

}
