/************
 * 水手管理
 * 水手子系统的入口
 * 管理水手相关的数据和行为
 ************/

using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A lazily created singleton. It keeps a level table keyed by star, a map from each sailor to its
/// in-cabin view, the current bar offer and the prison list.
/// </summary>
public class SailorManager : RootManager
{
	// The DB configuration for Sailor level info
	private Dictionary<int, List<SailorLevelInfo>> sailorLevelConfig_;
	
	// View
	private Dictionary<SailorInfo, SailorController> sailorObjectMap_;

	// The prefab path
	[NonSerialized]
	private static string SAILOR_PREFAB_PATH = "Character/Sailor";
	// Config file
	[NonSerialized]
	private static String SAILOR_LEVEL_CONFIG_FILE = "GameConfigSailor";
	[NonSerialized]
	private static string CONFIG_JSON_ROOT = "root";
	
	// Sailors are working out of the bar
	private SailorInfo[] barSailors_;
	// Sailors are remand in the prison
	private List<SailorInfo> prisonSailors_;

	[NonSerialized]
	private static SailorManager instance_;

	/// <summary>
	/// The instance is built on the first call and shared afterwards; Clear empties it but keeps
	/// the same instance.
	/// </summary>
	public static SailorManager GetInstance()
	{
		if (null == instance_)
			instance_ = new SailorManager();

		return instance_;
	}
	
	public SailorManager()
	{
		sailorLevelConfig_ = new Dictionary<int, List<SailorLevelInfo>>();
		sailorObjectMap_ = new Dictionary<SailorInfo, SailorController>();
		prisonSailors_ = new List<SailorInfo>();
	}
	
	/// <summary>
	/// Also empties the level table, so Init must run again before CalSailorExp or IsSailorUpgrade
	/// can find any levels.
	/// </summary>
	public virtual void Clear()
	{
		sailorLevelConfig_.Clear();
		sailorObjectMap_.Clear();
		barSailors_ = null;
		prisonSailors_.Clear();
	}
	
	public virtual SailorController GetSailorObject(SailorInfo sailor)
	{
		// The dictionary indexer throws KeyNotFoundException when the sailor has no view entry.
		return sailorObjectMap_[sailor];
	}
	
	/// <summary>
	/// Each element of the "root" array becomes a SailorLevelInfo and is appended under its star in
	/// file order. Running Init again without Clear appends the same levels a second time.
	/// </summary>
	public override void Init ()
	{
		JsonValue sailorLevelJson = HTUtility.LoadJsonConfig(SAILOR_LEVEL_CONFIG_FILE);
		JsonValue configRoot = sailorLevelJson.Get(CONFIG_JSON_ROOT);
		int levelCount = configRoot.GetLength();
		for (int i = 0; i < levelCount; i ++)
		{
			SailorLevelInfo level = new SailorLevelInfo();
			level.Init(configRoot.Get(i));
			AddSailorLevelConfig(level);
		}
	}
	
	/// <summary>
	/// Builds one view per sailor on the current ship. CreateSailor adds to the map with
	/// Dictionary.Add, which throws on a repeated sailor, so the map must be emptied before this is
	/// called again.
	/// </summary>
	public virtual void CreateModel()
	{
		ShipInfo shipInfo = PlayerInfo.GetInstance().GetCurShip();
		foreach (SailorInfo sailor in shipInfo.GetSailors())
		{
			CreateSailor(sailor);
		}
	}

	/// <summary>
	/// Only forgets the controllers; their GameObjects are not destroyed here.
	/// </summary>
	public virtual void ReleaseModel()
	{
		sailorObjectMap_.Clear();
	}

	/// <summary>
	/// The list order per star is the call order. The level walks below assume that order rises by
	/// exp threshold.
	/// </summary>
	public virtual void AddSailorLevelConfig(SailorLevelInfo sailorLevel)
	{
		List<SailorLevelInfo> levels = null;
		if (!sailorLevelConfig_.TryGetValue(sailorLevel.GetStar(), out levels))
		{
			levels = new List<SailorLevelInfo>();
			sailorLevelConfig_.Add(sailorLevel.GetStar(), levels);
		}
		levels.Add(sailorLevel);
	}
	
