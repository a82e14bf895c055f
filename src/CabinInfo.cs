/*
 * Tracks one cabin slot on a ship: its index, state, level, build end time, name id, the ids of
 * its sailors and four crystal slots. Init and Refresh read it from a JsonValue, GetJsonData
 * writes it back, and SetupData resets it to a closed, empty slot. The cabin type comes from
 * GlobalConfig by index and decides what else is kept: business cabins keep a profit start time,
 * and military cabins keep a bonus list that GetSumBonusValue refreshes from CabinManager. Build
 * and SetState move the cabin through building, upgrading and working.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class CabinInfo
{	
	private int index_;
	private CabinState state_;
	
	private int level_;
	private int buildEndTime_;

	private CabinType type_;
	private int cabinNameId_;
	
	/// <summary>
	/// Sailor ids in placement order; the first one is used as the working sailor.
	/// </summary>
	private List<long>			sailors_;

	private ShipInfo 			ship_;

	private int 				startTime_;

	private BattlePropInfo[] bonuses_;
	
	/// <summary>
	/// Crystal slots keyed 1 to 4; an empty slot holds null.
	/// </summary>
	private Dictionary<int, CrystalItem> crystals_;
		
	public CabinInfo()
	{
		sailors_ = new List<long>();
		crystals_ = new Dictionary<int, CrystalItem>();
	}
	
	public virtual bool Init(JsonValue jsonValue, ShipInfo ship)
	{
		// A null ship keeps the current ship_, which is how Refresh reuses this method.
		if(ship != null)
			ship_ = ship;
		
		index_ = jsonValue.Get("index").GetInt();
		state_ = (CabinState)(jsonValue.Get("state").GetInt());

		buildEndTime_ = jsonValue.Get("buildEndTime").GetInt();
		
		cabinNameId_ = jsonValue.Get("cabinNameId").GetInt();
		
		type_ = GlobalConfig.GetCabinType(index_);
		// Level is read only when the cabin has a name id; with id 0, level_ keeps its previous
		// value.
		if(cabinNameId_ != 0)
			level_ = jsonValue.Get("level").GetInt();

		// Living cabins always get name id 1001, whatever the JSON says.
		if (type_ == CabinType.living) {
			cabinNameId_ = 1001;
		}

		string codeStr = jsonValue.Get ("crystals").GetString();
		// crystals is a comma-separated list of codes that fills slots 1 to 4 in order; for
		// example, "7,9" fills slots 1 and 2 and sets slots 3 and 4 to null. A code that is not an
		// integer makes int.Parse throw.
		if(string.IsNullOrEmpty(codeStr)) {
			for (int i=1; i<=4; ++i) {
				crystals_[i] = null;
			}
		} else {
			string[] codes = codeStr.Split(',');
			for (int i=0; i<4; ++i) {
				if (i >= codes.Length) {
					crystals_[i+1] = null;
				} else {
					crystals_ [i+1] = CrystalManager.GetInstance().Create(int.Parse(codes[i]));
				}
			}
		}
		// Cabins that are neither working nor upgrading return here, so their business start time
		// is not reloaded.
		if(!IsWorking() && state_!=CabinState.upgrading)
			return true;
		
		switch(type_)
		{
			case CabinType.business:
				LoadBusiness(jsonValue);
				break;
			case CabinType.military:
			default:
				break;
		}
		return true;
	}
	
	public virtual void Refresh(JsonValue jsonValue)
	{		
		Init(jsonValue, null);
	}

		public virtual void ClearBonus ()
		{
		}

	public virtual void SaveMilitary(JsonValue json)
	{
		// Keys are numbered from 1, so two bonuses write militaryType1/militaryValue1 and then
		// militaryType2/militaryValue2.
		int index = 1;
		int bonusTypeIndex;
		int bonusValue;
		foreach(BattlePropInfo bonus in bonuses_)
		{
			bonusTypeIndex = bonus.GetTypeIndex();
			bonusValue = bonus.GetValue();
			json.Add("militaryType" + index, bonusTypeIndex);
			json.Add("militaryValue" + index, bonusValue);
			index++;
		}
	}
	
	public virtual void LoadBusiness(JsonValue json)
	{
		// Passes the current game time as the default for profitsStatTime.
		startTime_ = JsonUtility.GetInt(json, "profitsStatTime", (int)GameManager.GetInstance().GetCurrentTime());
	}
	
	public virtual void SaveBusiness(JsonValue json)
	{
		json.Add("profitsStatTime", startTime_);
	}
	
	public virtual bool SetupData(int infoIndex, ShipInfo ship)
	{
		ship_ = ship;
		
		index_ = infoIndex;
		state_ = CabinState.closed;
		level_ = 0;
		buildEndTime_ = 0;
		
		type_ = GlobalConfig.GetCabinType(index_);
		cabinNameId_ = 0;
		bonuses_ = null;
		startTime_ = 0;
		
		return true;
	}
	
	public virtual JsonValue GetJsonData()
	{
		JsonValue json = new JsonValue();
		json.Add("index", index_);
		json.Add("state", GetState());
		json.Add("level", level_);
		json.Add("buildEndTime", buildEndTime_);
		json.Add("cabinNameId", cabinNameId_);
		
		// Military bonuses are saved only after GetSumBonusValue has filled bonuses_; SetupData
		// clears it to null.
		switch(type_)
		{
			case CabinType.business:
				SaveBusiness(json);
				break;
			case CabinType.military:
				if(bonuses_ != null)
					SaveMilitary(json);
				break;
			default:
				break;
		}
		
		return json;
	}
	
	public virtual void Clean()
	{
		// Leaves the index, name id, sailors and crystals untouched.
		state_ = CabinState.reset;
		level_ = 0;
		buildEndTime_ = 0;
		type_ = GlobalConfig.GetCabinType(index_);
		
		if(IsBusinessCabin())
			startTime_ = 0;
	}
	
	public virtual void AddSailor(SailorInfo sailor)
	{
		sailors_.Add(sailor.GetID());
	}
	
	public virtual void Build(int cabinNameId, int endTime)
	{
		cabinNameId_ = cabinNameId;
		level_ = 1;
		buildEndTime_ = endTime;
		
		SetState(CabinState.building);
		
	}
	
	public virtual void SetState(CabinState newState)
	{
		// Setting the same state again does nothing, so the level is not raised twice.
		if(state_ == newState)
			return;
		
		switch(newState)
		{
			case CabinState.building:
				break;
			case CabinState.working:
				// Finishing an upgrade raises the level by one, and finishing a build keeps it.
				// Any other prior state is logged, but the new state is still applied below, and
				// the business start time is set to the build end time.
				if(state_ == CabinState.upgrading)
				{
					level_++;
					state_ = newState;
				}
				else if(state_ == CabinState.building)
					state_ = newState;
				else
					Debug.LogError("error");

				startTime_ = buildEndTime_;
				break;
			case CabinState.upgrading:
				break;
		}
		
		state_ = newState;
	}
	
	public virtual int GetState()
	{
		return (int) state_;
	}

	private void SetBonus(BattlePropInfo[] bonuses)
	{
		bonuses_ = bonuses;
	}
	
	public virtual int GetSumBonusValue(int propTypeIndex)
	{
		// Living cabins and cabins with no name id give no bonus.
		if (type_ == CabinType.living) {
			return 0;
		}
		if (GetCabinNameId () == 0) {
			return 0;
		}
		int sumBonus = 0;
		// Refreshes bonuses_ from CabinManager for the current level, which also decides what
		// GetJsonData later saves.
		SetBonus(CabinManager.GetInstance().GetMilitaryProps(this, level_));		
		foreach(BattlePropInfo bonus in bonuses_)
		{
			if(bonus.GetTypeIndex() == propTypeIndex)
				sumBonus = bonus.GetValue() + bonus.GetAdditionalValue();
		}
		// Adds the bonus of the cabin's first sailor on the current ship, looked up by the prop
		// name at propTypeIndex in GlobalConfig.BattleProps.
		SailorInfo sailorInfo = PlayerInfo.GetInstance().GetCurShip().GetSailor(GetSailorId());
		if(sailorInfo != null)
			sumBonus += sailorInfo.GetBonusValue(GlobalConfig.BattleProps[propTypeIndex]);

		// Each crystal whose property type matches adds its value plus its additional value; null
		// slots are skipped.
		foreach(CrystalItem item in crystals_.Values)
		{
			if(item != null && (item.GetBattleProp().GetTypeIndex() == propTypeIndex))
				sumBonus += item.GetBattleProp().GetValue() + item.GetBattleProp().GetAdditionalValue();
		}
		return sumBonus;
	}
	
	/// <summary>
	/// Asks CabinManager on every call and does not store the result in bonuses_.
	/// </summary>
	public virtual BattlePropInfo[] GetBonuses()
	{
		return CabinManager.GetInstance().GetMilitaryProps(this, level_);
	}
	
	public virtual int GetBusinessStartTime()
	{
		return startTime_;
	}

	public virtual int GetCoinCapacity ()
	{
		int cap = 0;
		CabinValueConfig ac = CabinConfigManager.GetInstance().GetLevelValueConfig (GetCabinNameId (), level_);
		cap += ac.coinCapacity_;
		return cap;
	}
	
	public virtual void SetBusinessStartTime(int startTime)
	{
		startTime_ = startTime;
	}
	
	public virtual CabinType GetCabinType()
	{
		return type_;
	}
	
	public virtual int GetRow()
	{
		return (int) type_;
	}
	
	public virtual int GetColumn()
	{
		// The column is the index modulo 100; for example, index 203 gives column 3.
		return index_ % 100;
	}
	
	public virtual int GetLevel()
	{
		return level_;
	}
	
	public virtual int GetIndex()
	{
		return index_;
	}
	
	public virtual void SetIndex(int newIndex)
	{
		index_ = newIndex;
	}
	
	public virtual ShipInfo GetShip()
	{
		return ship_;
	}
	
	public virtual int GetCapacity()
	{
		// A living cabin holds as many sailors as its level; any other cabin holds one.
		return type_ != CabinType.living? 1 : level_;
	}
	
	public virtual int GetSailorOrder(SailorInfo sailor)
	{
		return sailors_.IndexOf(sailor.GetID());
	}
	
	public virtual void RemoveSailor(SailorInfo sailor)
	{
		sailors_.Remove(sailor.GetID());
		
		if(sailors_.Count == 0)
		{
		}
		
	}

	public virtual long[] GetSailors()
	{
		return sailors_.ToArray();
	}

	public virtual SailorInfo GetWorkSailor()
	{
		// Needs at least one sailor, because an empty list makes the indexer throw.
		return ship_.GetSailor(sailors_[0]);
	}
	
	public virtual long GetSailorId()
	{
		// Returns -1 when the cabin has no sailor.
		if(sailors_.Count == 0)
			return -1;
		else
			return sailors_[0];
	}

	public virtual long GetSailorId(int index)
	{
		return sailors_[index];
	}
	
	public virtual string GetTypeText()
	{
		return LanguageManager.GetInstance().GetText(GlobalConfig.GetCabinLocalType(System.Enum.GetName(typeof(CabinType), type_).ToString()));
	}
	
	public virtual string GetNameText()
	{
		return LanguageManager.GetInstance().GetText(GlobalConfig.GetCabinLocalId(cabinNameId_.ToString()));		
	}
	
	public virtual int GetCabinNameId()
	{
		return cabinNameId_;
	}

	public virtual int GetBuildEndTime()
	{
		return buildEndTime_;
	}
	
	public virtual void SetBuildEndTime(int buildEndTime)
	{
		buildEndTime_ = buildEndTime;
	}
	
	public virtual bool IsBuilding()
	{
		// Upgrading counts as building here.
		return state_ == CabinState.building || state_ == CabinState.upgrading;
	}
	
	public virtual bool IsTurnToBought()
	{
		// The first column can always be bought; any other column needs the cabin just to its
		// left, index_ - 1, to be active.
		if(GetColumn() == 0)
			return true;
		
		int leftIndex = index_ - 1;
		CabinInfo leftCabin = ship_.GetCabin(leftIndex);
		return leftCabin.IsActive();
	}
	
	public virtual bool IsDreamAt()
	{
		// Only a cabin with exactly one sailor is checked for dream work, looked up on the
		// player's current ship.
		if(sailors_.Count==1)
		{
			SailorInfo workSailor = PlayerInfo.GetInstance().GetCurShip().GetSailor(sailors_[0]);
			return workSailor.IsAtDreamWork();
		}
		return false;
	}
	
	public virtual bool IsOpen()
	{
		return state_ == CabinState.working || state_ == CabinState.building || state_ == CabinState.upgrading;
	}
	
	public virtual bool IsFull()
	{
		// A cabin that is not working counts as full.
		if(!IsWorking())
			return true;
		
		if (sailors_.Count < GetCapacity())
			return false;
		else
			return true;
	}
	
	public virtual bool IsActive()
	{
		return state_ != CabinState.closed;
	}
	
	public virtual bool IsWorking()
	{
		return state_ == CabinState.working;
	}
	
	public virtual bool IsLivingCabin()
	{
		return type_ == CabinType.living;
	}
	
	public virtual bool IsBusinessCabin()
	{
		return type_ == CabinType.business;
	}
	
	public virtual bool IsMilitaryCabin()
	{
		return type_ == CabinType.military;
	}
	
	public virtual Dictionary<int, CrystalItem> GetCrystals()
	{
		return crystals_;
	}
	
}
