/*
 * Holds the battle tuning constants (crit, hit, cooldown, attack range and attack factors) read
 * from a JSON object. Init is the only way the fields get values here: it reads each one from the
 * key spelled like the field and narrows it from double to float.
 */
using System;
using Boo.Lang;

/**
 * 游戏战斗模块基础常量配置类
 */
[Serializable]
public class BattleConfig {
    //参战小船攻击常量
    public float attackConstant;

    //基础暴击几率
    public float baseCriPro;

    //暴击系数域值
    public float criProRange;

    //暴击次数常量
    public float criConstant;

    //暴击增加比率常量
    public float criRatioConstant;

    //暴击加成系数
    public float criIncRatio;

    //基础命中几率
    public float baseHitPro;

    //命中系数域值
    public float hitProRange;

    //命中常量
    public float hitProConstant;

    //基础普通子弹冷却时间
    public float baseCooldown;

    //冷却时间常量
    public float cooldownConstant;

    //基础攻击范围系数
    public float attackRangeFactor;

    //基础暴击倍率
    public float baseCriRatio;

    /// <summary>
    /// Assigns all thirteen fields from same-named JSON keys, each read with GetDouble and then
    /// cast to float, so values beyond float precision are rounded. It returns true whenever it
    /// finishes, so the result carries no validation outcome.
    /// </summary>
    public virtual bool Init(JsonValue jsonData) {
        attackConstant = (float)jsonData.Get("attackConstant").GetDouble();
        baseCriPro = (float)jsonData.Get("baseCriPro").GetDouble();
        criProRange = (float)jsonData.Get("criProRange").GetDouble();
        criConstant = (float)jsonData.Get("criConstant").GetDouble();
        criRatioConstant = (float)jsonData.Get("criRatioConstant").GetDouble();
        criIncRatio = (float)jsonData.Get("criIncRatio").GetDouble();
        baseHitPro = (float)jsonData.Get("baseHitPro").GetDouble();
        hitProRange = (float)jsonData.Get("hitProRange").GetDouble();
        baseCriPro = (float)jsonData.Get("baseCriPro").GetDouble();
        hitProConstant = (float)jsonData.Get("hitProConstant").GetDouble();
        baseCooldown = (float)jsonData.Get("baseCooldown").GetDouble();
        cooldownConstant = (float)jsonData.Get("cooldownConstant").GetDouble();
        attackRangeFactor = (float)jsonData.Get("attackRangeFactor").GetDouble();
        baseCriRatio = (float)jsonData.Get("baseCriRatio").GetDouble();
        return true;
    }
}
