/*
 * Pairs a config file id with its version. Init and ToJsonValue use the same keys, configVersion
 * and configId, so the output of ToJsonValue reads back through Init.
 */
using System;

[Serializable]
public class ConfigFileItem
{
    public int configVersion_;
    public string configId_;

    public virtual bool Init(JsonValue jsonData)
    {
        configVersion_ = jsonData.Get("configVersion").GetInt();
        configId_ = jsonData.Get("configId").GetString();
        return true;
    }

    public virtual JsonValue ToJsonValue()
    {
        JsonValue jsonData = new JsonValue();
        jsonData.Add("configVersion", configVersion_);
        jsonData.Add("configId", configId_);
        return jsonData;
    }

    public virtual string GetConfigId()
    {
        return configId_;
    }

    public virtual int GetConfigVersion()
    {
        return configVersion_;
    }
}