	/// <summary>
	/// Walks the star's levels in order. The last level whose threshold is at or below the sailor's
	/// exp is current, and the first above it is next. Example: thresholds 0, 100, 250 and exp 120
	/// give current 100 and next 250, so prev exp is 100 and next exp is 250. Exp 300 finds no
	/// next, so the sailor is set to max level with next exp 0. A star missing from the table
	/// changes nothing.
	/// </summary>
	public virtual void CalSailorExp(SailorInfo sailor)
	{
		List<SailorLevelInfo> levels = null;
		SailorLevelInfo currentLevel = null;
		SailorLevelInfo nextLevel = null;
		if (sailorLevelConfig_.TryGetValue(sailor.GetStar(), out levels))
		{
			foreach (SailorLevelInfo level in levels)
			{
				if (sailor.GetExp() < level.GetExp())
				{
					nextLevel = level;
					break;
				}
				currentLevel = level;
			}
			if (null != nextLevel)
			{
				sailor.SetLevel(currentLevel.GetLevel());
				sailor.SetPrevExp(currentLevel.GetExp());
				sailor.SetNextExp(nextLevel.GetExp());
				sailor.SetMilitary(currentLevel.GetMilitary());
				sailor.SetBusiness(currentLevel.GetBusiness());
				sailor.SetTrainMaxCount(currentLevel.GetTrainMaxCount());
			}
			else
			{
				sailor.SetLevel(currentLevel.GetLevel());
				sailor.SetNextExp(0);
				sailor.SetIsMaxLevel(true);
				sailor.SetMilitary(currentLevel.GetMilitary());
				sailor.SetBusiness(currentLevel.GetBusiness());
				sailor.SetTrainMaxCount(currentLevel.GetTrainMaxCount());
			}
		}

	}

	/// <summary>
	/// The same walk, using exp plus the gain. Example: thresholds 0, 100, 250, exp 120 and gain
	/// 150 reach 270, which lands on the 250 level; if that level number is above the stored one,
	/// the result is true.
	/// </summary>
	public virtual bool IsSailorUpgrade(SailorInfo sailor, int exp) 
	{
		bool isUpgrade = false;
		List<SailorLevelInfo> levels = null;
		SailorLevelInfo currentLevel = null;
		SailorLevelInfo nextLevel = null;
		if (sailorLevelConfig_.TryGetValue(sailor.GetStar(), out levels))
		{
			foreach (SailorLevelInfo level in levels)
			{
				if (sailor.GetExp() + exp < level.GetExp())
				{
					nextLevel = level;
					break;
				}
				currentLevel = level;
			}
			Debug.Log("Next Level:" + currentLevel.GetLevel());
			if (null != currentLevel && currentLevel.GetLevel() > sailor.GetLevel())
				isUpgrade = true;
		}
		return isUpgrade;
	}

	/// <summary>
	/// Returns null while the cabin is not loaded. Otherwise it drops any old view and builds a
	/// fresh one, so the map never holds two entries for one sailor.
	/// </summary>
	public virtual SailorController RefreshSailorView(SailorInfo sailor)
	{
		if (!CabinManager.GetInstance().IsLoaded())
			return null;
		
		Debug.Log("refresh the sailor view");
		if (sailorObjectMap_.ContainsKey(sailor))
		{
			SailorController controller = sailorObjectMap_[sailor];
			GameObject obj = null;
			// A controller whose GameObject Unity has destroyed compares equal to null, so only
			// its map entry needs removing.
			if (null == controller)
			{
				sailorObjectMap_.Remove(sailor);
				return CreateSailor(sailor);
			}
			else
				obj = controller.gameObject;
			sailorObjectMap_.Remove(sailor);
			GameObject.Destroy(obj);
			Debug.Log("try to destry the sailor controller");
			return CreateSailor(sailor);
		}
		else
		{
			return CreateSailor(sailor);
		}
	}
	
	public virtual void RemoveSailorObject(SailorInfo sailor)
	{
		if (!sailorObjectMap_.ContainsKey(sailor))
			return;
		Debug.Log("remove sailor " + sailor.GetIcon());
		SailorController unit = sailorObjectMap_[sailor];
		if (unit != null)
		{
			sailorObjectMap_.Remove(sailor);
			GameObject.Destroy(unit.gameObject);
		}
	}
	
