/*
 * Per-scene fishing config read from JSON: bullet and catch limits, timing, speed and damping, and
 * coin and money amounts. Each catch costs money according to countCostMoneys_. The constructor
 * must run first, because it creates the list that Init fills in place and sets maxFishTime_ to
 * 360.
 */
using System;
using System.Collections.Generic;
using Boo.Lang;


[Serializable]
public class FishSceneConfig
{
    public int bulletMaxCount_;
    public float generateTime_;
    public float sceneSpeedRate_;
    public int id_;
    public float sceneDampFactor_;
    public int addCoin_;
    public int addMoney_;
    public int costCoin_;
    public int maxCount_;
    public List<int> countCostMoneys_;
    public int treasureCount_;
    public int maxFishTime_;

    public FishSceneConfig()
    {
        this.countCostMoneys_ = new List<int>();
        this.maxFishTime_ = 360;
    }

    public virtual void Init(JsonValue json)
    {
        this.bulletMaxCount_ = json.Get("bulletMaxCount").GetInt();
        // The id comes from the key "sceneId".
        this.id_ = json.Get("sceneId").GetInt();
        this.generateTime_ = json.Get("generateTime").GetFloat();
        this.sceneSpeedRate_ = json.Get("sceneSpeedRate").GetFloat();
        this.sceneDampFactor_ = json.Get("sceneDampFactor").GetFloat();
        this.addCoin_ = json.Get("addCoin").GetInt();
        this.addMoney_ = json.Get("addMoney").GetInt();
        this.costCoin_ = json.Get("costCoin").GetInt();
        this.maxCount_ = json.Get("maxCount").GetInt();
        GlobalConfigManager.GetListValues(json, this.countCostMoneys_, "countCostMoney", null);
        this.treasureCount_ = json.Get("treasureCount").GetInt();
        // maxFishTime is the only key read through JsonUtility.GetInt, with the current value (360
        // from the constructor) passed as its default.
        this.maxFishTime_ = JsonUtility.GetInt(json, "maxFishTime", this.maxFishTime_);
    }

    /// <summary>
    /// Looks up the money cost for a given catch count in countCostMoneys_ through
    /// GlobalConfigManager.GetArrayValue.
    /// </summary>
    public virtual int GetCountCostMoney(int costCount)
    {
        return GlobalConfigManager.GetArrayValue(this.countCostMoneys_, costCount);
    }
}
