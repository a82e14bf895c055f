/*
 * Holds a sail logo id together with its equip type and sail model type strings, read from three
 * JSON keys.
 */
using System;

[Serializable]
public class SailLogoConfig {
    public string equipTypeId_;
    public int logoId_;
    public string sailModelType_;

    public void Init(JsonValue json)
    {
        equipTypeId_ = json.Get("equipType").GetString();
        logoId_ = json.Get("logoId").GetInt();
        sailModelType_ = json.Get("sailModelType").GetString();
    }
}
