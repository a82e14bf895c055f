/*
 * Singleton store of nobility ranks keyed by level, filled by Init from the root array of the
 * nobility config.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Nobility manager.
/// </summary>
[Serializable()]
public class NobilityManager : RootManager
{
	private static NobilityManager		instance_;
	private static string CONFIG_FILE	 					= "GameConfigNobility";
	private static string CONFIG_JSON_ROOT 					= "root";
	/// <summary>
	/// Holds one entry per level, and GetData returns this same dictionary.
	/// </summary>
	private Dictionary<int, NobilityInfo>		data_ 		= new Dictionary<int, NobilityInfo>();
	
	public static NobilityManager GetInstance()
	{
		if(instance_ == null)
		{
			instance_ = new NobilityManager();
		}
		return instance_;
	}

	public virtual void Clear()
	{
		this.data_.Clear();
	}
	
	/// <summary>
	/// This does not clear the store first, so calling Init a second time without Clear replaces
	/// every level and logs each one as dirty.
	/// </summary>
	public override void Init()
	{
		JsonValue json		= HTUtility.LoadJsonConfig(CONFIG_FILE);
		JsonValue rootJson	= json.Get(CONFIG_JSON_ROOT);
		
		for(int i = 0; i < rootJson.GetLength(); i++)
		{
			NobilityInfo nobility	= new NobilityInfo();
			nobility.Init(rootJson.Get(i));
			this.AddNobility(nobility);
		}
	}
	
	public virtual void AddNobility(NobilityInfo nobility)
	{
		// On a duplicate level, the later entry wins and an error is logged.
		if(data_.ContainsKey(nobility.GetLevel()))
		{
			data_[nobility.GetLevel()] = nobility;
			Debug.LogError("[NobilityManager] dirty data level:" + nobility.GetLevel());
		}
		else
		{
			data_.Add(nobility.GetLevel(), nobility);
		}
	}
	
	public virtual NobilityInfo Get(int key)
	{
		NobilityInfo target = null;
		// A missing level leaves target null, so callers get null rather than an exception.
		data_.TryGetValue(key, out target);
		return target;
	}
	
	public virtual Dictionary<int, NobilityInfo> GetData()
	{
		return this.data_;
	}
}
