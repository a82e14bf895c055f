/*
 * Loads crystal configs from JSON into a dictionary keyed by knapsack type and builds CrystalItem
 * objects that pair a config with a knapsack entry. Init must run before GetConfig, Create or Get
 * can find anything.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Boo.Lang.Runtime;


[Serializable]
public class CrystalManager : RootManager
{
	// 配制文件的key
	[NonSerialized]
	private static string CONFIG_ROOT = "root";

	// 配制文件的路径
	[NonSerialized]
	private static string CONFIG_FILE = "GameConfigCrystal";

	private Dictionary<KnapsackType, CrystalConfig> data_;
	
	// 单件实例
	[NonSerialized]
	static private CrystalManager instance_ = null;
	
	public CrystalManager ()
	{
		data_ = new Dictionary<KnapsackType, CrystalConfig>();
	}
	
	static public CrystalManager GetInstance()
	{
		if (RuntimeServices.EqualityOperator(instance_, null))
		{
			instance_ = new CrystalManager();
		}
		return instance_;
	}
	
	public override void Init ()
	{
		// Each element under the root key becomes one config; a later element with the same
		// knapsack type overwrites an earlier one, and since nothing is cleared here, calling Init
		// again merges into the existing data.
		JsonValue datas = HTUtility.LoadJsonConfig(CONFIG_FILE).Get(CONFIG_ROOT);
		int i = 0;
		for (i = 0; i < datas.GetLength(); i++)
		{
			CrystalConfig config = new CrystalConfig();
			config.Init(datas.Get(i));
			data_[config.GetKnapsackType()] = config;
		}
	}

	public virtual void Clear ()
	{
		data_.Clear();
	}
	
	public virtual CrystalConfig GetConfig (KnapsackItem item)
	{
		return GetConfig(item.GetItemType());
	}
	
	public virtual CrystalConfig GetConfig (KnapsackType k)
	{
		CrystalConfig config = null;
		// For an unknown type TryGetValue leaves config null, so callers get null rather than an
		// exception.
		data_.TryGetValue(k, out config);
		return config;
	}
	
	public virtual CrystalItem Create (int id)
	{
		// Positive ids are cast directly to KnapsackType, so an id with no loaded config still
		// yields an item, with a null config.
		if (id <= 0) return null;
		
		KnapsackType type = (KnapsackType)id;
		CrystalItem item = new CrystalItem();
		item.SetConfig(GetConfig(type));
		item.SetItem(KnapsackItem.Create(type, 1));
		return item;
	}

	public virtual CrystalItem Get (int id)
	{
		if (id <= 0) return null;
		
		KnapsackType type = (KnapsackType)id;
		CrystalItem item = new CrystalItem();
		item.SetConfig(GetConfig(type));
		// Unlike Create, which wraps a newly made KnapsackItem, this wraps whatever
		// KnapsackManager holds for the type.
		item.SetItem(KnapsackManager.GetInstance().Get(type));
		return item;
	}
}