	/// <summary>
	/// The sailor joins the current ship and is housed in cabin index 0, and FoundHome also builds
	/// its view; the result is always true.
	/// </summary>
	public virtual bool RecruitSailor(SailorInfo sailor)
	{
		PlayerInfo playerInfo = PlayerInfo.GetInstance();
		playerInfo.GetCurShip().AddSailor(sailor);
		Debug.Log("recruit the sailors id:" + sailor.GetID() + " name:" + sailor.GetLocalName());
		ShipInfo shipInfo = PlayerInfo.GetInstance().GetCurShip();
		CabinInfo cabin = shipInfo.GetCabin(0);
		FoundHome(sailor, cabin);
		AudioManager.GetInstance().PlaySound(AudioManager.SoundType.Employ);
		return true;
	}
	
	/// <summary>
	/// Marks the sailor as working in the cabin, adds it there and rebuilds its view; the result is
	/// always true.
	/// </summary>
	public virtual bool EmploySailor(SailorInfo sailor, CabinInfo cabin)
	{
		AudioManager.GetInstance().PlaySound(AudioManager.SoundType.Employ);
		PlayerInfo playerInfo = PlayerInfo.GetInstance();
		sailor.Working(cabin);
		cabin.AddSailor(sailor);
		RefreshSailorView(sailor);
		return true;
	}
	
	// Found a sailor a new home
	public virtual void FoundHome(SailorInfo sailor, CabinInfo cabin)
	{
		// CreateSailor registers the view with Dictionary.Add, so the sailor must not already have
		// one.
		cabin.AddSailor(sailor);
		this.CreateSailor(sailor);
	}
	
	/// <summary>
	/// Only a working sailor is handled: it leaves its work cabin, is set to no work and gets a
	/// rebuilt view, while its home cabin is left as it was.
	/// </summary>
	public virtual void FireSailor(SailorInfo sailor)
	{
		if (sailor.IsWorking())
		{
			CabinInfo cabin = sailor.GetWorkCabin();
			// At living first (SailorManager.FoundHome)
			sailor.GetWorkCabin().RemoveSailor(sailor);
			sailor.NoWork();
			RefreshSailorView(sailor);
			AudioManager.GetInstance().PlaySound(AudioManager.SoundType.Fire);
		}
		else
			Debug.LogError("this sailor are capable to find a sailor" + sailor);
	}
	
	// At living first
	public virtual void FireAllSailors(CabinInfo cabin)
	{
		// Each id from the cabin is looked up on the current ship and passed to FireSailor.
		long[] sailors = cabin.GetSailors();
		PlayerInfo playerInfo = PlayerInfo.GetInstance();
		foreach (long sailorId in sailors)
		{
			SailorInfo sailor = playerInfo.GetCurShip().GetSailor(sailorId);
			FireSailor(sailor);
		}
	}

	/// <summary>
	/// The sailor must be on the current ship. It then leaves the living cabin, its work cabin if
	/// working and the ship, and its view is destroyed last.
	/// </summary>
	public virtual void ExpelSailor(SailorInfo sailor)
	{
		PlayerInfo playerInfo = PlayerInfo.GetInstance();
		if (!playerInfo.GetCurShip().IsSailorIn(sailor.GetID()))
		{
			Debug.LogError("could not find the sailor " + sailor);
			return;
		}
		CabinManager.GetInstance().GetLivingCabin().RemoveSailor(sailor);

		// remove immediately
		if (sailor.IsWorking())
		{
			CabinInfo cabin = sailor.GetWorkCabin();
			sailor.GetWorkCabin().RemoveSailor(sailor);
		}
		playerInfo.GetCurShip().RemoveSailor(sailor);
		this.RemoveSailorObject(sailor);
	}
	
	private SailorController CreateSailor(SailorInfo sailor)
	{
		// A root prefab holds a copy of the model chosen by the sailor's icon id. The model is
		// named "sailor", scaled up threefold and placed at the root's origin.
		GameObject root = (GameObject)MonoBehaviour.Instantiate(Resources.Load(SAILOR_PREFAB_PATH, typeof(GameObject)));
		root.transform.localScale = new Vector3(1,1,1);
		
		GameObject sailorObject = SailorModelFactory.GetInstance().GetSailorModel(sailor.GetIcon());
		GameObject sailorModel = (GameObject)MonoBehaviour.Instantiate(sailorObject);
		sailorModel.transform.parent = root.transform;
		sailorModel.name = "sailor";
		Vector3 scale = sailorModel.transform.localScale;
		sailorModel.transform.localScale = new Vector3(scale.x * 3, 
		                    scale.y * 3, scale.z * 3);
		sailorModel.transform.localPosition = new Vector3(0f, 0f, 0f);
		
		SailorController sailorController = BuildSailorController(sailor, root);
		if (null == sailorController)
		{
			MonoBehaviour.Destroy(root);
			return null;
		}
		return sailorController;
	}
	
