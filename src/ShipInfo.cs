/*
 * Holds a ship's cabins, keyed by cabin index, and its sailors, keyed by sailor id, and derives
 * the ship's battle stats, coin capacity, free room count and skill levels from them. Init (or
 * Load) fills both maps from JSON. PostLoad then links each sailor to cabin 0 and to its saved
 * work cabin, and reads the cabin group count from the player's level config. SetupData instead
 * builds cabins for a new ship. BuildNewGroupCabins adds one group's cabins across every row, and
 * ActiveNextGroup adds each group the player's level has unlocked since. Battle stats start from
 * the player config's base values in RefreshBattleProps and are scaled by a rate when read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class ShipInfo
{
    // instance datas
    private Dictionary<int, CabinInfo> cabinInfoMap_;
    private Dictionary<long, SailorInfo> sailorInfoMap_;

    /// <summary>
    /// Recomputed by CalSailorRoomProps on every GetRemainRommCount call.
    /// </summary>
    int remainRoomCount_;

    int shipInfoId_;

    /// <summary>
    /// The number of cabin groups built so far, compared with the player config's cabinGroupNum_ by
    /// CheckShiftShip and ActiveNextGroup.
    /// </summary>
    int cabinGroup_;

    public ShipInfo()
    {
        cabinInfoMap_ = new Dictionary<int, CabinInfo>();
        sailorInfoMap_ = new Dictionary<long, SailorInfo>();
    }

    public virtual void Load(JsonValue cabinsJson)
    {
        Init(cabinsJson);
    }

    public virtual void LoadCabins(JsonValue cabinsValue)
    {

        int j;

        // Cabins are keyed by their JSON "index" value; a later entry with the same index replaces
        // the earlier one.
        for (j = 0; j < cabinsValue.GetLength(); j++)
        {
            JsonValue cabinKv = cabinsValue.Get(j);
            CabinInfo info = new CabinInfo();
            info.Init(cabinKv, this);
            var cabinIndex = cabinKv.Get("index").GetInt();
            cabinInfoMap_[cabinIndex] = info;
        }
    }

    public virtual void ClearSailors()
    {
        sailorInfoMap_.Clear();
    }

    public virtual void ClearCabin()
    {
        cabinInfoMap_.Clear();
    }

    public virtual void LoadSailors(JsonValue sailorsValue)
    {

        // Only a C# null reference returns early here.
        if (sailorsValue == null)
            return;

        for (var j = 0; j < sailorsValue.GetLength(); j++)
        {
            var sailor = new SailorInfo();
            // The Init result is not checked. A sailor whose id is already present replaces the
            // earlier one.
            var result = sailor.Init(sailorsValue.Get(j));
            AddSailor(sailor);
        }
    }

    public virtual void PostLoad()
    {
        // Runs first so the base stats and rate are in place before any stat getter is called.
        RefreshBattleProps();
        foreach (SailorInfo sailor in sailorInfoMap_.Values)
        {
            // Every sailor is added to cabin 0, so a map without index 0 throws
            // KeyNotFoundException.
            CabinInfo commonCabin = cabinInfoMap_[0];
            commonCabin.AddSailor(sailor);
            var cabinId = sailor.GetWorkCabinId();
            // A nonzero saved work cabin id must exist in the map. The sailor is added to that
            // cabin and its reference is restored through SetWorkCabin.
            if (cabinId != 0)
            {
                var cabin = cabinInfoMap_[cabinId];
                cabin.AddSailor(sailor);
                sailor.SetWorkCabin(cabin);
            }
        }
        var playerLevel = PlayerInfo.GetInstance().GetLevel();
        PlayerConfig pc = PlayerManager.GetInstance().GetPlayerConfig(playerLevel);
        // The group count comes from the player's current level, not from the saved JSON.
        cabinGroup_ = pc.cabinGroupNum_;
    }

    public virtual bool Init(JsonValue jsonValue)
    {
        shipInfoId_ = JsonUtility.GetInt(jsonValue, "shipInfoId", 0);
        var cabins = jsonValue.Get("cabins");
        LoadCabins(cabins);
        var sailors = jsonValue.Get("sailors");

        LoadSailors(sailors);

        // Needs both maps filled, so it comes after LoadCabins and LoadSailors.
        PostLoad();
        return true;
    }

    public virtual void SetupData(JsonValue initJson)
    {
        // A new ship always gets id 1.
        shipInfoId_ = 1;

        var playerLevel = PlayerInfo.GetInstance().GetLevel();
        PlayerConfig pc = PlayerManager.GetInstance().GetPlayerConfig(playerLevel);

        cabinGroup_ = pc.cabinGroupNum_;
        // Builds the cabins of the group whose number equals cabinGroup_.
        BuildNewGroupCabins(cabinGroup_);
        RefreshBattleProps();
    }

    public virtual void AddClosedCabin(CabinInfo cabin)
    {
        // An existing cabin at the same index is kept. AddCabin, by contrast, overwrites it.
        if (cabinInfoMap_.ContainsKey(cabin.GetIndex()))
        {
            return;
        }
        cabinInfoMap_.Add(cabin.GetIndex(), cabin);
    }

    public virtual void RefreshBattleProps()
    {
        // All stats are reset before the base values are added, so repeated calls do not
        // accumulate.
        hp_ = armor_ = motion_ = attack_ = hit_ = dodge_ = cri_ = tenacity_ = 0;

        var playerLevel = PlayerInfo.GetInstance().GetLevel();
        PlayerConfig pc = PlayerManager.GetInstance().GetPlayerConfig(playerLevel);
        hp_ += pc.baseHp_;
        armor_ += pc.baseArmor_;
        motion_ += pc.baseMotion_;
        attack_ += pc.baseAttack_;
        hit_ += pc.baseHit_;
        dodge_ += pc.baseDodge_;
        cri_ += pc.baseCrit_;
        tenacity_ += pc.baseTenacity_;

		// Each stat getter multiplies by this rate plus a suit bonus and divides by 1000.
		battlePropRate_ = SailorTokenManager.GetInstance().CalSailorAddRate();
    }

    public virtual bool CheckShiftShip()
    {
        var playerLevel = PlayerInfo.GetInstance().GetLevel();
        PlayerConfig pc = PlayerManager.GetInstance().GetPlayerConfig(playerLevel);
        // True when the player's level allows more cabin groups than have been built.
        return pc.cabinGroupNum_ > cabinGroup_;
    }

    void BuildNewGroupCabins(int groupCount)
    {
         
        for (var row = 0; row < GlobalConfig.CABIN_ROW_COUNT; row++)
        {
            for (var i = 0; i < GlobalConfig.CABIN_PER_TYPE[row]; i++)
            {
                var c = new CabinInfo();
                // Positions inside a row continue across groups. For example, with 3 cabins per
                // type in a row, group 2 uses positions 3, 4 and 5.
                var cabinIndex = GlobalConfig.GetCabinIndex(row, i + (groupCount - 1) * GlobalConfig.CABIN_PER_TYPE[row]);
                // A failed SetupData ends the whole build, so later positions and rows of this
                // group are not added.
                if (!c.SetupData(cabinIndex, this))
                    return;
                if (cabinInfoMap_.ContainsKey(cabinIndex))
                {
                    // A duplicate index is logged and the existing cabin is kept.
                    Debug.Log("already has the cabin now with id " + cabinIndex);
                }
                else
                {
                    cabinInfoMap_.Add(cabinIndex, c);
                }
            }
        }
    }

    public virtual void ActiveNextGroup()
    {
        var oldCount = cabinGroup_;
        var playerLevel = PlayerInfo.GetInstance().GetLevel();
        PlayerConfig pc = PlayerManager.GetInstance().GetPlayerConfig(playerLevel);

        cabinGroup_ = pc.cabinGroupNum_;
        // Builds each group number after the old count up to the new one. For example, going from
        // 1 to 3 builds groups 2 and 3; if the count did not grow, nothing is built.
        for (var i = oldCount + 1; i <= cabinGroup_; i++)
        {
            BuildNewGroupCabins(i);
        }
    }

    //States
    public virtual bool CanEmploy()
    {
        CabinInfo info = GetCabin(0);
        // Hiring is allowed while the sailor count is below cabin 0's level. For example, with
        // level 5, four sailors give true and five give false.
        return sailorInfoMap_.Count < info.GetLevel();
    }

    public virtual int GetRemainRommCount()
    {
        CalSailorRoomProps();
        return remainRoomCount_;
    }

    public virtual JsonValue GetCabinsJsonData()
    {
        JsonValue res = JsonValue.Array();

        // Order follows the dictionary's enumeration order, not the cabin index.
        foreach (CabinInfo c in cabinInfoMap_.Values)
        {

            res.Add(c.GetJsonData());

        }

        return res;
    }

    public virtual int GetActiveCabinNumber()
    {
        var count = 0;
        foreach (CabinInfo c in cabinInfoMap_.Values)
        {
            if (c.IsOpen())
                ++count;
        }

        return count;
    }

    public virtual int GetActiveCabinTypeNumber(CabinType type)
    {
        var count = 0;
        foreach (CabinInfo c in cabinInfoMap_.Values)
        {
            if (c.GetCabinType() == type && c.IsOpen())
                ++count;
        }

        return count;
    }


    public virtual int GetCabinNumber()
    {
        return cabinInfoMap_.Count;
    }

    public virtual int GetLimitCabinNumber(int row)
    {
        // For example, 3 cabins per type in the row and 2 groups give 6.
        return GlobalConfig.CABIN_PER_TYPE[row] * cabinGroup_;
    }

    /// <summary>
    /// Counts cabins of the type whose IsWorking is true, whereas GetActiveCabinTypeNumber counts
    /// IsOpen.
    /// </summary>
    public virtual int GetCabinNumber(CabinType type)
    {
        var count = 0;
        foreach (CabinInfo c in cabinInfoMap_.Values)
        {
            if (c.GetCabinType() == type && c.IsWorking())
                ++count;
        }

        return count;
    }

    public virtual CabinInfo GetCabin(int index)
    {
        if (cabinInfoMap_.ContainsKey(index))
        {
            return cabinInfoMap_[index];
        }
        return null;
    }

    public virtual System.Collections.Generic.Dictionary<int, CabinInfo>.ValueCollection GetCabins()
    {
        // Returns a live view of the map, so later additions and removals show through it.
        return cabinInfoMap_.Values;
    }

    public virtual System.Collections.Generic.Dictionary<long, SailorInfo>.ValueCollection GetSailors()
    {
        return sailorInfoMap_.Values;
    }

    public virtual List<SailorInfo> GetSailorList()
    {
        // Sorts a copy, using SailorInfo.CompareTo.
        var list = new List<SailorInfo>(GetSailors());
        list.Sort();
        return list;
    }

    public virtual int GetCabinGroup()
    {
        return cabinGroup_;
    }

    public virtual SailorInfo GetSailor(long sailorId)
    {
        if (sailorInfoMap_.ContainsKey(sailorId))
        {
            return sailorInfoMap_[sailorId];
        }
        return null;
    }

    public virtual int GetSailorCount()
    {
        return sailorInfoMap_.Count;
    }

    public virtual bool IsCabinIn(int index)
    {
        return cabinInfoMap_.ContainsKey(index);
    }

    public virtual bool IsSailorIn(long id)
    {
        return sailorInfoMap_.ContainsKey(id);
    }
	public virtual bool IsSailorIconIn(long id)
	{
		foreach (SailorInfo sailor in sailorInfoMap_.Values) {
			// Compares each sailor's icon with the given id.
			if(sailor.GetIcon()==id)
				return true;
		}
		
		return false;
	}
    public virtual void AddCabin(CabinInfo cabin)
    {
        this.cabinInfoMap_[cabin.GetIndex()] = cabin;
    }

    public virtual CabinInfo GetFirstLivingRoom()
    {
        // Returns the first non-full living cabin in dictionary enumeration order, or null if
        // there is none.
        foreach (CabinInfo c in cabinInfoMap_.Values)
        {
            if (c.IsFull())
                continue;
            if (c.IsLivingCabin())
                return c;
        }
        return null;

    }

    public virtual void AddSailor(SailorInfo sailor)
    {
        // Replaces any sailor with the same id. It does not place the sailor in a cabin.
        this.sailorInfoMap_[sailor.GetID()] = sailor;
    }

    public virtual void RemoveSailor(SailorInfo sailor)
    {
        // Removes the sailor only from this map; no cabin and no work cabin reference is touched
        // here.
        sailorInfoMap_.Remove(sailor.GetID());
    }

    public virtual int GetHp()
    {
        var rate = battlePropRate_ + SuitManager.GetInstance().GetSuitBonus("hp");
        Debug.Log("add rate is " + rate);

        // For example, a base of 200, a bonus of 50 and a rate of 1100 give 250 * 1100 / 1000 =
        // 275. Integer division truncates.
        return (this.hp_+GetBattlePropBonus("hp")) * rate / 1000;
    }

    public virtual int GetAttack()
    {
        var rate = battlePropRate_ + SuitManager.GetInstance().GetSuitBonus("attack");
        return (this.attack_ + GetBattlePropBonus("attack")) * rate / 1000;
    }

    public virtual int GetArmor()
    {
        var rate = battlePropRate_ + SuitManager.GetInstance().GetSuitBonus("armor");
        return (this.armor_ + GetBattlePropBonus("armor")) * rate / 1000;
    }

    public virtual int GetMotion()
    {
        var rate = battlePropRate_ + SuitManager.GetInstance().GetSuitBonus("motion");
        return (this.motion_ + GetBattlePropBonus("motion")) * rate / 1000;
    }

    public virtual int GetHit()
    {
        var rate = battlePropRate_ + SuitManager.GetInstance().GetSuitBonus("hit");
        return (this.hit_ + GetBattlePropBonus("hit")) * rate / 1000;
    }

    public virtual int GetDodge()
    {
        var rate = battlePropRate_ + SuitManager.GetInstance().GetSuitBonus("dodge");
        return (this.dodge_ + GetBattlePropBonus("dodge")) * rate / 1000;
    }

    public virtual int GetCri()
    {
        var rate = battlePropRate_ + SuitManager.GetInstance().GetSuitBonus("crit");
        return (this.cri_ + GetBattlePropBonus("crit")) * rate / 1000;
    }

    public virtual int GetACri()
    {
        // Scales tenacity, and GenShipBattleInfo stores it under "tenacity".
        var rate = battlePropRate_ + SuitManager.GetInstance().GetSuitBonus("tenacity");
        return (this.tenacity_ + GetBattlePropBonus("tenacity")) * rate / 1000;
    }

    public virtual JsonValue GenShipBattleInfo()
    {
        var result = new JsonValue();
        result.Add("hp", GetHp());
        // hpMax is written with the same value as hp.
        result.Add("hpMax", GetHp());
        result.Add("armor", GetArmor());
        result.Add("attack", GetAttack());
        result.Add("motion", GetMotion());
        result.Add("hit", GetHit());
        result.Add("dodge", GetDodge());
        result.Add("crit", GetCri());
        result.Add("tenacity", GetACri());
        return result;
    }

    public virtual int GetCoinCapacity()
    {
        var result = 0;
        foreach (CabinInfo c in cabinInfoMap_.Values)
        {
            if (!c.IsOpen())
                continue;
            if (!c.IsBusinessCabin())
                continue;
            // Only cabins that are open and business cabins add to the capacity.
            result += c.GetCoinCapacity();

        }

        return result;
    }

    private int GetBattlePropBonus(string propType)
    {
        var result = 0;
        // Turns the property name into its battle prop index. That index then sums the bonuses of
        // open cabins and armaments.
        var index = GlobalConfig.GetBattlePropsIndex(propType);
        foreach (CabinInfo c in cabinInfoMap_.Values)
        {
            if (!c.IsOpen())
                continue;
            result += c.GetSumBonusValue(index);
        }

        result += ArmamentManager.GetInstance().GetSumBonusValue(index);

        return result;
    }

    //UI
    void CalSailorRoomProps()
    {
        remainRoomCount_ = 0;

        foreach (var cabin in cabinInfoMap_.Values)
        {
            if (cabin.IsLivingCabin() && !cabin.IsFull())
            {
                // For example, a living cabin with capacity 4 and 1 sailor adds 3.
                remainRoomCount_ += (cabin.GetCapacity() - cabin.GetSailors().Length);
            }
        }
    }

    public virtual void Upgrade(string name)
    {
    }

    public virtual int GetShipInfoId()
    {
        return shipInfoId_;
    }

    public virtual void SetShipInfoId(int id)
    {
        shipInfoId_ = id;
    }

    public virtual Dictionary<int, int> GetAllSailorSkills()
    {
        Dictionary<int, int> res = new Dictionary<int, int>();
        foreach (SailorInfo sailor in sailorInfoMap_.Values)
        {
            if (!sailor.HasSkill())
                continue;
            int knownLevel = 0;

            if (res.TryGetValue(sailor.GetSkillId(), out knownLevel))
            {
                // Sailors sharing a skill id add up their levels. For example, skill 5 held at
                // stars 2 and 3 gives the table's entries [1] and [2] summed. A star must be at
                // least 1, because it is used as star - 1 into the table.
                knownLevel += GlobalConfig.SAILOR_STAR_TO_SKILL_LEVEL[sailor.GetStar() - 1];
                res[sailor.GetSkillId()] = knownLevel;
            }
            else
                res.Add(sailor.GetSkillId(), GlobalConfig.SAILOR_STAR_TO_SKILL_LEVEL[sailor.GetStar() - 1]);
        }

        return res;
    }

    //令牌
    public virtual bool HasSailorWithIcon(int icon)
    {
        bool res = false;
        foreach (SailorInfo sailor in sailorInfoMap_.Values)
        {
            if (sailor.GetIcon() == icon)
            {
                res = true;
                break;
            }
        }
        return res;
    }

    public virtual bool HasAllIllustratedSailors()
    {
        // With no reward sailors the result stays true.
        var res = true;
        var rewardSailors = SailorTokenManager.GetInstance().GetRewardSailors();
        foreach (var pair in rewardSailors)
        {
            if (!HasSailorWithIcon(pair.Value.GetIcon()))
            {
                res = false;
                break;
            }
        }
        return res;
    }
    
	/// <summary>
	/// Set by RefreshBattleProps. Before that it is 0, so the rate is only the suit bonus.
	/// </summary>
	protected int battlePropRate_;
    //拼成的各战斗属性
    protected int hp_;
    protected int armor_;
    protected int motion_;
    protected int attack_;
    protected int hit_;
    protected int dodge_;
    protected int cri_;
    protected int tenacity_;
}
