/*
 * Holds the data for one battle effect. Bullet-path stages cover firing, cannon launch, flight and
 * hit; buff stages cover mount, unmount and per-trigger play. Each stage holds a model path and a
 * time that starts at 1.2. The cannon stage adds shot count, gravity and timing, and IsNull
 * reports an unused stage.
 */
using System;
using UnityEngine;

// 阶段信息
[Serializable]
public class EffectStageContent
{
    public float time_;
    public string modelPath;

    public EffectStageContent()
    {
        time_ = 1.2f;
    }

    public bool IsNull()
    {
        // A stage with a null or empty model path is treated as absent.
        return modelPath == null || modelPath == string.Empty;
    }
}

// 大炮发射神器信息
[Serializable]
public class CannonEffectContent : EffectStageContent
{
    public int count_;  // 弹道总数量
    public float gravityY_; // 重力值 g
    public float shootTime_;
    public float shotDelay_;    // 每个球发射等待时间

    public CannonEffectContent()
    {
        // By default a cannon stage fires 4 shots with gravity -3 and a shoot time of 1.5.
        count_ = 4;
        gravityY_ = -3;
        shootTime_ = 1.5f;
    }
}

// 效果信息
[Serializable]
public class EffectConfig {
    public string name_;
    public int id_;
    public BattleEffectType type_;
    public bool isShow_;    // 是否显示技能名字

    //
    // 弹道
    //
    public EffectStageContent fire_;    // 起炮
    public CannonEffectContent cannon_; // 大炮发射神器信息
    public EffectStageContent process_; // 弹道
    public EffectStageContent hit_; // 命中

    //
    // buff
    //
    public EffectStageContent buffMount_;   // 挂载
    public EffectStageContent buffUnmount_; // 卸载
    public GameObject preBuffLoop_; // buff持续时间 循环播放*GameObject预制
    public EffectStageContent buffPlay_;    // 配合buff happen播放

    public EffectConfig()
    {
        // Every stage object is created here, so no stage field starts null, while preBuffLoop_
        // stays unset.
        type_ = BattleEffectType.magic;
        fire_ = new EffectStageContent();
        cannon_ = new CannonEffectContent();
        process_ = new EffectStageContent();
        hit_ = new EffectStageContent();
        buffMount_ = new EffectStageContent();
        buffUnmount_ = new EffectStageContent();
        buffPlay_ = new EffectStageContent();
    }
}
