/*
 * Tracks the version of each local config file, keyed by config id, in the index file
 * GameConfigConfigFile under "root". ToRequestJsonValue emits the same list under "configs".
 * UpdateConfig takes a newer version of a known file: it writes the file's content under its id
 * and then rewrites the index through Save.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Com.Nucleus;
using Boo.Lang;
using UnityScript.Lang;
using System.Runtime.CompilerServices;

[Serializable]
public class ConfigFileManager
{
    [NonSerialized]
    public const string CONFIG_NET_JSON_ROOT = "configs";

    [NonSerialized]
    private static ConfigFileManager instance_;

    [NonSerialized]
    public const string CONFIG_FILE_NAME = "GameConfigConfigFile";

    [NonSerialized]
    public const string CONFIG_JSON_ROOT = "root";
    private Dictionary<string, ConfigFileItem> configFileItems_;

    public static ConfigFileManager GetInstance()
    {
        if (instance_ == null)
        {
            instance_ = new ConfigFileManager();
        }
        return instance_;
    }

    public ConfigFileManager()
    {
        this.configFileItems_ = new Dictionary<string, ConfigFileItem>();
    }

    public virtual void Clear()
    {
        this.configFileItems_.Clear();
    }

    /// <summary>
    /// Clears first so a rerun does not collide with old entries. Dictionary.Add throws on a
    /// configId that appears twice in the file.
    /// </summary>
    public virtual bool Init()
    {
        this.Clear();
        JsonValue configJson = HTUtility.LoadJsonConfig(CONFIG_FILE_NAME);
        JsonValue list = configJson.Get(CONFIG_JSON_ROOT);
        for (int i = 0; i < list.GetLength(); i++)
        {
            JsonValue jsonData = list.Get(i);
            ConfigFileItem item = new ConfigFileItem();
            item.Init(jsonData);
            this.configFileItems_.Add(item.GetConfigId(), item);
        }
        return true;
    }

    public virtual JsonValue ToRequestJsonValue()
    {
        JsonValue jsonData = new JsonValue();
        JsonValue list = JsonValue.Array();
        foreach (ConfigFileItem item in this.configFileItems_.Values)
        {
            list.Add(item.ToJsonValue());
        }
        jsonData.Add(CONFIG_NET_JSON_ROOT, list);
        return jsonData;
    }

    /// <summary>
    /// Writes under "root", the key Init reads, so a saved index loads back unchanged.
    /// </summary>
    public virtual void Save()
    {
        JsonValue jsonData = new JsonValue();
        JsonValue list = JsonValue.Array();
        foreach (ConfigFileItem item in this.configFileItems_.Values)
        {
            list.Add(item.ToJsonValue());
        }
        jsonData.Add(CONFIG_JSON_ROOT, list);
        HTUtility.SaveJsonConfig(CONFIG_FILE_NAME, jsonData);
    }

    /// <summary>
    /// Only ids already in the index with a strictly greater version are accepted: with version 3
    /// stored, an incoming 3 is ignored and a 4 replaces it. Unknown ids are ignored. The "content"
    /// field holds JSON as a string, which is converted before it is saved.
    /// </summary>
    public virtual void UpdateConfig(JsonValue jsonData)
    {
        bool save = false;
        ConfigFileItem item = new ConfigFileItem();
        item.Init(jsonData);
        UnityEngine.Debug.Log("[ConfigFileManager] Begin Update Config File: " + item.GetConfigId());
        if (this.configFileItems_.ContainsKey(item.GetConfigId()) && (item.GetConfigVersion() > this.configFileItems_[item.GetConfigId()].GetConfigVersion()))
        {
            this.configFileItems_[item.GetConfigId()] = item;
            HTUtility.SaveJsonConfig(item.GetConfigId(), JsonUtility.ToObjectFromJS(jsonData.Get("content").GetString()));
            UnityEngine.Debug.Log("[ConfigFileManager] Finish Update Config File: " + item.GetConfigId());
            save = true;
        }
        if (save)
        {
            this.Save();
        }
    }
}
