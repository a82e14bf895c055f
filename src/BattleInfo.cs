/*
 * Holds one fighter's combat stats. Init reads them from JSON, uses hp as hpMax when hpMax is
 * absent, resets the skill modifiers to fixed values and derives attackCD_ from motion_. Clone
 * copies every field, including the derived interval. GetProps exposes the nine base stats in a
 * fixed order, and CheckAlive treats hp of 0 or less as dead.
 */
using System;

using UnityEngine;

using Boo.Lang;

/// <summary>
/// Battle info.
/// 战斗属性信息
/// </summary>
[System.Serializable]
public class BattleInfo
{
    public int hp_;                     // 生命值
    public int hpMax_;                  // 最大生命值
    public int attack_;                 // 攻击
    public int armor_;                  // 防御
    public int motion_;                 // 攻速
    public int hit_;                    // 命中
    public int dodge_;                  // 闪避
    public int critical_;               // 暴击
    public int tenacity_;               // 坚强

    public int hurtReduceRate_;         // 减伤比率
    public int criRatio_;               // 暴击伤害比率
    public int skillProRate_;           // 技能攻击系数
    public int attackCD_;               // 攻击间隔

    /// <summary>
    /// Override to string.
    /// </summary>
    public override string ToString ()
    {
        // hp
        string strShow = "hp = " + hp_ + " / " + hpMax_ + "\n";
        // attack
        strShow += "attack = " + attack_ + "\n";
        // armor
        strShow += "armor_ = " + armor_ + "\n";
        // motion
        strShow += "motion_ = " + motion_ + "\n";
        // hit
        strShow += "hit_ = " + hit_ + "\n";
        // dodge
        strShow += "dodge_ = " + dodge_ + "\n";
        // critical_
        strShow += "critical_ = " + critical_ + "\n";
        // tenacity_
        strShow += "tenacity_ = " + tenacity_ + "\n";
        // hurtReduceRate_
        strShow += "hurtReduceRate_ = " + hurtReduceRate_ + "\n";
        // criRatio_
        strShow += "criRatio_ = " + criRatio_ + "\n";
        // skillProRate_
        strShow += "skillProRate_ = " + skillProRate_ + "\n";

        return strShow;
    }

    /// <summary>
    /// Init the specified jsonData.
    /// 初始化
    /// </summary>
    /// <param name="jsonData">Json data.</param>
    public virtual void Init(JsonValue jsonData)
    {
        hp_ = jsonData.Get("hp").GetInt();
        // A missing hpMax key means the fighter starts at full health. The other keys are not
        // checked, and GetInt is called on them directly.
        if (null == jsonData.Get("hpMax"))
            hpMax_ = hp_;
        else
            hpMax_ = jsonData.Get("hpMax").GetInt();

        armor_ = jsonData.Get("armor").GetInt();
        attack_ = jsonData.Get("attack").GetInt();
        motion_ = jsonData.Get("motion").GetInt();
        hit_ = jsonData.Get("hit").GetInt();
        // The JSON key is "crit", not "critical".
        critical_ = jsonData.Get("crit").GetInt();
        dodge_ = jsonData.Get("dodge").GetInt();
        tenacity_ = jsonData.Get("tenacity").GetInt();

        // 现在技能额外加成
        skillProRate_ = 1;
        // These modifiers ignore the JSON: skillProRate_ and hurtReduceRate_ are set to 1 and
        // criRatio_ to 0.
        hurtReduceRate_ = 1;
        criRatio_ = 0;

        // 攻速转换攻击间隔
        caculateAttackCDProp();
    }

    /// <summary>
    /// Checks the alive.
    /// </summary>
    public virtual bool CheckAlive()
    {
        // Zero or negative hp counts as dead.
        if (hp_ <= 0)
        {
            Debug.Log(this + "dead ");
            return false;
        }
        return true;
    }

    /// <summary>
    /// Gets the props.
    /// </summary>
    /// <returns>The props.</returns>
    public virtual int[] GetProps()
    {
        // The order is hp, hpMax, armor, attack, motion, hit, dodge, critical, tenacity, with
        // armor before attack. Callers that index this array depend on it. The modifiers and
        // attackCD_ are left out.
        return new int[]
        {
            hp_, hpMax_, armor_, attack_, motion_, hit_ , dodge_, critical_, tenacity_
        };
    }

    // 克隆出新的属性int[]
    public virtual BattleInfo Clone()
    {
        // attackCD_ is copied as it is rather than recomputed from motion_.
        BattleInfo battleInfo = new BattleInfo();
                battleInfo.hp_ = hp_;
                battleInfo.hpMax_ = hpMax_;
                battleInfo.armor_ = armor_;
                battleInfo.attack_ = attack_;
                battleInfo.motion_ = motion_;
                battleInfo.hit_ = hit_;
                battleInfo.dodge_ = dodge_;
                battleInfo.critical_ = critical_;
                battleInfo.tenacity_ = tenacity_;

                // 技能的修正系数
                battleInfo.hurtReduceRate_ = hurtReduceRate_;
                battleInfo.criRatio_ = criRatio_;
                battleInfo.skillProRate_ = skillProRate_;

                // 攻速转换攻击间隔
                battleInfo.attackCD_ = attackCD_;

        return battleInfo;
    }

    /// <summary>
    /// 回复指定体力，不超过最大体力
    /// </summary>
    /// <param name="hp"></param>
    private void AddHp(int hp)
    {
        // With hpMax_ 100 and hp_ 80, a heal of 30 gives 110 and is clamped to 100, while a heal
        // of 10 gives 90. With hp_ 0 and a heal of 30, CheckAlive fails and hp stays 0.
        if(hp_ + hp > hpMax_)
            hp_ = hpMax_;
        else if (CheckAlive() == false)
            hp_ = 0;
        else
        {
            Debug.Log("hp add " + hp_);
            hp_ += hp;
        }
    }

    /// <summary>
    /// 根据攻速计算攻击间隔
    /// </summary>
    private void caculateAttackCDProp()
    {
        // Converts attack speed into an attack interval; the result is cast to int.
        attackCD_ = (int)GlobalConfig.CalCD(motion_);
    }

}
