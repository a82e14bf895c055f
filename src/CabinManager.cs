/*
 * Keeps the ship-interior scene and the cabin data in step. CreateModel instantiates the interior
 * and recounts cabins under construction. The build, upgrade and finish methods change a
 * CabinInfo, adjust the player's building count, and ask ShipInsideController to redraw the cabin
 * and SailorManager its sailors. isLoadinFinished_ is set by CreateModel and cleared by
 * ReleaseModel; while it is false, BuildFinished and ActiveNextCabin update data only. Lookups by
 * index, type and neighbour go to the controller, so CreateModel must have run first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CabinManager {
	
	[NonSerialized]
	public const string RESOURCE_SHIP = "Ship/";
	
	public GameObject activeCabin; //当前展示的cabin
	private ShipInsideController shipInsideController_;
	private bool isLoadinFinished_ = false;
	[NonSerialized]
	private static CabinManager instance_;
	
	
	/// <summary>
	/// Destroys the interior and zeroes the building count; CreateModel rebuilds both.
	/// </summary>
	public virtual void ReleaseModel ()
	{
		if (shipInsideController_ != null) {
			GameObject.Destroy(shipInsideController_.gameObject);
		}

		shipInsideController_ = null;
		isLoadinFinished_ = false;
		PlayerInfo.GetInstance().SetBuildingCount(0);
	}
	
	/// <summary>
	/// Created lazily on first use. This class is not a component, so it lives outside any scene.
	/// </summary>
	public static CabinManager  GetInstance ()
	{
		if (instance_ == null) instance_ = new CabinManager();
		return instance_;
	}
	
	public virtual bool  CreateModel ()
	{
		activeCabin = null;
		GameObject map = GameObject.Instantiate(Resources.Load("NewCabin/_ShipInside")) as GameObject;
		shipInsideController_ = map.GetComponent("ShipInsideController") as ShipInsideController;
		shipInsideController_.Init();
		// The building count is recomputed from the ship's data on each load rather than carried
		// over from before.
		PlayerInfo.GetInstance().SetBuildingCount(0);
		Dictionary<int,CabinInfo>.ValueCollection cabinData = PlayerInfo.GetInstance().GetCurShip().GetCabins();
		foreach (CabinInfo cabin in cabinData)
		{
			if (cabin.IsBuilding()) {
				PlayerInfo.GetInstance().IncBuildingCount();
			}
		}
		isLoadinFinished_ = true;
		return true;
	}
	
	public virtual bool  CheckShiftShip ()
	{
		int curLevel = PlayerInfo.GetInstance().GetLevel();
		PlayerConfig config = PlayerManager.GetInstance().GetPlayerConfig(curLevel);
		// True while the player's level config allows more cabin groups than the interior
		// currently shows.
		return config.cabinGroupNum_ > shipInsideController_.GetCabinGroup();
	}
	
	public virtual ShipInsideController  GetShipInsideController ()
	{
		return shipInsideController_;
	}
	
	public virtual CabinBehavior  GetCabin (int index)
	{
		return shipInsideController_.GetCabin(index);
	}

	public virtual CabinBehavior  GetCabin (CabinInfo cabin)
	{
		return shipInsideController_.GetCabin(cabin);
	}
	
	/// <summary>
	/// A neighbour counts only when it sits at index ±1, has the same cabin type and is open;
	/// otherwise the result is null.
	/// </summary>
	public virtual CabinBehavior  GetNextCabin (CabinInfo cabinInfo)
	{
		CabinBehavior behavior = GetCabin(cabinInfo.GetIndex()+1);
		if (behavior == null || behavior.GetInformationSource().GetCabinType() != cabinInfo.GetCabinType() 
			|| !behavior.GetInformationSource().IsOpen()) {
			return null;
		}
		return behavior;
	}

	public virtual CabinBehavior  GetPrevCabin (CabinInfo cabinInfo)
	{
		CabinBehavior behavior = GetCabin(cabinInfo.GetIndex()-1);
		if (behavior == null || behavior.GetInformationSource().GetCabinType() != cabinInfo.GetCabinType() 
			|| !behavior.GetInformationSource().IsOpen()) {
			return null;
		}
		return behavior;
	}
	
	/// <summary>
	/// Business cabins are row 1 and military row 2, column 0. Other types and closed cabins give
	/// null.
	/// </summary>
	public virtual CabinBehavior  GetFirstCabinByType (CabinType type)
	{
		CabinBehavior first = null;
		if (CabinType.business == type) {
			first = GetCabin( GlobalConfig.GetCabinIndex(1, 0));
		}
		if (CabinType.military == type) {
			first = GetCabin( GlobalConfig.GetCabinIndex(2, 0));
		}
		if (first != null && !first.GetInformationSource().IsOpen()) {
			first = null;
		}
		return first;
	}
	
	/// <summary>
	/// The last column is the row's cabin limit minus one, so a limit of 5 gives column 4.
	/// </summary>
	public virtual CabinBehavior  GetLastCabinByType (CabinType type)
	{
		CabinBehavior last = null;
		if (CabinType.business == type) {
			last = GetCabin( GlobalConfig.GetCabinIndex(1, PlayerInfo.GetInstance().GetCurShip().GetLimitCabinNumber(1)-1));
		}
		if (CabinType.military == type) {
			last = GetCabin( GlobalConfig.GetCabinIndex(2, PlayerInfo.GetInstance().GetCurShip().GetLimitCabinNumber(2)-1));
		}
		if (last != null && !last.GetInformationSource().IsOpen()) {
			last = null;
		}
		return last;
	}
	
	public virtual int  GetCabinCount ()
	{
		return shipInsideController_.GetCabinCount();
	}
	
	public virtual int  GetCabinGroup ()
	{
		return shipInsideController_.GetCabinGroup();
	}
	
	public virtual Vector3  GetCabinPosition (int index)
	{
		CabinBehavior cabin = GetCabin(index);
		Vector3 pos = cabin.transform.position;
		// The returned point sits a third of the cabin's height above its transform position.
		pos.y += cabin.GetCabinSize().y/3;
		return pos;
	}
	
	public virtual CabinInfo GetLivingCabin() {
		// The living cabin is the cabin data at index 0.
		return PlayerInfo.GetInstance().GetCabinData(0);
	}
	
	public virtual int GetLivingCapacity() 
	{
		return GetLivingCabin().GetCapacity();
	}

	/// <summary>
	/// The answers of PermitUpgrade under the names CabinController reads them by.
	/// </summary>
	public enum PermitInfo
	{
		CABIN_OK = UpgradePermitCode.ok,
		CABIN_NO_PERMIT = UpgradePermitCode.levelLimit,
		CABIN_QUEUE_FULL = UpgradePermitCode.countLimit,
	}

	/// <summary>
	/// Only the builder queue is checked: a busy builder gives countLimit, anything else gives ok.
	/// </summary>
	public virtual UpgradePermitCode PermitUpgrade (CabinInfo cabinInfo)
	{
		if (PlayerInfo.GetInstance().IsBuilderBusy()) {
			return UpgradePermitCode.countLimit;
		}
		return UpgradePermitCode.ok;
	}
	
	public virtual bool  PermitBuild (CabinInfo cabinInfo)
	{
		if (PlayerInfo.GetInstance().IsBuilderBusy()) {
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Besides building, this unlocks the next column of the row through ActiveNextCabin, then
	/// redraws the built cabin.
	/// </summary>
	public virtual void  BuildCabin (CabinInfo cabinInfo, int nameId, int endTime)
	{
		cabinInfo.Build(nameId, endTime);
		PlayerInfo.GetInstance().IncBuildingCount();
		ActiveNextCabin(cabinInfo);
		RefreshCabin(cabinInfo);
	}
	
	public virtual void  BuildLivingCabin (CabinInfo cabinInfo, int nameId, int endTime)
	{
		cabinInfo.Build(nameId, endTime);
		PlayerInfo.GetInstance().IncBuildingCount();
		shipInsideController_.RefreshLivingCabin();
	}
	
	/// <summary>
	/// Each build or upgrade increments the building count once, and BuildFinished decrements it
	/// once.
	/// </summary>
	public virtual void  UpgradeCabin (CabinInfo cabinInfo, int buildEndTime)
	{
		cabinInfo.SetState(CabinState.upgrading);
		cabinInfo.SetBuildEndTime(buildEndTime);
		PlayerInfo.GetInstance().IncBuildingCount();
		RefreshCabin(cabinInfo);
		RefreshSailor(cabinInfo);
	}
	
	public virtual void  RebuildCabin (CabinInfo cabinInfo)
	{
		RefreshCabin(cabinInfo);
		RefreshSailor(cabinInfo);
	}
	
	/// <summary>
	/// Targets the living cabin at index 0. It redraws every sailor for which IsWorking is false,
	/// not a single assigned sailor.
	/// </summary>
	public virtual void  UpdateLivingCabin (int buildEndTime)
	{
		CabinInfo cabin = PlayerInfo.GetInstance().GetCabinData(0);
		cabin.SetState(CabinState.upgrading);
		cabin.SetBuildEndTime(buildEndTime);
		PlayerInfo.GetInstance().IncBuildingCount();
		shipInsideController_.RefreshLivingCabin();
		RefreshLivingSailors();
	}
	
	/// <summary>
	/// The state and building count change even before the interior is loaded; only the redraw
	/// waits for isLoadinFinished_.
	/// </summary>
	public virtual void  BuildFinished (CabinInfo cabinInfo)
	{
		cabinInfo.SetState(CabinState.working);
		if (isLoadinFinished_) {
			if (cabinInfo.IsLivingCabin()) {
				shipInsideController_.RefreshLivingCabin();
				RefreshLivingSailors();
			} else {
				RefreshCabin(cabinInfo);
				RefreshSailor(cabinInfo);
			}
		}
		PlayerInfo.GetInstance().DecBuildingCount();
	}
	
	public virtual void  RefreshCabin (CabinInfo newCabinInfo)
	{
		shipInsideController_.RefreshCabin(newCabinInfo);
	}

	
	/// <summary>
	/// x is the level's base profit and y the extra profit from the assigned sailor. A base of 100
	/// with CalCabinProp returning 130 gives (100, 30); with no sailor, y is 0. For a dream cabin,
	/// the sailor's business value is first scaled by PerfectDreamValue / 1000.
	/// </summary>
	public virtual Vector2 GetBusinessProps (CabinInfo cabinInfo, int level)
	{
		CabinValueConfig valueConfig = CabinConfigManager.GetInstance().GetLevelValueConfig(cabinInfo.GetCabinNameId(), level);
		Vector2 prop = new Vector2();
		prop.x = (int)valueConfig.bussinessProfitsAmount_;
		long sailorId = cabinInfo.GetSailorId();
		SailorInfo sailor = PlayerInfo.GetInstance().GetCurShip().GetSailor(sailorId);
		if (sailor == null) {
			prop.y = 0;
			return prop;
		}
		int sailorBusinessProp = sailor.GetBusiness();
		int resultBusiness;
		if (cabinInfo.IsDreamAt()) {
			resultBusiness = GlobalConfig.CalCabinProp(valueConfig.bussinessProfitsAmount_, (float)(sailorBusinessProp * GlobalConfigManager.PerfectDreamValue / 1000));
		} else {
			resultBusiness = GlobalConfig.CalCabinProp(valueConfig.bussinessProfitsAmount_,  sailorBusinessProp);
		}
		prop.y = resultBusiness - valueConfig.bussinessProfitsAmount_;
		
		return prop;
	}
	
	/// <summary>
	/// Returns one result per configured bonus, in the config's order, each keeping the base value
	/// and adding CalCabinProp's result minus that base. Without a sailor, a military value of 0 is
	/// still passed to CalCabinProp.
	/// </summary>
	public virtual BattlePropInfo[] GetMilitaryProps(CabinInfo cabinInfo, int level)
	{
		CabinValueConfig valueConfig = CabinConfigManager.GetInstance().GetLevelValueConfig(cabinInfo.GetCabinNameId(), level);
		BattlePropInfo[] props = new BattlePropInfo[valueConfig.GetBonus().Count];
		int sailorMilitaryProp = 0;
		long sailorId = cabinInfo.GetSailorId();
		SailorInfo sailor = PlayerInfo.GetInstance().GetCurShip().GetSailor(sailorId);
		if (sailor != null)
		{
			sailorMilitaryProp = sailor.GetMilitary();
		}
		
	
		int i = 0;
		foreach(BattlePropInfo info in valueConfig.GetBonus())
		{
			BattlePropInfo result = new BattlePropInfo();
			result.Init(info.GetPropType(), info.GetValue());
			int resultDef = 0;
			if (cabinInfo.IsDreamAt()) {
				resultDef = GlobalConfig.CalCabinProp(info.GetValue(), 
													   (float)(1.0f * sailorMilitaryProp * GlobalConfigManager.PerfectDreamValue / 1000)) - info.GetValue();
				result.AddAdditionalValue(resultDef);
			} else {
				resultDef = GlobalConfig.CalCabinProp(info.GetValue(), sailorMilitaryProp) - info.GetValue();
				result.AddAdditionalValue(resultDef);
			}
		    props[i++] = result;
		}
		return props;
	}
	
	/// <summary>
	/// The next cabin is column + 1 in the same row, so with a row limit of 4 a cabin in column 3
	/// has none. An existing next cabin is only redrawn. Otherwise a closed CabinInfo is set up and
	/// added to the ship, and nothing is added if SetupData fails.
	/// </summary>
	public virtual void  ActiveNextCabin (CabinInfo curCabin)
	{
		int column = curCabin.GetColumn()+1;
		ShipInfo shipInfo = PlayerInfo.GetInstance().GetCurShip();
		if (column >= shipInfo.GetLimitCabinNumber(curCabin.GetRow())) {
			Debug.Log(column + " more columns outtttt " + shipInfo.GetLimitCabinNumber(curCabin.GetRow()));
			return;
		}
		int cabinIndex = GlobalConfig.GetCabinIndex(curCabin.GetRow(), column);
		CabinInfo nextCabin = shipInfo.GetCabin(cabinIndex);
		if (shipInfo.GetCabin(cabinIndex) != null) {
			Debug.Log("has cabin now");
			if (isLoadinFinished_) {
				RefreshCabin(nextCabin);
				RefreshSailor(nextCabin);
			}
			return;
		}
		
		nextCabin = new CabinInfo();
		if (!nextCabin.SetupData(cabinIndex, shipInfo)) return;
		Debug.Log("build cabin now");
		
		curCabin.GetShip().AddClosedCabin(nextCabin);
		
		if (isLoadinFinished_) {
			RefreshCabin(nextCabin);
		}
	}
	
	public virtual void SetCabinsActive(bool isAtive) {
		if (shipInsideController_ == null) return;
		shipInsideController_.SetCabinsVisible(isAtive);
	}

	public virtual bool IsLoaded() {
		return isLoadinFinished_;
	}
	
	/// <summary>
	/// Only the first sailor id is redrawn; null or empty lists are skipped.
	/// </summary>
	private void RefreshSailor(CabinInfo cabinInfo) {
		long[] sailors = cabinInfo.GetSailors();
		if (sailors != null && sailors.Length != 0) {
		    SailorManager.GetInstance().RefreshSailorView(PlayerInfo.GetInstance().GetCurShip().GetSailor(sailors[0]));
		}
	}
	
	private void RefreshLivingSailors() {
		List<SailorInfo> sailors = PlayerInfo.GetInstance().GetCurShip().GetSailorList();
		for (int i=0;i<sailors.Count;i++) {
			SailorInfo sailor = sailors[i];
			if (sailor.IsWorking()) continue;
			SailorManager.GetInstance().RefreshSailorView(sailor);
		}
	}
}
