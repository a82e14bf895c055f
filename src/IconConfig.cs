/*
 * Extends the base requirement config with a sailor flag, set when the JSON "needSailor" integer
 * is positive.
 */
using System;
using UnityEngine;

[Serializable]
public class IconConfig : RequireConfig
{
    public bool needSailor_;

    public override void Init(JsonValue requireJson)
    {
        base.Init(requireJson);

        needSailor_ = requireJson.Get("needSailor").GetInt() > 0 ? true : false;
    }
}
