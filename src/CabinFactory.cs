/*
 * Builds the 3D objects and icons for cabins from prefabs in Resources. Each cabin type maps to
 * per-state model paths, and each business cabin name id maps to its own model. Callers get back
 * the CabinBehavior on the new instance, already initialised with the cabin's data. Working cabins
 * and icons look up the name id first and fall back to the type's working model. One instance
 * registers itself in Awake for GetInstance, and it also carries the prop colours, the money
 * effect and the cabin prop prefab.
 */
using System;
using UnityEngine;

[Serializable]
public class CabinFactory : MonoBehaviour
{
	[NonSerialized]
	private static CabinFactory instance_;
	

	public GameObject cabinProp;
	public GameObject makeMoneyEffect;
	public CabinModelPair[] cabinModels;
	public CabinStateObjectPair[] cabinStateModels;
		
	public Color hitPropColor;
	public Color tenacityPropColor;
	public Color criPropColor;
	public Color dodgePropColor;
 	
	public CabinFactory () {
		// Entry i holds type (CabinType)i, and GetStateModels finds it by scanning type_. The
		// closed and open states share one CabinModelPair object.
		cabinStateModels = new CabinStateObjectPair[Enum.GetNames(typeof(CabinType)).Length];
		// The scene's inspector values: each state's prefab under NewCabin/ is named after the
		// behaviour it carries (closed and open: Closed, building: Empty, working: the type's own).
		string[] workingModels = {"Living", "Business", "Military"};
		for (int i = 0; i < cabinStateModels.Length; i++) {
			cabinStateModels[i] = new CabinStateObjectPair();
			cabinStateModels[i].type_ = (CabinType)i;
			cabinStateModels[i].stateObject_ = new CabinStateObject();
			cabinStateModels[i].stateObject_.closed_ = new CabinModelPair();
			cabinStateModels[i].stateObject_.closed_.modelPath = "NewCabin/Closed";
			cabinStateModels[i].stateObject_.open_ = cabinStateModels[i].stateObject_.closed_;
			cabinStateModels[i].stateObject_.building_ = new CabinModelPair();
			cabinStateModels[i].stateObject_.building_.modelPath = "NewCabin/Empty";
			cabinStateModels[i].stateObject_.default_ = new CabinModelPair();
			cabinStateModels[i].stateObject_.default_.modelPath = "NewCabin/" + workingModels[i];
		}
		// The models of the business cabins, cabin names 2001 to 2008: the cabin page's feature button
		// opens the page of the model's name, and the help page finds the fishing cabin by its model.
		string[] businessModels = {CabinID.STORE_ID, CabinID.BAR_ID, CabinID.FISH_ID, CabinID.PRISON_ID,
			CabinID.TAILOR_ID, CabinID.SAILOR_TOKEN_ID, CabinID.SAILOR_ILLUSTRATED_ID, CabinID.ARMAMENT_ID};
		// Ids follow list order, so the store is 2001 and the armament cabin 2008. GetModelObject
		// and GetCabinId search this table linearly.
		cabinModels = new CabinModelPair[businessModels.Length];
		for (int i = 0; i < cabinModels.Length; i++) {
			cabinModels[i] = new CabinModelPair();
			cabinModels[i].id = 2001 + i;
			cabinModels[i].modelName = businessModels[i];
			cabinModels[i].modelPath = "NewCabin/" + businessModels[i];
		}
	}
		 
	public virtual void  Awake ()
	{
		// The last Awake always becomes the instance. A second one is logged as an error but still
		// replaces the first.
		if (instance_) Debug.LogError("Constructor twice!!!");
		instance_ = this;
	}
	
	public static CabinFactory GetInstance () {
		return instance_;
	}
	
	/// <summary>
	/// Picks the prefab from the cabin's state. A closed cabin shows the open model once
	/// IsTurnToBought is true, reset uses the open model, building and upgrading share the building
	/// model, and working goes through the name-id lookup. The prefab's CabinBehavior is
	/// initialised with cabinInfo before it is returned. A null cabinInfo returns null.
	/// </summary>
	public virtual CabinBehavior  GetCabinBehavior (CabinInfo cabinInfo)
	{
		if (cabinInfo == null) {
			return null;
		}
		GameObject obj = null;
		CabinStateObject models = GetStateModels(cabinInfo.GetCabinType());
		CabinState state = (CabinState)cabinInfo.GetState();
		if (state == CabinState.closed) {
				if (cabinInfo.IsTurnToBought()) {
					obj = GameObject.Instantiate(Resources.Load(models.open_.modelPath)) as GameObject;
				} else {
					obj = GameObject.Instantiate(Resources.Load(models.closed_.modelPath)) as GameObject;
				}
		} else if (state == CabinState.reset) {
			obj = GameObject.Instantiate(Resources.Load(models.open_.modelPath)) as GameObject;
		} else if (state == CabinState.building ||
					state == CabinState.upgrading) {
			obj = GameObject.Instantiate(Resources.Load(models.building_.modelPath)) as GameObject;
		} else if (state == CabinState.working) {
			obj = CreateWorkingCabinObject(cabinInfo);
		} 
		
		CabinBehavior behavior = obj.GetComponent("CabinBehavior") as CabinBehavior;
		behavior.Init(cabinInfo);
		
		return behavior;
	}
	
