/*
 * Tracks one fishing session: key, scene, score, remaining bullets and time, treasure count and
 * per-fish catch counts, with Save and Load to JSON. Score, bullets, time, and catch-count keys
 * and values stay in memory only in encoded form. Each is combined with a random redundancy_ drawn
 * in Init or Load, and every getter and setter decodes and re-encodes through the private Encode
 * and Decode pairs. Init or Load must run before use, since each sets redundancy_ before encoding
 * anything.
 */
using System;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
[Serializable]
public class FishInfo
{
    [NonSerialized]
    public const string INFO_KEY_KEY = "id";
    [NonSerialized]
    public const string SCENE_KEY = "sceneId";
    [NonSerialized]
    public const string SCORE_KEY = "score";
    [NonSerialized]
    public const string CANNON_RATE_KEY = "cannonRate";
    [NonSerialized]
    public const string REMAIN_BULLET_KEY = "remainBullet";
    [NonSerialized]
    public const string FISH_COUNTS_KEY = "fishs";
    [NonSerialized]
    public const string TREASURE_COUNT_KEY = "treasureCount";
    [NonSerialized]
    public const string MAX_TIME_KEY = "maxFishTime";
    private string key_;
    private int sceneId_;
    private int score_;
    private float cannonRate_;
    private int remainBullet_;
    private float sceneRate_;
    private int treasureCount_;
    private float remainTime_;
    /// <summary>
    /// Both keys and values are encoded. XOR is one-to-one, so distinct ids stay distinct keys.
    /// </summary>
    private Dictionary<int, int> fishCountMap_;
    /// <summary>
    /// Integers are XORed with this value, and floats are shifted by it. An encoded field only
    /// decodes correctly with the redundancy_ that wrote it.
    /// </summary>
    private int redundancy_;
    public FishInfo()
    {
        cannonRate_ = 1f;
        fishCountMap_ = new Dictionary<int, int>();
    }

    virtual public void Init(FishSceneConfig fishSceneConfig, string key, float cannonRate)
    {
        key_ = key;
        sceneId_ = fishSceneConfig.id_;
        fishCountMap_.Clear();
        redundancy_ = UnityEngine.Random.Range(234, 10000);
		remainBullet_ = fishSceneConfig.bulletMaxCount_;
        remainBullet_ = Encode(remainBullet_);
        cannonRate_ = cannonRate;
        score_ = Encode(score_);
        treasureCount_ = fishSceneConfig.treasureCount_;
        remainTime_ = Encode(UnityScript.Lang.UnityBuiltins.parseFloat(fishSceneConfig.maxFishTime_));
    }

    virtual public void Load(JsonValue json)
    {
        redundancy_ = UnityEngine.Random.Range(234, 10000);
        key_ = json.Get(INFO_KEY_KEY).GetString();
        sceneId_ = json.Get(SCENE_KEY).GetInt();
        score_ = Encode(json.Get(SCORE_KEY).GetInt());
        cannonRate_ = json.Get(CANNON_RATE_KEY).GetFloat();
        treasureCount_ = json.Get(TREASURE_COUNT_KEY).GetInt();
        // A rate above 2 is logged and set to 0, and the next check turns that 0 into 1. So any
        // loaded rate above 2 or below 0.1 ends as 1.
        if (cannonRate_ > 2)
        {
            Debug.LogError("fake cannon rate ");
            cannonRate_ = 0;
        }
        if (cannonRate_ < 0.1f)
            cannonRate_ = 1;
        remainBullet_ = Encode(json.Get(REMAIN_BULLET_KEY).GetInt());
        remainTime_ = Encode(json.Get(MAX_TIME_KEY).GetFloat());
        // A saved record with no time left is given 240 seconds.
        if (IsNoTime())
            remainTime_ = Encode(240f);
        JsonValue fishs = json.Get(FISH_COUNTS_KEY);
        fishCountMap_.Clear();
        string[] keys = fishs.GetKeys();
        foreach (string countKey in keys)
        {
            int id = Encode(UnityScript.Lang.UnityBuiltins.parseInt(countKey));
            int count = Encode(fishs.Get(countKey).GetInt());
            fishCountMap_[id] = count;
        }
    }
	
