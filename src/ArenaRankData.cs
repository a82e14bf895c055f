/*
 * One entry of an arena ranking read from JSON: the id comes from gpId, the coin from pillageCoin,
 * and the level is derived from exp through PlayerManager. CompareTo sorts entries by ascending
 * rank.
 */
using UnityEngine;

[System.Serializable]
public class ArenaRankData : System.IComparable
{
	public int rank_;
	public string id_;
	public string name_;
	public int nobility_;
	public int level_;
	public int icon_;
	public int coin_;
	
	public virtual void Init(JsonValue json)
	{
		icon_ = json.Get("icon").GetInt();
		id_ = json.Get("gpId").GetString();
		name_ = json.Get("name").GetString();
		nobility_ = json.Get("nobility").GetInt();
		rank_ = json.Get("rank").GetInt();

		int exp = json.Get ("exp").GetInt();
		level_ = PlayerManager.GetInstance().GetLevelByExp(exp);
		coin_ = json.Get("pillageCoin").GetInt();
	}
	
	public virtual int CompareTo(object other)
	{
		// Anything that is not an ArenaRankData compares as equal.
		if(!(other is ArenaRankData))
			return 0;
		
		ArenaRankData top3Data = (ArenaRankData) other;
		
		if (rank_ < top3Data.rank_)
		{
			return -1;
		}
		else if (rank_ == top3Data.rank_)
		{
			return 0;
		}
		else
		{
			return 1;
		}
	}
}
