/*
 * One row of the cabin name config. Load fills it from the keys id, type, name, level and
 * functionName. CabinConfigManager indexes these rows by id and groups them by type.
 */
using System;

[Serializable]
public class CabinNamesConfig
{
    public int id_;
    public int type_;
    public string name_;
    public int level_;
    public string functionLocalName_;

    /// <summary>
    /// The JSON key "functionName" fills functionLocalName_.
    /// </summary>
    public virtual void Load(JsonValue cabinNamesJson)
    {
        this.id_ = cabinNamesJson.Get("id").GetInt();
        this.type_ = cabinNamesJson.Get("type").GetInt();
        this.name_ = cabinNamesJson.Get("name").GetString();
        this.level_ = cabinNamesJson.Get("level").GetInt();
        this.functionLocalName_ = cabinNamesJson.Get("functionName").GetString();
    }
}