	virtual public JsonValue Save(){
		JsonValue json = new JsonValue();
		json.Add(INFO_KEY_KEY, key_);
		json.Add(SCENE_KEY, sceneId_);
		json.Add(CANNON_RATE_KEY, cannonRate_);
		json.Add(SCORE_KEY, Decode(score_));
		json.Add(REMAIN_BULLET_KEY, Decode(remainBullet_));
		json.Add(TREASURE_COUNT_KEY, treasureCount_);
		json.Add(MAX_TIME_KEY, Decode(remainTime_));
		JsonValue fishsJson = new JsonValue();
		foreach(KeyValuePair<int, int> pair in fishCountMap_){
			// Zero counts are left out of the saved JSON, and keys are written as the decoded ids
			// in string form.
			int count = Decode(pair.Value);
			if(count == 0)
				continue;
			fishsJson.Add(Decode(pair.Key).ToString(), count);
		}
		json.Add(FISH_COUNTS_KEY, fishsJson);
		return json;
	}
	
	virtual public int GetRemainBullet(){
		return Decode(remainBullet_);
	}
	
	virtual public int GetFishCount(int id){
		int index = Encode(id);
		if (!fishCountMap_.ContainsKey(index))
			return 0;
		return Decode(fishCountMap_[index]);
	}
	
	virtual public int IncFishCount(int id){
		int index = Encode(id);
		if (fishCountMap_.ContainsKey(index))
        {
            // The count is decoded, incremented and re-encoded; an id not seen before starts at 1.
            int count = Decode(fishCountMap_[index]) + 1;
            fishCountMap_[index] = Encode(count);
        }
		else
            fishCountMap_[index] = Encode(1);
        return Decode(fishCountMap_[index]);
    }

    virtual public int GetSceneId()
    {
        return sceneId_;
    }

    virtual public string GetKey()
    {
        return key_;
    }

    virtual public int GetScore()
    {
        return Decode(score_);
    }

    virtual public float GetCannonRate()
    {
        return cannonRate_;
    }
    virtual public int AddScore(int score)
    {
        int allScore = GetScore() + score;
        score_ = Encode(allScore);
        return allScore;
    }

    /// <summary>
    /// XOR with the same value undoes itself: with redundancy_ 300, Encode(5) is 297 and
    /// Decode(297) is 5.
    /// </summary>
    int Decode(int value)
    {
        int r = value ^ redundancy_;
        return r;
    }

    int Encode(int value)
    {
        int r = redundancy_ ^ value;
        return r;
    }
    /// <summary>
    /// The float form adds redundancy_ back: with redundancy_ 500, Encode(240) stores -260 and
    /// Decode returns 240.
    /// </summary>
    float Decode(float value)
    {
        return value + redundancy_;
    }

    float Encode(float value)
    {
        return value - redundancy_;
    }

	virtual public int GetTreasureCount(){
		return treasureCount_;
	}

    virtual public void DecTreasureCount()
    {
        treasureCount_--;
    }
	
	virtual public bool IsFinish(){
		// The session is finished once the decoded bullet count reaches zero or below.
		return GetRemainBullet() <= 0;
	}
	
	virtual public void DecBullets(){
        remainBullet_ = Encode(GetRemainBullet()-1);
	}

    virtual public int GetRemainTime()
    {
        // The cast truncates toward zero, so 0.7 seconds left reads as 0 and IsNoTime is true.
        return (int)Decode(remainTime_);
    }

    virtual public void CutDownTime(float deltaTime)
    {
        float sec = Decode(remainTime_);
        sec -= deltaTime;
        remainTime_ = Encode(sec);
    }

    virtual public bool IsNoTime()
    {
        return GetRemainTime() <= 0;
    }
}
