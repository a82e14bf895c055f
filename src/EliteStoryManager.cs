/*
 * A lazily created singleton that holds every elite chapter keyed by chapter id. Init builds the
 * map from the chapter config, attaches each enemy from the enemy config to its chapter and sorts
 * each chapter's enemies. RefreshInfo later overwrites the remaining fight counts from server data
 * and records the fetch time. Unlock checks compare chapter ids with the player's normal and elite
 * progress, and OpenNextEliteStory raises the elite progress after a win.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class EliteStoryManager : RootManager {
	[NonSerialized]
	private static EliteStoryManager instance_;

	[NonSerialized]
	private const string ELITE_CONFIG_FILE_NAME = "ClientConfigEliteStory";
	[NonSerialized]
	private const string ENEMY_CONFIG_NAME = "GameConfigEliteStoryEnemy";

	private Dictionary<int, EliteStory> eliteStoryMap_;
	private long lastFetchTime_;

	public static EliteStoryManager GetInstance() {
		if (instance_ == null) {
			instance_ = new EliteStoryManager();
		}

		return instance_;
	}

	public EliteStoryManager() {
		eliteStoryMap_ = new Dictionary<int, EliteStory>();
	}

	public virtual void Clear() {
		eliteStoryMap_.Clear();
	}

	public override void Init() {
		JsonValue jsonData = HTUtility.LoadJsonConfig(ELITE_CONFIG_FILE_NAME);
		JsonValue root = jsonData.Get("root");

		for (int xValue = 0; xValue < root.GetLength(); ++xValue) {
			JsonValue currentConfig = root.Get(xValue);
			
			EliteStory story = new EliteStory();
			story.Init(currentConfig);

			// A duplicate id is logged, and the later entry then replaces the earlier one.
			if (eliteStoryMap_.ContainsKey(story.GetChapterId())) {
				Debug.Log("[error] elite story has the same id ");
			}

			eliteStoryMap_[story.GetChapterId()] = story;
		}


		jsonData = HTUtility.LoadJsonConfig(ENEMY_CONFIG_NAME);
		root = jsonData.Get("root");
		for (int xValue = 0; xValue < root.GetLength(); ++xValue) {
			StoryEnemy enemy = new StoryEnemy();
			enemy.Init(root.Get(xValue));
			
			// Enemies whose story id matches no chapter are logged and skipped.
			EliteStory story = GetEliteStory(enemy.GetStoryId());
			if (story == null) {
				Debug.Log("[error] elite story has the same id " + enemy.GetStoryId());
				continue;
			}

			story.AddEnemy(enemy);
		}


		// Sorting uses StoryEnemy's default comparison and sets the order in which cards fill the
		// enemy slots.
		foreach (EliteStory story in eliteStoryMap_.Values) {
			story.SortEnemy();
		}

	}

	/** 更新数值 **/
	public virtual void RefreshInfo(JsonValue json) {
		// Expects an array of objects with chapterId and availableCount. Unknown chapters are
		// logged and skipped, and the fetch time is stored even when the array is empty.
		if (json == null || json.IsNull()) return;

		for (int index = 0; index < json.GetLength(); ++index) {
			JsonValue singleJson = json.Get(index);
			EliteStory story = GetEliteStory(singleJson.Get("chapterId").GetInt());
			if (story != null) {
				story.SetAvailaleCount(singleJson.Get("availableCount").GetInt());
			} else {
				Debug.Log("[error] elite story " + singleJson.Get("chapterId").GetInt() + " could not find in config!");
			}
		}

		lastFetchTime_ = GameManager.GetInstance().GetCurrentTime();
	}

	public virtual void DecAvailableCount(int eliteStoryId) {
		EliteStory story = GetEliteStory(eliteStoryId);

		if (story == null) {
			Debug.Log("[error] could not find this eliteStory " + eliteStoryId);
		} else {
			story.DecAvailableCount();
		}
	}

    /// <summary>
    /// Splits time into periods of EliteStoryFetchInterval and requests a refetch whenever the
    /// current time falls in a different period from the last fetch. For example, with an interval
    /// of 100, a fetch at 250 and a check at 310 fall in periods 2 and 3, so the result is true.
    /// </summary>
    public virtual bool IsRequireFetchInfo() {
    	int currentPeriod = (int)(GameManager.GetInstance().GetCurrentTime()/GlobalConfigManager.EliteStoryFetchInterval);
    	int lastPeroid = (int)(lastFetchTime_/GlobalConfigManager.EliteStoryFetchInterval);

    	if (currentPeriod != lastPeroid) {
    		return true;
    	}

    	return false;
    }


	public virtual EliteStory GetEliteStory(int storyId) {
		EliteStory story = null;
		eliteStoryMap_.TryGetValue(storyId, out story);

		return story;
	}


	/// <summary>
	/// A chapter is unlocked when it exists, the player's normal chapter id is above it, and it is
	/// at most 100 past the elite progress. For example, with elite progress 1100 and normal
	/// progress 1500, chapter 1200 is unlocked but 1300 is not.
	/// </summary>
	public virtual bool IsEliteStoryUnlock(int chapterId) {
		int playerChapterId = PlayerInfo.GetInstance().GetChapterId();
		Debug.Log("current chapter id is " + playerChapterId);
		Debug.Log("chapter id is " + chapterId);
		if (GetEliteStory(chapterId) == null) {
			return false;
		} else if (playerChapterId <= chapterId) {
			return false;
		}

		int playerEliteChapterId = PlayerInfo.GetInstance().GetEliteChapterId();
		Debug.Log("current elite chapter id is " + playerEliteChapterId);
		return playerEliteChapterId + 100 >= chapterId;
	}


	// 开启下一精英副本
	public virtual bool OpenNextEliteStory(int eliteStoryId) {
		int playerEliteChapterId = PlayerInfo.GetInstance().GetEliteChapterId();
		if (playerEliteChapterId <= eliteStoryId) {
			PlayerInfo.GetInstance().SetEliteChapterId(eliteStoryId);
			return true;
		} else {
			return false;
		}
	}

}
