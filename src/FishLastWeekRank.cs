/*
 * Extends the arena rank entry with a fish score, scene id and received flag parsed from JSON.
 */
using UnityEngine;

[System.Serializable]
public class FishLastWeekRank : ArenaRankData 
{
	public int fishScore_;
	public int sceneId_;
	public bool isReceived_;
	
	public override void Init (JsonValue json)
	{
		base.Init (json);
		fishScore_ = json.Get("score").GetInt();
		sceneId_ = json.Get("sceneId").GetInt();
		isReceived_ = json.Get("isReceived").GetInt() > 0? true:false;
	}
}
