/*
 * Describes one equipment type. The JSON Init takes the kind from the type id's text before the
 * first underscore, and the other Init sets the id and kind directly, with level and equipSet at
 * 0.
 */
using System;
using UnityEngine;
using Boo.Lang;


[Serializable]
public class EquipTypeConfig
{
    [NonSerialized]
    private const string SPLIT_KIND_ID = "_";
    public string typeId_;
    public EquipType kind_;
    public int level_;
    public int equipSet_;

    public virtual bool Init(JsonValue jsonValue)
    {
        this.typeId_ = jsonValue.Get("type").GetString();
        // For example, "sail_3" splits into "sail" and "3", and "sail" is parsed into EquipType.
        // Enum.Parse here is case-sensitive and throws when no member matches.
        string[] strs = this.typeId_.Split(new char[]{"_"[0]});
        this.kind_ = (EquipType) Enum.Parse(typeof(EquipType), strs[0]);
        this.level_ = jsonValue.Get("level").GetInt();
        this.equipSet_ = jsonValue.Get("equipSet").GetInt();
        return true;
    }

    public virtual void Init(string typeId, EquipType kind)
    {
        this.typeId_ = typeId;
        this.kind_ = kind;
        this.level_ = 0;
        this.equipSet_ = 0;
    }
}
