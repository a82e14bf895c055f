/*
 * Holds one elite chapter's data: its id, a reward block that also carries coin, exp and
 * physical-power cost, its enemy list and a count of remaining fights. EliteStoryManager fills it
 * from config at startup and later overwrites the count with server data.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class EliteStory {
	[NonSerialized]
	public const string MAX_COUNT_KEY = "availableCount";
	[NonSerialized]
	public const string ID_KEY = "chapterId";

	private int chapterId_;

	private RewardInfo reward_;

	private int maxCount_;
	private List<StoryEnemy> enemies_;

	private int availableCount_;

	public EliteStory() {
		enemies_ = new List<StoryEnemy>();
	}

	/// <summary>
	/// Reads chapterId and availableCount from the JSON and passes the same object to RewardInfo.
	/// The remaining count starts at the configured maximum until the server supplies one.
	/// </summary>
	public virtual void Init(JsonValue jsonData) {
		chapterId_ = jsonData.Get(ID_KEY).GetInt();
		maxCount_ = jsonData.Get(MAX_COUNT_KEY).GetInt();

		reward_ = new RewardInfo();
		reward_.InitWithConfig(jsonData);

		availableCount_ = maxCount_;
	}

	public virtual int GetChapterId() {
		return chapterId_;
	}

	public virtual List<StoryEnemy> GetEnemies() {
		return enemies_;
	}

	public virtual RewardInfo GetRewardInfo() {
		return reward_;
	}


	public virtual int GetRewardCoin() {
		return reward_.GetCoin();
	}

	public virtual int GetRewardExp() {
		return reward_.GetExp();
	}

	public virtual int GetCostPhysicalPower() {
		return reward_.GetCostPp();
	}

	public virtual void AddEnemy(StoryEnemy enemy) {
		enemies_.Add(enemy);
	}

	public virtual void SortEnemy() {
		enemies_.Sort();
	}

	/** about avaiable count **/
	public virtual void SetAvailaleCount(int availableCount) {
		availableCount_ = availableCount;
	}

	public virtual int GetAvailableCount() {
		return availableCount_;
	}

	public virtual bool CouldFight() {
		return availableCount_ > 0;
	}

	/// <summary>
	/// There is no lower bound: calling this at zero gives -1, which CouldFight still treats as no
	/// fights left.
	/// </summary>
	public virtual void DecAvailableCount() {
		--availableCount_;
	}
}