	private SailorController BuildSailorController(SailorInfo sailor, GameObject characterObject)
	{
		SailorController controller = null;
		// Every view gets a SailorInHomeController. Adding to the map throws if the sailor is
		// already present, which is why RefreshSailorView removes the old entry first.
		controller = characterObject.AddComponent<SailorInHomeController>();
		controller.Init(sailor);
		sailorObjectMap_.Add(sailor, controller);
		return controller;
	}
	
	/// <summary>
	/// An empty reply stores null, so GetBarSailors returns null rather than an empty array.
	/// </summary>
	public virtual void SetBarSailors(JsonValue jsonData)
	{
		if (jsonData.GetLength() > 0)
			barSailors_ = ParseSailors(jsonData);
		else
			barSailors_ = null;
	}

	public virtual SailorInfo[] GetBarSailors()
	{
		return barSailors_;
	}

	/// <summary>
	/// Four stars or more counts as high, the same threshold that triggers the second expel dialog
	/// in the list item. Null slots are skipped.
	/// </summary>
	public virtual bool DoBarHasHightStarSailor()
	{
		bool hasHightStar = false;
		if (null != barSailors_)
		{
			for (int i = 0; i < barSailors_.Length; i ++)
			{
				if (null != barSailors_[i] && barSailors_[i].GetStar() >= 4)
				{
					hasHightStar = true;
					break;
				}
			}
		}
		return hasHightStar;
	}

	/// <summary>
	/// A null reply keeps the previous list. Otherwise the list is replaced and sorted by
	/// SailorInfo's own comparison.
	/// </summary>
	public virtual void SetPrisonSailors(JsonValue jsonData)
	{
		if (jsonData.IsNull())
			return;
		prisonSailors_.Clear();
		for (int i = 0; i < jsonData.GetLength(); i ++)
		{
			SailorInfo sailor = ParseSailor(jsonData.Get(i));
			prisonSailors_.Add(sailor);
		}
		prisonSailors_.Sort();
	}
	
	/// <summary>
	/// Builds a new list on each call; nothing is stored in the manager.
	/// </summary>
	public virtual List<SailorInfo> GetRewardSailors (JsonValue jsonData)
	{
		List<SailorInfo> rewardSailors = new List<SailorInfo>();
		for (int i = 0; i < jsonData.GetLength(); i ++)
		{
			SailorInfo sailor = ParseSailor(jsonData.Get(i));
			rewardSailors.Add(sailor);
		}
		return rewardSailors;
	}
	
	private SailorInfo ParseSailor(JsonValue jsonData)
	{
		SailorInfo sailor = new SailorInfo();
		sailor.Init(jsonData);
		return sailor;
	}

	/// <summary>
	/// The array has exactly one SailorInfo per JSON element, in the same order.
	/// </summary>
	private SailorInfo[] ParseSailors(JsonValue jsonData)
	{
		SailorInfo[] sailors = new SailorInfo[jsonData.GetLength()];
		for (int i = 0; i < jsonData.GetLength(); i ++)
		{
			SailorInfo sailor = new SailorInfo();
			sailor.Init(jsonData.Get(i));
			sailors[i] = sailor;
		}
		return sailors;
	}

	public virtual List<SailorInfo> GetPrisonSailors()
	{
		return prisonSailors_;
	}

	public virtual void RemovePrisonSailor(SailorInfo sailor)
	{
		prisonSailors_.Remove(sailor);
	}

	/// <summary>
	/// Keeps only sailors with four stars or more.
	/// </summary>
	public virtual void RemoveLowStarSailors()
	{
		prisonSailors_.RemoveAll((sailor) => 
		                         sailor.GetStar() <= 3);
	}
}