	/// <summary>
	/// The building model is shown only for the last group (groupIndex + 1 equal to the group
	/// count) while the cabin is building or upgrading. Every other case alternates model ids 1 and
	/// 2: group 0 gives 1, group 1 gives 2, and group 2 gives 1 again.
	/// </summary>
	public virtual CabinBehavior  GetLivingCabinBehavior (CabinInfo cabinInfo, int groupIndex)
	{
		CabinStateObject models = GetStateModels(CabinType.living);
		GameObject obj = null;
		if ((CabinState)cabinInfo.GetState() == CabinState.upgrading || 
			(CabinState)cabinInfo.GetState() == CabinState.building) {
			if (groupIndex+1 == CabinManager.GetInstance().GetCabinGroup()) {
				obj = GameObject.Instantiate(Resources.Load(models.building_.modelPath)) as GameObject;
			}
		}
		if (obj == null) {
			int resId = (groupIndex % 2) +1;
			GameObject prefab = GetModelObject(resId);
			// Ids 1 and 2 resolve only if cabinModels holds them; otherwise the living type's
			// working model is loaded.
			if (prefab == null) {
				prefab = Resources.Load(models.default_.modelPath) as GameObject;
			}
			obj = GameObject.Instantiate(prefab) as GameObject;
		}
		
		CabinBehavior behavior = obj.GetComponent("CabinBehavior") as CabinBehavior;
		behavior.Init(cabinInfo);
		
		return behavior;
	}
	
	public virtual CabinBehavior  GetBuildingLivingCabinBehavior (CabinInfo cabinInfo)
	{
		CabinStateObject models = GetStateModels(cabinInfo.GetCabinType());
		GameObject obj = GameObject.Instantiate(Resources.Load(models.building_.modelPath)) as GameObject;
		CabinBehavior behavior = obj.GetComponent("CabinBehavior") as CabinBehavior;
		behavior.Init(cabinInfo);
		return behavior;
	}
	
	/// <summary>
	/// The parent must carry a UISprite. Its atlas is searched for a sprite named like the prefab
	/// chosen for the cabin, and the sprite called default is used when none matches.
	/// </summary>
	public virtual UISprite SetCabinIcon (Transform parent, CabinInfo cabinInfo)
	{
		if (cabinInfo == null) return null;
		int cabinNameId = cabinInfo.GetCabinNameId();
		GameObject targetObj = GetModelObject(cabinNameId);
		if (targetObj == null) {
			CabinStateObject models = GetStateModels(cabinInfo.GetCabinType());
			targetObj = Resources.Load(models.default_.modelPath) as GameObject;
		}
		string targetObjName = targetObj.name; 
		UISprite icon = parent.GetComponent(typeof(UISprite)) as UISprite;
		UIAtlas iconAtlase = icon.atlas;
		UIAtlas.Sprite sprite = iconAtlase.GetSprite(targetObjName);
		if (sprite == null) {
			targetObjName = "default";
			sprite = iconAtlase.GetSprite(targetObjName);
		}
		icon.spriteName = targetObjName;
		icon.GetAtlasSprite();
		icon.MakePixelPerfect();
		return icon;
	}
	
	/// <summary>
	/// Names other than crit, tenacity, dodge and hit fall back to the crit colour.
	/// </summary>
	public virtual Color GetPorpColor (string propName)
	{
		if (propName == "crit") {
			return criPropColor;
		} else if (propName == "tenacity") {
			return tenacityPropColor;
		} else if (propName == "dodge") {
			return dodgePropColor;
		} else if (propName == "hit") {
			return hitPropColor;
		}
		return criPropColor;
	}
	
	public virtual GameObject GetPreCabinProp ()
	{
		return cabinProp;
	}
	
	public virtual GameObject  GetBrand (CabinInfo cabinInfo)
	{
		CabinStateObject models = GetStateModels(cabinInfo.GetCabinType());
		return GameObject.Instantiate(models.brand_) as GameObject;
	}
	
	public virtual GameObject  GetMakeMoney ()
	{
		return makeMoneyEffect;
	}
	
	private GameObject CreateWorkingCabinObject (CabinInfo cabinInfo)
	{
	
		int cabinNameId = cabinInfo.GetCabinNameId();
		GameObject targetObj = GetModelObject(cabinNameId);
		if (targetObj == null) {
			CabinStateObject models = GetStateModels(cabinInfo.GetCabinType());
			targetObj = Resources.Load(models.default_.modelPath) as GameObject;
		}
		return GameObject.Instantiate(targetObj) as GameObject;
	}

	/// <summary>
	/// Returns the first entry whose type matches, or null when the type is missing from
	/// cabinStateModels.
	/// </summary>
	private CabinStateObject GetStateModels (CabinType cabinType)
	{
		foreach (CabinStateObjectPair obj in cabinStateModels)
		{
			if (obj.type_ == cabinType) {
				return obj.stateObject_;
			}
		}
		return null;
	}
	
	public virtual int GetCabinId (string cabinModelName)
	{
		foreach (CabinModelPair pair in cabinModels) {
			if (pair.modelName == cabinModelName) {
				return pair.id;
			}
		}
		return 0;
	}
	
	/// <summary>
	/// Loads the prefab from Resources on each call, and returns null when no entry has the id.
	/// </summary>
	public virtual GameObject GetModelObject (int id)
	{
		foreach (CabinModelPair obj in cabinModels)
		{
			if (obj.id == id) {
				return Resources.Load(obj.modelPath) as GameObject;
			}
		}
		return null;
	}
		
	public virtual void  Main ()
	{
	}
}
