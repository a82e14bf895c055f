/*
 * Holds cannon and bullet tuning values, with defaults from the constructor that Init overwrites
 * from JSON.
 */
using UnityEngine;

[System.Serializable]
public class FishCannonConfig
{

    /**
     * 子弹飞行速度.
     */
    public float bulletSpeed_;
    public float cannonCD_;
    public int sceneId_;
    /**
     * 网（鱼叉）大小系数描述
     * 现在设置为1.
     */
    public int netScale_;
    public float caughtRate_;
    public FishCannonConfig()
    {
        bulletSpeed_ = 1f;
        netScale_ = 1;
        caughtRate_ = 0.9f;
    }

    virtual public void Init(JsonValue json)
    {
        float begin = json.Get("caughtRateBegin").GetFloat();
        float end = json.Get("caughtRateEnd").GetFloat();
        // Every Init makes a fresh uniform pick between caughtRateBegin and caughtRateEnd, so
        // bounds of 0.4 and 0.6 give some value in that range.
        caughtRate_ = UnityEngine.Random.Range(begin, end);
        netScale_ = json.Get("netScale").GetInt();
        sceneId_ = json.Get("sceneId").GetInt();
        cannonCD_ = json.Get("cannonCd").GetFloat();
        bulletSpeed_ = json.Get("bulletSpeed").GetFloat();
    }
}
