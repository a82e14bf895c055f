/*
 * Best-score rank entry for a fish scene, adding the score, the player's own score, scene id, and
 * available and bought counts parsed from JSON.
 */
using UnityEngine;

[System.Serializable]
public class FishRankData : ArenaRankData {
	public int fishScore_;
	public int myScore_;
	public int sceneId_;

	public int availableCount_;
	public int buyCount_;

	public override void Init (JsonValue json)
	{
		base.Init (json);
		fishScore_ = json.Get("score").GetInt();
		myScore_ = json.Get("myScore").GetInt();
		sceneId_ = json.Get("sceneId").GetInt();
		availableCount_ = json.Get("availableCount").GetInt();
		buyCount_ = json.Get("hasBuyCount").GetInt();
	}
}
