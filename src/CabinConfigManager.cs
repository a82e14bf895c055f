/*
 * Loads and indexes the cabin configuration as a lazily created singleton. Init reads two JSON
 * files, the name rows first and then the value rows. The names come first because each value row
 * of military type copies its name and id from the first name row of its type. Values are grouped
 * by type and then by level in CabinValueConfigList, and the level-1 military rows are also kept
 * in their own list. The lookup methods then answer by type or by name id, with fallbacks to level
 * 1, level 80 or an empty string.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Boo.Lang;
using System.Linq;

[Serializable]
public class CabinConfigManager : RootManager
{
    /// <summary>
    /// Indexed by the int value of CabinType. Entry i has i+1 as its hundreds digit, so
    /// ConvertTypeIndexToName(201) gives index 1, and GetConfigTypeId of that index gives back 201.
    /// </summary>
    [NonSerialized]
    public static readonly int[] CABIN_TYPE_CONFIG_IDS = new int[]{101, 201, 300};

    [NonSerialized]
    private static CabinConfigManager instance_;

    [NonSerialized]
    private const string CABIN_NAMES_CONFIG_NAME = "GameConfigCabinName";

    [NonSerialized]
    private const string CABIN_VALUES_CONFIG_NAME = "GameConfigCabin";

    [NonSerialized]
    public const int BUSSINESS_CABIN_TYPE = 201;

    [NonSerialized]
    public const int LIVING_CABIN_TYPE = 101;

    /// <summary>
    /// Keyed by cabin config type; each list is keyed by level.
    /// </summary>
    private Dictionary<int, CabinValueConfigList> cabinValueMap_;

    /// <summary>
    /// Only value rows of military type whose level is 1, in file order.
    /// </summary>
    private List<CabinValueConfig> militaryValues_;

    //建筑名称Map
    private Dictionary<int, CabinNamesConfig> cabinNameMap_;

    /// <summary>
    /// Name rows grouped by type in file order; RandomCabinNameId and the military naming in Init
    /// read these lists.
    /// </summary>
    private Dictionary<int, List<CabinNamesConfig>> typeToNamesMap_;

    public static CabinConfigManager GetInstance() {
        if (instance_ == null) {
            instance_ = new CabinConfigManager();
        }
        return instance_;
    }

    public CabinConfigManager() {
        cabinValueMap_ = new Dictionary<int, CabinValueConfigList>();
        militaryValues_ = new List<CabinValueConfig>();
        cabinNameMap_ = new Dictionary<int, CabinNamesConfig>();
        typeToNamesMap_ = new Dictionary<int, List<CabinNamesConfig>>();
    }

    /// <summary>
    /// Empties all four collections. Init adds to whatever they already hold.
    /// </summary>
    public virtual void Clear() {
        cabinValueMap_.Clear();
        militaryValues_.Clear();
        cabinNameMap_.Clear();
        typeToNamesMap_.Clear();
    }

    public override void Init() {
        JsonValue rootValueJson = HTUtility.LoadJsonConfig(CABIN_VALUES_CONFIG_NAME).Get("root");
        JsonValue rootNameJson = HTUtility.LoadJsonConfig(CABIN_NAMES_CONFIG_NAME).Get("root");
        int i = 0;
        i = 0;
        for (; i < rootNameJson.GetLength(); i++) {
            JsonValue cabinNamesJson = rootNameJson.Get(i);
            CabinNamesConfig namesConf = new CabinNamesConfig();
            namesConf.Load(cabinNamesJson);
            cabinNameMap_[namesConf.id_] = namesConf;
            List<CabinNamesConfig> typeNames = new List<CabinNamesConfig>();
            if (typeToNamesMap_.ContainsKey(namesConf.type_)) {
                typeNames = typeToNamesMap_[namesConf.type_];
            } else {
                typeNames = new List<CabinNamesConfig>();
                typeToNamesMap_[namesConf.type_] = typeNames;
            }
            typeNames.Add(namesConf);
        }
        i = 0;
        for (; i < rootValueJson.GetLength(); i++) {
            JsonValue cabinValueJson = rootValueJson.Get(i);
            CabinValueConfig cabinValue = new CabinValueConfig();
            cabinValue.Load(cabinValueJson);
            CabinValueConfigList cabinValues = null;
            if (!cabinValueMap_.ContainsKey(cabinValue.type_)) {
                cabinValues = new CabinValueConfigList();
                cabinValueMap_.Add(cabinValue.type_, cabinValues);
            } else {
                cabinValues = cabinValueMap_[cabinValue.type_];
            }
            // Military value rows take the name and id of the first name row of their type. This
            // needs at least one name row of that type, or the lookup by type throws.
            if (ConvertTypeIndexToName(cabinValue.type_) == CabinType.military) {
                if (cabinValue.level_ == 1) {
                    militaryValues_.Add(cabinValue);
                }
                List<CabinNamesConfig> names = typeToNamesMap_[cabinValue.type_];
                CabinNamesConfig nameObj = names[0];
                string name = nameObj.name_;
                cabinValue.name_ = name;
                cabinValue.id_ = nameObj.id_;
            }
            cabinValues.AddValue(cabinValue);
        }
    }

    public static int GetConfigTypeId(CabinType type) {
        return CABIN_TYPE_CONFIG_IDS[((int)type)];
    }

    /// <summary>
    /// Integer division keeps the hundreds digit and shifts it to a zero-based enum value: 101
    /// gives 0, 201 gives 1 and 300 gives 2.
    /// </summary>
    public static CabinType ConvertTypeIndexToName(int typeIndex) {
        return ((CabinType)((typeIndex / 100) - 1));
    }

    /**
     * 通过建筑种类获取1级建筑的值
     */
    public virtual CabinValueConfig GetBuildingValuesByCabinType(CabinType type) {
        return GetBuildingValues( CABIN_TYPE_CONFIG_IDS[((int)type)]);
    }

    /// <summary>
    /// Returns the level-1 row of the type. It gives null when the type is unknown; a known type
    /// without a level-1 row makes the dictionary indexer throw.
    /// </summary>
    public virtual CabinValueConfig GetBuildingValues(int type) {
        CabinValueConfigList buildValueArray = GetCabinValueConfigList(type);
        return buildValueArray == null ? null : buildValueArray.values_[1];
    }


    /// <summary>
    /// Random.Range with int bounds excludes the upper bound, so the index covers 0 to count-1. The
    /// type must have name rows.
    /// </summary>
    public virtual CabinNamesConfig RandomCabinNameId(int type) {
        List<CabinNamesConfig> names = typeToNamesMap_[type];
        int index = UnityEngine.Random.Range(0, Enumerable.Count(names));
        return names[index];
    }

    /**
     *  随机产生房产
     */
    public virtual CabinNamesConfig RandomCabinNameId() {
        // Draws a type uniformly and then a name within it, so names of sparse types come up more
        // often. With two types holding 1 and 4 names, the lone name has a 1/2 chance and each of
        // the four has 1/8.
        int[] param = new int[Enumerable.Count(typeToNamesMap_)];
        int randomType = UnityEngine.Random.Range(0, Enumerable.Count(typeToNamesMap_));
        this.typeToNamesMap_.Keys.CopyTo(param, 0);
        return RandomCabinNameId(param[randomType]);
    }

    public virtual List<CabinValueConfig> GetMilitaryValues() {
        return militaryValues_;
    }

    /// <summary>
    /// Unknown ids give string.Empty rather than null.
    /// </summary>
    public virtual string GetCabinName(int id) {
        CabinNamesConfig cabinNameObj = null;
        bool contain = cabinNameMap_.TryGetValue(id, out cabinNameObj);
        if (contain) {
            return cabinNameObj.name_;
        }
        return string.Empty;
    }

    /// <summary>
    /// The id must be present, because GetCabinNamesConfig returns null for unknown ids.
    /// </summary>
    public virtual int GetCabinType(int id) {
        CabinNamesConfig nameConfig = GetCabinNamesConfig(id);
        return nameConfig.type_;
    }

    public virtual CabinNamesConfig GetCabinNamesConfig(int id) {
        return !cabinNameMap_.ContainsKey(id) ? null : cabinNameMap_[id];
    }

    public virtual CabinValueConfigList GetCabinValueConfigList(int type) {
        return !cabinValueMap_.ContainsKey(type) ? null : cabinValueMap_[type];
    }

    /**
     * 获取房产某些等级的值
     * 没有该等级的房产就返回80级的大概
     */
    public virtual CabinValueConfig GetLevelValueConfig(int id, int level) {
        int type = GetCabinNamesConfig(id).type_;
        return GetLevelValueConfigByType(type, level);
    }

    /// <summary>
    /// Falls back to the level-80 row when the requested level is absent; for example, asking for
    /// level 95 with no such row returns level 80. The type must exist in the value map.
    /// </summary>
    public virtual CabinValueConfig GetLevelValueConfigByType(int type, int level) {
        CabinValueConfigList buildValueArray = GetCabinValueConfigList(type);
        CabinValueConfig levelValue = null;
        buildValueArray.values_.TryGetValue(level, out levelValue);
        return levelValue != null ? levelValue : buildValueArray.values_[80];
    }

    /**
     * 判断当前的建筑是否商业建筑
     */
    public virtual bool IsBusinessCabin(int id) {
        // Compares the name row's type with the config id 201, not with a CabinType value.
        int type = GetInstance().GetCabinType(id);
        return ((type == BUSSINESS_CABIN_TYPE) ? 1 : 0) != 0;
    }
}
