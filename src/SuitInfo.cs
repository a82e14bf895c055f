/*
 * Holds one suit's id, mesh, logo and their colors, loaded from JSON by Init and written back by
 * ToJson under the same keys. A null or JSON-null input falls back to SetupData, which sets only
 * the default id.
 */
using System;
using UnityEngine;

[Serializable]
public class SuitInfo
{
    public int id_;
    public int meshId_;
    public int meshColor_;
    public int logoId_;
    public int logoColor_;
    public virtual void Init(JsonValue json)
    {
        if (json == null || json.IsNull())
        {
            SetupData();
            return;
        }
        // A missing id takes the default suit id; the other four keys are read without a fallback.
        id_ = JsonUtility.GetInt(json, "id", GlobalConfig.DEFAULT_SUIT_ID);
        meshId_ = json.Get("mesh").GetInt();
        logoId_ = json.Get("logo").GetInt();
        meshColor_ = json.Get("meshColor").GetInt();
        logoColor_ = json.Get("logoColor").GetInt();
    }

    public virtual void SetupData()
    {
        // Only the id is set, so mesh, logo and colors keep their current values, which are 0 on a
        // new object.
        this.id_ = GlobalConfig.DEFAULT_SUIT_ID;
    }

    public virtual SuitInfo Copy()
    {
        // Copies all five fields into a new object, so changes to the copy do not reach this one.
        var ret = new SuitInfo();
        ret.id_ = id_;
        ret.meshId_ = meshId_;
        ret.meshColor_ = meshColor_;
        ret.logoId_ = logoId_;
        ret.logoColor_ = logoColor_;
        return ret;
    }

    public virtual JsonValue ToJson()
    {
        var ret = new JsonValue();
        ret.Add("id", id_);
        ret.Add("mesh", meshId_);
        ret.Add("logo", logoId_);
        ret.Add("meshColor", meshColor_);
        ret.Add("logoColor", logoColor_);
        return ret;
    }
}
