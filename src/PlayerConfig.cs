/*
 * Holds one player level's data read from JSON: experience needed, cabin group count, base combat
 * stats and the physical power reward. Every key is read with no check, and the JSON keys drop the
 * "base" prefix, so "attack" fills baseAttack_.
 */
using System;

// 角色等级配置
[Serializable]
public class PlayerConfig
{
    public int level_;
    public int cabinGroupNum_;

    public int needExp_;
    public int baseAttack_;
    public int baseArmor_;
    public int baseHp_;
    public int baseMotion_;
    public int baseCrit_;
    public int baseTenacity_;
    public int baseDodge_;
    public int baseHit_;

    public int rewardPhysicalPower_;

    public void Init(JsonValue json)
    {
        level_ = json.Get("level").GetInt();
        cabinGroupNum_ = json.Get("cabinGroupNum").GetInt();
        needExp_ = json.Get("needExp").GetInt();
        baseAttack_ = json.Get("attack").GetInt();
        baseArmor_ = json.Get("armor").GetInt();
        baseHp_ = json.Get("hp").GetInt();
        // The JSON key "motion" fills baseMotion_, following the same pattern as the other stats.
        baseMotion_ = json.Get("motion").GetInt();
        baseCrit_ = json.Get("crit").GetInt();
        baseTenacity_ = json.Get("tenacity").GetInt();
        baseDodge_ = json.Get("dodge").GetInt();
        baseHit_ = json.Get("hit").GetInt();
        rewardPhysicalPower_ = json.Get("rewardPhysicalPower").GetInt();
    }
}
