/*
 * Holds one sailor level's stats parsed from a JSON object. Init reads level, star, military,
 * business, exp and trainMaxCount by key, and the getters return them unchanged. Before Init runs,
 * every value is 0.
 */
using UnityEngine;
using Boo.Lang;
using System;

[Serializable]
public class SailorLevelInfo
{
	private int level_;
	private int star_;
	private int military_;
	private int business_;
	private int exp_;
	private int trainMaxCount_;

	public virtual void Init(JsonValue jsonData)
	{
		level_ = jsonData.Get("level").GetInt();
		star_ = jsonData.Get("star").GetInt();
		military_ = jsonData.Get("military").GetInt();
		business_ = jsonData.Get("business").GetInt();
		exp_ = jsonData.Get("exp").GetInt();
		trainMaxCount_ = jsonData.Get("trainMaxCount").GetInt();
	}

	public virtual int GetLevel()
	{
		return level_;
	}
	
	public virtual int GetStar()
	{
		return star_;
	}

	public virtual int GetMilitary()
	{
		return military_;
	}
	
	public virtual int GetBusiness()
	{
		return business_;
	}
	
	public virtual int GetExp()
	{
		return exp_;
	}
	
	public virtual int GetTrainMaxCount()
	{
		return trainMaxCount_;
	}
};
